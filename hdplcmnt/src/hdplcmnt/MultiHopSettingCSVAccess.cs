/*
 * Writes and reads multi-hop settings as CSV lines of the form "[Name],value", reaching
 * MultiHopSetting properties by name through reflection. Three static tables pair each boolean
 * "enabled" property with the value properties it governs. Export and import both walk the base
 * table, then the v2 table when isCMSRv2 is true, then the authentication table. Import splits the
 * text into rows with GetCsvData and turns the rows into a name-to-text dictionary with
 * GenerateDictionaryFromTable. SetSettings then parses each group and sets its flag to true once
 * the whole group is applied. GetCeThreshFromTable separately looks for a 12-by-6 block of
 * thresholds in the same row table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace hdplcmnt
{
    public class MultiHopSettingCSVAccess
    {
        /// <summary>
        /// Each match is one field, following either the start of the line or a comma: a quoted
        /// field in which doubled quotes stand for one quote, or a run of non-comma characters. For
        /// example a,"b,c",d yields a, "b,c" and d, with the quotes still attached.
        /// </summary>
        protected static readonly Regex REGEX_FOR_CSV = new Regex(@"(?:^|,)(""(?:[^""]+|"""")*""|[^,]*)");
        /// <summary>
        /// Captures the name inside square brackets, so "[HelloInterval]" yields HelloInterval.
        /// Because the leading .* is greedy, a cell with several bracket pairs yields the last one.
        /// </summary>
        protected static readonly Regex REGEX_FOR_KEY = new Regex(@"^.*\[(.+)\].*$");
        /// <summary>
        /// Works like the key pattern but uses angle brackets, and is applied to the header cells
        /// of the threshold block.
        /// </summary>
        protected static readonly Regex REGEX_FOR_THRESH_HEADER = new Regex(@"^.*<(.+)>.*$");

        // RepeaterHostMultiHopCommonSetupWindow.csのSETTING_CATEGORY_*_LISTと定義を合わせること
        private static readonly KeyValuePair<string, string[]>[] SETTING_CATEGORY_CMSR_LIST = new KeyValuePair<string, string[]>[] {
            new KeyValuePair<string, string[]>("HelloIntervalEnabled", new string[] { "HelloInterval" }),
            new KeyValuePair<string, string[]>("TopologyReportIntervalEnabled", new string[] { "TopologyReportInterval" }),
            new KeyValuePair<string, string[]>("RouteValidCountEnabled", new string[] { "RouteValidCount" }),
            new KeyValuePair<string, string[]>("SlowModeRatioEnabled", new string[] { "SlowModeRatio" }),
            new KeyValuePair<string, string[]>("HelloMaxCountEnabled", new string[] { "HelloMaxCount" }),
            new KeyValuePair<string, string[]>("LinkRawcostAlphaEnabled", new string[] { "LinkRawcostAlpha" }),
            new KeyValuePair<string, string[]>("RouteCostAlphaEnabled", new string[] { "RouteCostAlpha" }),
            new KeyValuePair<string, string[]>("LinkNotifiedAdvantageEnabled", new string[] { "LinkNotifiedAdvantage" }),
            new KeyValuePair<string, string[]>("Link2WayAdvantageEnabled", new string[] { "Link2WayAdvantage" }),
            new KeyValuePair<string, string[]>("LinkRawcostPenaltyEnabled", new string[] { "LinkRawcostPenalty" }),
            new KeyValuePair<string, string[]>("LinkRawcostNotifiedThresholdEnabled", new string[] { "LinkRawcostNotifiedThreshold" }),
            new KeyValuePair<string, string[]>("LinkRawcostLowerThresholdEnabled", new string[] { "LinkRawcostLowerThreshold" }),
            new KeyValuePair<string, string[]>("LinkupperHighPriorityEnabled", new string[] { "LinkupperHighPriority" }),
            new KeyValuePair<string, string[]>("MaxUCSendCountEnabled", new string[] { "MaxUCSendCount" }),
            new KeyValuePair<string, string[]>("FLWaitSlotnumEnabled", new string[] { "FLWaitSlotnum" })
        };
        /// <summary>
        /// Used only when isCMSRv2 is true. As in the other tables, each key is a boolean property,
        /// and each name in the value array is both a property name and the CSV key written and
        /// read for it.
        /// </summary>
        private static readonly KeyValuePair<string, string[]>[] SETTING_CATEGORY_CMSRv2_LIST = new KeyValuePair<string, string[]>[] {
            new KeyValuePair<string, string[]>("Uc_Seq_ModeEnabled", new string[] {"Uc_Seq_Mode"}),
            new KeyValuePair<string, string[]>("Fl_Seq_ModeEnabled", new string[] {"Fl_Seq_Mode"}),
            new KeyValuePair<string, string[]>("Max_Fl_Relay_NumEnabled", new string[] {"Max_Fl_Relay_Num"}),
            new KeyValuePair<string, string[]>("LinkRawCostHighPriorityValidEnabled", new string[] {"LinkRawCostHighPriorityValid"}),
            new KeyValuePair<string, string[]>("LinkRawCostHighPriorityInvalidEnabled", new string[] {"LinkRawCostHighPriorityInvalid"}),
            new KeyValuePair<string, string[]>("TermComEnabledEnabled", new string[] {"TermComEnabled"}),
            new KeyValuePair<string, string[]>("LinkRawCostNeighborValidEnabled", new string[] {"LinkRawCostNeighborValid"}),
            new KeyValuePair<string, string[]>("LinkRawCostNeighborInvalidEnabled", new string[] {"LinkRawCostNeighborInvalid"}),
            new KeyValuePair<string, string[]>("LinkRawCostRouteErrThresholdEnabled", new string[] {"LinkRawCostRouteErrThreshold"}),
        };
        /// <summary>
        /// ConappEnabled governs three values as one group. If any of them is missing from the
        /// file, none is touched. If one fails to parse, the values before it stay set but the flag
        /// does not.
        /// </summary>
        private static readonly KeyValuePair<string, string[]>[] SETTING_CATEGORY_AUTHNTICATION_LIST = new KeyValuePair<string, string[]>[] {
            new KeyValuePair<string, string[]>("ConappEnabled", new[] { "TermLimitFunc", "MstLimitFunc", "PlcMacAddr" }),
            new KeyValuePair<string, string[]>("Auth_fixWaitTimeRatioEnabled", new string[] { "Auth_fixWaitTimeRatio" }),
            new KeyValuePair<string, string[]>("Auth_randomWaitTimeRatioEnabled", new string[] { "Auth_randomWaitTimeRatio" }),
            new KeyValuePair<string, string[]>("Auth_retryWaitTimeRatioEnabled", new string[] { "Auth_retryWaitTimeRatio" }),
            new KeyValuePair<string, string[]>("Auth_waitTimeSlotWidthEnabled", new string[] { "Auth_waitTimeSlotWidth" }),
            new KeyValuePair<string, string[]>("Auth_TimeoutEnabled", new string[] { "Auth_Timeout" }),
        };

        /// <summary>
        /// MultiHopSettingから設定値をCSV形式で #内部向け保存フォーマット
        /// </summary>
        /// <param name="mhp_set"></param>
        /// <param name="writer"></param>
        public void ExportSettingsWithCsvFormat(MultiHopSetting mhp_set, TextWriter writer, bool isCMSRv2)
        {
            // Properties are found by name at run time, so every name in the tables must match a
            // public property of MultiHopSetting. A mismatch makes GetProperty return null, and
            // the GetValue call then throws.
            var props = typeof(MultiHopSetting);

            var setting_categories = new List<KeyValuePair<string, string[]>[]>();
            // The order of the categories fixes the order of the output lines, and import walks
            // the same order.
            if (isCMSRv2)
            {
                setting_categories = new List<KeyValuePair<string, string[]>[]>() {
                    SETTING_CATEGORY_CMSR_LIST,
                    SETTING_CATEGORY_CMSRv2_LIST,
                    SETTING_CATEGORY_AUTHNTICATION_LIST
                };
            }
            else
            {
                setting_categories = new List<KeyValuePair<string, string[]>[]>() {
                    SETTING_CATEGORY_CMSR_LIST,
                    SETTING_CATEGORY_AUTHNTICATION_LIST
                };
            }

            foreach (var categories in setting_categories)
            {
                foreach (var setting in categories)
                {
                    foreach (var name in setting.Value)
                    {
                        // Each value is written with its default string form, for example a
                        // HelloInterval of 10 becomes the line [HelloInterval],10. Values are
                        // written without quoting.
                        writer.WriteLine("[{0}],{1}", name, props.GetProperty(name).GetValue(mhp_set));
                    }

                    // A blank line follows each group. On import such a line gives a one-cell row,
                    // which GenerateDictionaryFromTable skips.
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// CSV形式のファイルからMultiHopSettingに設定値を反映
        /// </summary>
        /// <param name="mhp_set"></param>
        /// <param name="reader"></param>
        public void ImportSettingsWithCsvFormat(MultiHopSetting mhp_set, TextReader reader, bool isCMSRv2)
        {
            // The whole reader is consumed into rows before any setting is applied, so a
            // FormatException from an unclosed quote leaves mhp_set untouched.
            var data = GetCsvData(reader);
            var dic = GenerateDictionaryFromTable(data);

            SetSettings(mhp_set, dic, isCMSRv2);
        }

        /// <summary>
        /// ファイルから2次元配列を生成、CSVの行は正しくなくても取り込む
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<List<string>> GetCsvData(TextReader reader)
        {
            var table = new List<List<string>>();

            string buf;
            // Each iteration builds one logical row, which may span several physical lines.
            while ((buf = reader.ReadLine()) != null)
            {
                // An odd quote count means a quoted field continues on the next line. Lines are
                // joined with a space in place of the line break until the count is even, so
                // 'a,"b' followed by 'c"' becomes 'a,"b c"'. Input that ends inside an open quote
                // throws FormatException.
                while (buf.Count(c => c == '"') % 2 == 1) // 偶数になるまで改行して繰り返し
                {
                    {
                        var line = reader.ReadLine();
                        if (line == null)
                        {
                            throw new FormatException("Invalid CSV");
                        }
                        buf += " " + line;
                    }
                }

                // Group 1 holds the raw field. Each field is trimmed, stripped of one pair of
                // outer quotes, and has its doubled quotes collapsed, so ' "x""y" ' becomes x"y.
                var row = REGEX_FOR_CSV.Matches(buf).Cast<Match>()
                    .Select(match => match.Groups[1].Value)
                    .Select(str =>
                    {
                        str = str.Trim();
                        if (str.StartsWith("\"") && str.EndsWith("\"")) // 両端の”を除去
                        {
                            str = str.Substring(1, str.Length - 2);
                        }
                        str = str.Replace(@"""""", @"""");
                        return str;
                    });

                // Rows are kept whatever their length. Later stages check cell counts themselves,
                // which is how bad lines are tolerated here.
                table.Add(row.ToList());
            }

            return table;
        }

        /// <summary>
        /// 2次元配列から適した形に変換(Dictionary<string, string>)
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        protected Dictionary<string, string> GenerateDictionaryFromTable(List<List<string>> table)
        {
            var dic = new Dictionary<string, string>();

            foreach (var row in table)
            {
                // A setting row needs a key cell and a value cell, and any further cells are
                // ignored.
                if (row.Count < 2)
                {
                    continue;
                }

                // Only rows whose first cell holds a bracketed name are taken, so headings and
                // comment lines drop out here.
                var key_match = REGEX_FOR_KEY.Match(row[0]);
                if (key_match.Success == false)
                {
                    continue;
                }

                var key = key_match.Groups[1].Value;
                // The indexer overwrites, so when a key appears more than once the last row in the
                // file wins.
                dic[key] = row[1];
            }

            return dic;
        }

        /// <summary>
        /// Looks for a row whose first cell is [CeThresh] and whose remaining cells match
        /// CeThresholdData.PAM_ID_LIST in angle brackets. It then reads the 12 rows below that row,
        /// each labelled with the matching FEC_ID_LIST entry, as six numbers apiece. The first
        /// block that matches completely is returned; if none does, the result is null.
        /// </summary>
        protected decimal[,] GetCeThreshFromTable(List<List<string>> table)
        {
            var ce_thresh = new decimal[12, 6];

            // Stopping 12 rows short keeps table[i + f + 1] in range for the 12 rows read below.
            // For example, with 20 rows the header can sit at index 0 to 7. A table of 12 rows or
            // fewer finds nothing.
            for (int i = 0; i < table.Count - 12; ++i)
            {
                var fields = table[i];
                // A header row needs the key cell plus six headers; extra cells are allowed.
                if (fields.Count < 7)
                {
                    continue; // 要素数が足りない
                }

                var key_match = REGEX_FOR_KEY.Match(fields[0]);
                if (key_match.Success == false)
                {
                    continue; // [CeThresh]の行ではない
                }

                var key = key_match.Groups[1].Value;
                if (key != "CeThresh")
                {
                    continue; // [CeThresh]の行ではない
                }

                // ヘッダー行が期待通りならテーブル取り込みをする(これがないと各パラメータ設定分配信してしまう)
                // 不要な半角スペースは返答側で正規化されていると信じている
                var is_pam_id_header_ok = fields.Skip(1).Zip(CeThresholdData.PAM_ID_LIST, (header, expected) => new { Header = header, Expected = expected })
                                                .All(x =>
                                                             {
                                                                 // Zip pairs only as many cells as the shorter of the
                                                                 // two sequences has. Each paired cell must carry
                                                                 // exactly the expected id between angle brackets.
                                                                 var match = REGEX_FOR_THRESH_HEADER.Match(x.Header);
                                                                 if (match.Success == false)
                                                                 {
                                                                     return false;
                                                                 }

                                                                 return match.Groups[1].Value == x.Expected;
                                                             });
                if (is_pam_id_header_ok == false)
                {
                    continue;
                }

                // Reset for each candidate header row. A single bad data row abandons this
                // candidate, and the scan continues at the next row with the same array.
                bool parse_result = true;

                for (int f = 0; f < 12; ++f)
                {
                    fields = table[i + f + 1];
                    // A data row must have exactly seven cells: one label and six values.
                    if (fields.Count != 7)
                    {
                        parse_result = false;
                        break; // 要素数が足りない
                    }

                    var fec_id_header_match = REGEX_FOR_THRESH_HEADER.Match(fields[0]);
                    if (fec_id_header_match.Success == false)
                    {
                        parse_result = false;
                        break; // ヘッダが不正
                    }

                    // Row f must carry the f-th FEC id, so rows that are out of order reject the
                    // block.
                    if (fec_id_header_match.Groups[1].Value != CeThresholdData.FEC_ID_LIST[f])
                    {
                        parse_result = false;
                        break; // ヘッダーが期待する値と異なる
                    }

                    try
                    {
                        for (int p = 0; p < 6; ++p)
                        {
                            // A value that does not parse is stored as -1 and does not reject the
                            // block.
                            if (decimal.TryParse(fields[p + 1], out ce_thresh[f, p]) == false)
                            {
                                ce_thresh[f, p] = -1;
                            }
                        }
                    }
                    catch (FormatException)
                    {
                        parse_result = false;
                        break; // パースできない
                    }
                }

                if (parse_result)
                {
                    return ce_thresh;
                }
            }

            return null;
        }

        /// <summary>
        /// Dictionaryから設定値を適用する
        /// </summary>
        /// <param name="mhp_set"></param>
        /// <param name="dic"></param>
        protected void SetSettings(MultiHopSetting mhp_set, Dictionary<string, string> dic, bool isCMSRv2)
        {
            var props = typeof(MultiHopSetting);

            var setting_categories = new List<KeyValuePair<string, string[]>[]>();
            if (isCMSRv2)
            {
                setting_categories = new List<KeyValuePair<string, string[]>[]>() {
                    SETTING_CATEGORY_CMSR_LIST,
                    SETTING_CATEGORY_CMSRv2_LIST,
                    SETTING_CATEGORY_AUTHNTICATION_LIST
                };
            }
            else
            {
                setting_categories = new List<KeyValuePair<string, string[]>[]>() {
                    SETTING_CATEGORY_CMSR_LIST,
                    SETTING_CATEGORY_AUTHNTICATION_LIST
                };
            }

            foreach (var categories in setting_categories)
            {
                foreach (var setting in categories)
                {
                    // A group is applied only when every one of its value names is present;
                    // otherwise its values and its flag stay as they were.
                    if (setting.Value.All(name => dic.ContainsKey(name)) == false)
                    {
                        continue;
                    }

                    try
                    {
                        foreach (var name in setting.Value)
                        {
                            var prop = props.GetProperty(name);
                            // Each property type must have a static Parse(string), called by
                            // reflection; for example "10" becomes 10 for an int property. A
                            // missing Parse method or unparsable text throws, arriving wrapped in
                            // TargetInvocationException, and the catch below takes either case.
                            var val = prop.PropertyType.GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { dic[name] });
                            prop.SetValue(mhp_set, val);
                        }
                    }
                    catch (Exception)
                    {
                        // Skipping here leaves the flag unset, although values set earlier in the
                        // same group keep their new values.
                        continue;
                    }

                    // Reached only after every value in the group has been set. Import therefore
                    // turns flags on but never off.
                    props.GetProperty(setting.Key).SetValue(mhp_set, true);
                }
            }
        }
    }
}
