/*
 * Writes the QoS policy and CE groups plus the 12 by 6 CE threshold grid as CSV, and reads them
 * back. Group members are found by name through reflection on ExtendedTuningSetting using
 * SETTING_CATEGORY_LIST, so renaming a property there breaks both directions; BC values are not in
 * the list and are not written. Import runs in stages: GetCsvData splits the text into rows of
 * fields, GenerateDictionaryFromTable picks out "[key],value" rows, SetSettings assigns each
 * complete group and sets its enable flag, and GetCeThreshFromTable locates the threshold block.
 * Thresholds are read and written through the ObjCEThres part given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.IO;

namespace hdplcmnt
{
    // ExtendedTuningSetting の CSV 形式によるエクスポート／インポートを行うためのクラスです。
    // 本クラスはあくまで ExtendedTuningSetting クラスの機能を分割する目的で作成しています。
    // このクラスのインスタンスを ExtendedTuningSetting クラスの外で生成してはいけません。
    public class ExtendedTuningSettingCSVAccess
    {
        // ExtendedTuningSetting が持つ各プロパティの定義シーケンス
        private static readonly KeyValuePair<string, string[]>[]  SETTING_CATEGORY_LIST = {
            new KeyValuePair<string, string[]>("DepEnabled", new[]{
                "CtrlRetry",
                "DataRetry",
                "DofRetry",
                "CtrlLifeTime",
                "DataLifeTime",
                "DataKeepTime"
            }),
            new KeyValuePair<string, string[]>("CepEnabled", new[]{
                "CEFunctionSet",
				"VariantIntervalSet",
				"WERRFunctionSet",
                "CEFlgWerr",
                "AdjustThresh",
                "CEInterval",
                "TmAgingTime",
                "CERetryTrigger",
                "FCINRRetryTrigger"
            })
        };

        // カンマ区切りCSVのパース用のデータ
        protected static readonly Regex  REGEX_FOR_CSV = new Regex(@"(?:^|,)(""(?:[^""]+|"""")*""|[^,]*)");

        // 読み取った行からキーの取得用データ
        protected static readonly Regex  REGEX_FOR_KEY = new Regex(@"^.*\[(.+)\].*$");

        // 読みとった CE閾値 ヘッダーの解析用
        protected static readonly Regex REGEX_FOR_THRESH_HEADER = new Regex(@"^.*<(.+)>.*$");

        // CE閾値オブジェクト
        protected ExtendedTuningSettingCEThreshold  ObjCEThres;

		/// <summary>
		/// Keeps the threshold part it is given; every threshold read and write in this class goes
		/// through it.
		/// </summary>
		public ExtendedTuningSettingCSVAccess(ExtendedTuningSettingCEThreshold obj_ce_thres)
        {
            ObjCEThres = obj_ce_thres;
        }

        // ExtendedTuningSetting の内容をすべて CSV 形式で writer へ出力する
        // NOTE: UI 処理系の考慮を全くしていないので throw する可能性あり
        public void ExportSettingsWithCsvFormat(ExtendedTuningSetting extedndedtuning_set, TextWriter writer)
        {
            Type  type = typeof(ExtendedTuningSetting);

            // 設定値を出力する
            foreach (KeyValuePair<string, string[]> category in SETTING_CATEGORY_LIST)
            {
                foreach (string name in category.Value)
                {
                    // Each line is "[Name],value", using the value's ToString, and is written
                    // whether or not the group's enable flag is set; a name that
                    // ExtendedTuningSetting lacks makes GetProperty return null, and the export
                    // fails here.
                    writer.WriteLine("[{0}],{1}", name, type.GetProperty(name).GetValue(extedndedtuning_set));
                }
                // A blank line ends each group; on import it becomes a one-field row, which is
                // skipped.
                writer.WriteLine();
            }

            // CE閾値を出力する
            writer.Write("[CeThresh],");
            // Header row: "[CeThresh]" followed by each PAM_ID_LIST entry in angle brackets, the
            // form GetCeThreshFromTable expects.
            writer.Write(String.Join(",", CeThresholdData.PAM_ID_LIST.Select(str => "<" + str + ">")));
            writer.WriteLine();
            // The 12 rows and 6 columns are fixed here and in GetCeThreshFromTable, and must match
            // the grid's own size.
            for (int i = 0; i < 12; ++i)
            {
                writer.Write('<');
                writer.Write(CeThresholdData.FEC_ID_LIST[i]);
                writer.Write('>');

                for (int j = 0; j < 6; ++j)
                {
                    // Each row is its FEC_ID_LIST label in angle brackets followed by six
                    // comma-separated cells from the grid's data table.
                    writer.Write(",{0}", ObjCEThres.CeThresh.ObjDataTable.Rows[i][j]);
                }
                writer.WriteLine();
            }
        }

        // TextReader からのインポート処理
        public void ImportSettingsWithCsvFormat(ExtendedTuningSetting extedndedtuning_set, TextReader reader)
        {
            // 入力されたデータをすべて2次元テーブルに変換
            List<List<string>>  table = GetCsvData(reader);

            // 表（CSVの各行）をマップへ変換
            Dictionary<string, string>  dic = GenerateDictionaryFromTable(table);

            // GetCsvData has already read everything, so bad quoting throws before any value is
            // assigned, though the caller has already reset.
            SetSettings(extedndedtuning_set, dic);


            // CE Threshold を取得
            decimal[,]  threshTable = GetCeThreshFromTable(table);

            // 設定値
            if (threshTable != null)
            {
                // Enabling happens only after the whole block has parsed; with no valid block the
                // flag keeps its value, which is false after the callers' Reset.
                ObjCEThres.CeThresh.ImportFromDecimal(threshTable);

                // 正常に取得できれば有効設定にする
                ObjCEThres.CepThreshEnabled = true;
            }

            return;
        }

        // 2次元の表を文字列の表にして取得する
        protected List<List<string>> GetCsvData(TextReader reader)
        {
            // 返値
            List<List<string>>  ret = new List<List<string>>();

            string  buffer;
            while ((buffer = reader.ReadLine()) != null)
            {
                // バッファを改行もろとも伸ばしていく
                while (buffer.Count(c => c == '"') % 2 == 1)
                {
                    // An odd number of quote characters means a quoted field is still open, so the
                    // next physical line is appended; input that ends while a field is open throws
                    // FormatException.
                    string  line = reader.ReadLine();
                    if (line == null)
                    {
                        throw new FormatException("Invalid CSV");
                    }
                    // A line break inside a quoted field becomes a single space.
                    buffer += " " + line;
                }

                // Each match is one field: either a quoted run, with doubled quotes allowed
                // inside, or text up to the next comma. For a,"b,c",d the fields are a, "b,c" and
                // d.
                List<string>  record = REGEX_FOR_CSV.Matches(buffer)
                                                    .Cast<Match>()
                                                    .Select(match => match.Groups[1].Value)
                                                    .Select(str => {
                                                        // The field is trimmed, its surrounding quotes are
                                                        // removed, and then each doubled quote becomes one,
                                                        // so "x""y" yields x"y.
                                                        str = str.Trim();
                                                        if (str.StartsWith("\"") && str.EndsWith("\""))
                                                        {
                                                            str = str.Substring(1, str.Length - 2);
                                                        }
                                                        str = str.Replace("\"\"", "\"");
                                                        return str;
                                                    })
                                                    .ToList();
                ret.Add(record);
            }

            return ret;
        }

        // 2次元の文字列テーブルから Dictionary を生成する
        protected Dictionary<string, string> GenerateDictionaryFromTable(List<List<string>> table)
        {
            Dictionary<string, string>  dic = new Dictionary<string, string>();

            // 表（CSVの各行）をマップへ変換
            foreach (List<string> record in table)
            {
                // 表の項目が足りない場合はスキップ
                if (record.Count < 2)
                {
                    // Rows with fewer than two fields, such as blank lines, carry no value.
                    continue;
                }
                // 設定値の場合
                Match  m = REGEX_FOR_KEY.Match(record[0]);
                // Any row whose first field has text in square brackets counts, and the later of
                // two equal keys wins. The "[CeThresh]" header row also enters the map, but
                // SetSettings only looks up listed names.
                if (m.Success)
                {
                    // 括弧部分を取得
                    string  key = m.Groups[1].Value;
                    // 値はこの行の2番目の項目とする
                    dic[key] = record[1];
                    continue;
                }
            }

            return dic;
        }

        // 2次元の文字列テーブルから CE Threshold を生成する
        protected decimal[,] GetCeThreshFromTable(List<List<string>> table)
        {
            // 返値
            decimal[,]  threshTable = new decimal[12, 6];

            // 表（CSVの各行）を走査
            for (int i = 0; i < table.Count - 12; ++i)
            {
                // The bound table.Count - 12 keeps the 12 rows after a header inside the table:
                // with 20 rows, i runs up to 7 and reads at most row 19. With 12 or fewer rows the
                // loop does not run, and the method returns null.
                List<string>  record = table[i];

                // PAM_ID行より検出
                // 表の項目が足りない場合はスキップ
                if (record.Count < 7)
                {
                    // A header needs "[CeThresh]" plus at least six labels.
                    continue;
                }
                // 先頭項目はキーとして解析できなくてはダメ
                Match  m = REGEX_FOR_KEY.Match(record[0]);
                if ( !(m.Success) )
                {
                    continue;
                }
                // 鍵がCEThreshじゃないと len(PAM_ID) も満たせないので当然失敗
                if (m.Groups[1].Value != "CeThresh")
                {
                    continue;
                }
                // Zip pairs the fields after the key with PAM_ID_LIST in order and stops at the
                // shorter sequence, so extra trailing fields are ignored.
                var  headerPamIdPair = record.Skip(1)
                                             .Zip(CeThresholdData.PAM_ID_LIST, (header, expected) => new { Header = header, Expected = expected });
                // Every paired field must be an angle-bracket label equal to its expected ID.
                if ( !(headerPamIdPair.All(x =>
                {
                    Match  cm = REGEX_FOR_THRESH_HEADER.Match(x.Header);
                    if ( !(cm.Success) ) return false;
                    return cm.Groups[1].Value == x.Expected;
                })) )
                {
                    continue;
                }

                // FEC_ID行
                bool  exceptionFlag = false;
                for (int j = 0; j < 12; ++j)
                {
                    // 次の行が PAM_ID + 1 個じゃないならダメ
                    record = table[i + j + 1];
                    // Each data row needs exactly seven fields, and its label must be the
                    // FEC_ID_LIST entry for that position.
                    if (record.Count != 7)
                    {
                        exceptionFlag = true;
                        break;
                    }
                    // 先頭項目で analysis
                    m = REGEX_FOR_THRESH_HEADER.Match(record[0]);
                    if ( !(m.Success) )
                    {
                        exceptionFlag = true;
                        break;
                    }
                    // FEC_ID の並びが正しくないとダメ
                    if (m.Groups[1].Value != CeThresholdData.FEC_ID_LIST[j])
                    {
                        exceptionFlag = true;
                        break;
                    }
                    try
                    {
                        // A cell that does not parse as a decimal is stored as -1 instead of
                        // rejecting the block; parsing follows the current culture.
                        for (int k = 0; k < 6; ++k)
                        {
                            // PAM_ID + 1 までに変換不能は存在してはならない
                            if (!decimal.TryParse(record[k + 1], out threshTable[j, k]))
                            {
                                // 指定不能な値には -1 を代入する
                                threshTable[j, k] = decimal.MinusOne;
                            }
                        }
                    }
                    catch (FormatException)
                    {
                        exceptionFlag = true;
                        break;
                    }
                }

                // 終了条件(すべての行について条件を満たした)
                if ( !(exceptionFlag) )
                {
                    // Every cell is written during a successful pass, so values left over from an
                    // earlier rejected block do not survive. When a block fails, scanning resumes
                    // at the next row.
                    return threshTable;
                }
            }

            // エラー条件(ループを最後まで抜けても終了条件を満たさない場合)
            // CE Thresh は取得できないので null
            return null;
        }

        // dic からインポートした値をセット
        protected void SetSettings(ExtendedTuningSetting extedndedtuning_set, Dictionary<string, string> dic)
        {
            // リフレクションを利用して汎用的な処理にする
            Type  rm_type = typeof(ExtendedTuningSetting);

            // キーを検出
            foreach (KeyValuePair<string, string[]> category in SETTING_CATEGORY_LIST)
            {
                // すべての必要パラメータを発見するとここが呼ばれる
                if (category.Value.All(name => dic.ContainsKey(name)))
                {
                    // Only groups whose names are all in the map get here. Each value goes through
                    // the property type's static Parse(string), such as int.Parse or bool.Parse,
                    // and is assigned at once. If any parse or assignment throws, the rest of the
                    // group is skipped and its enable flag is not set, but fields already assigned
                    // keep their new values: CtrlRetry "3" followed by DataRetry "x" leaves
                    // CtrlRetry at 3 and DepEnabled unchanged.
                    try
                    {
                        // カテゴリ内の名前を全て取る
                        foreach (string name in category.Value)
                        {
                            // プロパティ情報を取る
                            PropertyInfo  info = rm_type.GetProperty(name);

                            // 型の Parse(string) を呼ぶ
                            object  parsed = info.PropertyType
                                            .GetMethod("Parse", new[] { typeof(string) })
                                            .Invoke(null, new object[] { dic[name] });

                            // 例外が発生しなければ値を設定する
                            info.SetValue(extedndedtuning_set, parsed);
                        }
                    }
                    catch (Exception )
                    {
                        // 1つでも設定できなければ、カテゴリの有効フラグは立てない
                        continue;
                    }

                    // カテゴリの内容をすべて読み込めたら有効フラグを立てる
                    rm_type.GetProperty(category.Key).SetValue(extedndedtuning_set, true);
                }
            }
        }
    }
}
