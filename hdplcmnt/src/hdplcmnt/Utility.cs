/*
 * Static helpers for the application: conversions between strings, byte arrays and integers for
 * MAC addresses and hex or decimal fields, WinForms key-press checks and file dialogs, file-name
 * building, a bitwise CRC-32, and a debug message box. The only state is IsDebug, which
 * DisableDebug sets and ShowDebugMsg reads. Several pairs work as inverses, such as IntToMac and
 * MacToInt, and CompressMacAddr and UncompressMacAddr, and MakeFileName's timestamp uses the
 * yyyyMMddHHmmss layout that StringToDate takes apart.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace hdplcmnt
{
    public class Utility
    {
        /// <summary>
        /// Read by ShowDebugMsg; DisableDebug stores its argument inverted.
        /// </summary>
        public static bool IsDebug = false;

        // 文字(16進もどき)を数値化する関数
        // 10進数も16進数も"1"に変化
        public static byte[] Str2Byte(string str, int from_base)
        {
            // Reads two characters per byte, so a trailing odd character is ignored. "0A1B" in
            // base 16 gives 0x0A, 0x1B, and "1299" in base 10 gives 12, 99; Convert.ToInt32 throws
            // on characters outside the base.
            byte[] ret = new byte[str.Length / 2];
            int val;

            for (int i = 0; i < str.Length / 2; i++)
            {
                val = Convert.ToInt32(str.Substring(i * 2, 2), from_base);
                if (val > 255)
                {
                    ret = null;
                    break;
                }
                ret[i] = (byte)val;
            }
            return ret;
        }

        /// <summary>
        /// "112233445566"(１２桁)をlong値に変換(０パディングされている想定でされていない場合はエラー)
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public static long Str2Ulong(string mac)
        {
            int val;
            long ret = 0;
            // Any length other than 12 returns 0, the same result as "000000000000".
            if (mac.Length != 12)
            {
                return 0;
            }

            for (int i = 0; i < mac.Length / 2; i++)
            {
                val = Convert.ToInt32(mac.Substring(i*2, 2), 16);
                if (val > 255)
                {
                    return 0;
                }
                // Pair i goes to byte 5 - i, so the first pair lands in bits 40 to 47:
                // "112233445566" gives 0x112233445566.
                ret |= (long)val << ((5-i) * 8);
            }
            return ret;
        }

        public static byte[] Str2Byte(string str, string delimiter, int from_base, int num)
        {
            string[] ret_str;
            string[] disit = { delimiter };
            byte[] ret;
            int tmp;

            // Empty input, or a field count different from num, gives num zero bytes instead of an
            // error. Example: "00:1B:C5" with ":", base 16 and 3 gives 0x00, 0x1B, 0xC5, while
            // "00:1B" with num 3 gives three zeros.
            if (str.Length == 0)
            {
                ret = new byte[num];
                for (int i = 0; i < num; i++)
                {
                    ret[i] = 0;
                }
                return ret;
            }
            ret_str = str.Split(disit, StringSplitOptions.None);

            if (ret_str.Length == num)
            {
                ret = new byte[ret_str.Length];
                for (int i = 0; i < ret_str.Length; i++)
                {
                    tmp = System.Convert.ToInt32(ret_str[i], from_base);
                    // A field above 255 becomes 0 rather than failing the whole conversion.
                    if (tmp > 255)
                    {
                        tmp = 0;
                    }
                    ret[i] = (byte)tmp;
                }
            }
            else
            {
                ret = new byte[num];
                for (int i = 0; i < num; i++)
                {
                    ret[i] = 0;
                }
            }

            return ret;
        }

        public static byte[] Str2ByteX(string str, string delimiter, int from_base)
        {
            string[] ret_str;
            string[] disit = { delimiter };
            // Always 16 bytes: up to 8 fields of 16 bits each, right-aligned, with zeros in front.
            byte[] ret = new byte[16];
            int tmp, i;

            for (i = 0; i < 16; i++)
            {
                ret[i] = 0;
            }

            if (str.Length == 0)
            {
                return ret;
            }

            ret_str = str.Split(disit, StringSplitOptions.None);

            // More than 8 fields returns all zeros.
            if (ret_str.Length > 8)
            {
                return ret;
            }

            // Fields start at byte (8 - count) * 2, so "1:2" with ":" and base 16 fills bytes 12
            // to 15 with 00 01 00 02. An empty field between adjacent delimiters counts as one
            // zero field, so "a::1" gives three fields.
            i = (8 - ret_str.Length) * 2;
            foreach (string value in ret_str)
            {
                if (value.Length == 0)
                {
                    tmp = 0;    // '0'文字に対応
                }
                else
                {
                    tmp = System.Convert.ToInt32(value, from_base);
                }

                if (tmp > 65535)
                {
                    // A field above 65535 discards the partly filled array and returns null.
                    ret = null;
                    break;
                }

                ret[i] = (byte)((tmp >> 8) & 0xFF);
                ret[i+1] = (byte)(tmp & 0xFF);
                i += 2;
            }
            return ret;
        }

        public static byte[] Str2HexByte(string str)
        {
            if (str.Length == 0)
            {
                return null;
            }
            else if ((str.Length % 2) != 0)
            {   // 2バイトずつの変換なので偶数なのが前提条件（奇数なら先頭を０パディング置き換え）
                // Example: "ABC" becomes "0ABC" and converts to 0x0A, 0xBC.
                str = "0" + str;
            }

            byte[] ret = new byte[str.Length / 2];

            int skip = 0;
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = (byte)System.Convert.ToInt32(str.Substring(skip, 2), 16);
                skip += 2;
            }
            return ret;
        }

        /// <summary>
        /// Stringからbyte配列に変換
        /// </summary>
        public static byte[] StringToBinary(string str)
        {

            // Encoding.ASCII writes a question-mark byte for each character outside ASCII.
            return System.Text.Encoding.ASCII.GetBytes(str);
        }

        public static int StrToInt(string str, int def)
        {
            int a;

            // Falls back to def on any parse failure, including null, empty or out-of-range text.
            if (!int.TryParse(str, out a))
            {
                return def;
            }

            return a;
        }

        public static string Byte2Str(byte[] byte_data, int st, int len)
        {
            byte[] ret = new byte[len];
            string ret_str = "";
            int cnt = -1;

            // Array.Copy throws when st plus len runs past the end of byte_data.
            Array.Copy(byte_data, st, ret, 0, len);

            ret_str = System.Text.Encoding.ASCII.GetString(ret);

            // Cuts at the first NUL, so zero-padded fixed-size fields read back as their text:
            // "AB\0C" gives "AB".
            cnt = ret_str.IndexOf((char)0x00);
            if (cnt >= 0)
            {
                ret_str = ret_str.Remove(cnt);
            }

            return ret_str;
        }

        // Byte文字列をStringに変換する関数
        public static string Byte2ASCII(byte[] byte_data, int st, int len)
        {
            byte[] ret = new byte[len];
            string ret_str = "";
            int cnt = -1;

            Array.Copy(byte_data, st, ret, 0, len);

            ret_str = System.Text.Encoding.ASCII.GetString(ret);

            cnt = ret_str.IndexOf((char)0x00);
            if (cnt >= 0)
            {
                ret_str = ret_str.Remove(cnt);
            }

            // Encoding.ASCII decodes each byte above 0x7F as a question mark. Any question mark
            // left, real or substituted, marks the field as unreadable and returns an empty
            // string.
            foreach (char dat in ret_str)
            {
                if (dat == (char)0x3f)
                {
                    return "";
                }
            }

            return ret_str;
        }

        /// <summary>
        /// longをMAC表示に変換する
        /// </summary>
        public static string LongToStr(long long_data, string delimiter, int from_base, int byte_cnt)
        {
            // More than 8 bytes would shift past a long, so an empty string is returned.
            if (byte_cnt > 8) { return ""; }

            // Starts at the most significant of the low byte_cnt bytes: 0x001BC5 with ":", base 16
            // and 3 gives "00:1B:C5". Base 10 writes each byte in decimal with at least two
            // digits, and any other base writes only the delimiters.
            int pos = (byte_cnt - 1) * 8;
            string ret_str = "";

            for (int i = 0; i < byte_cnt; i++)
            {
                if (i > 0) { ret_str += delimiter; }
                if (from_base == 10)
                {
                    ret_str += String.Format("{0:d2}", ((byte)(long_data >> pos)) & 0xFF);
                }
                else if (from_base == 16)
                {
                    ret_str += String.Format("{0:X2}", ((byte)(long_data >> pos)) & 0xFF);
                }
                pos -= 8;
            }
            return ret_str;
        }

        // 数値をMac Address表示に変換する関数
        public static string IntToMac(long num)
        {
            // Example: 0x0001020954F8 gives "00:01:02:09:54:F8".
            string mac = num.ToString("X12");
            mac = mac.Substring(0, 2) + ":" + mac.Substring(2, 2) + ":" + mac.Substring(4, 2) + ":" + mac.Substring(6, 2) + ":" + mac.Substring(8, 2) + ":" + mac.Substring(10, 2);
            return mac;
        }

        // Mac Address表示を数値に変換する
        public static long MacToInt(string mac)
        {
            // Only the total length is checked; colons are stripped and the rest is parsed as hex.
            // So "00-01-02-09-54-F8" fails the parse and returns 0, as does any other bad input.
            if (mac.Length != 17)
            {
                return 0;
            }

            try
            {
                return long.Parse(mac.Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// アドレスデータをMACアドレスへ変換
        /// </summary>
        /// <returns>true:正常、false:異常</returns>
        public static bool ByteToMac(byte[] src, out string mac)
        {
            mac = "";

            if (src == null)
            {
                return false;
            }

            // Only the first six bytes are used; longer arrays are accepted and the rest ignored.
            if (src.Length < 6)
            {
                return false;
            }

            mac = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", src[0], src[1], src[2], src[3], src[4], src[5]);
            
            return true;
        }

        /// <summary>
        /// ":"区切りのMACアドレスの":"を削除し12文字に
        /// </summary>
        public static string CompressMacAddr(string mac_addr)
        {
            string combine_mac_addr = "";
            foreach (string addr in mac_addr.Split(':'))
            {
                combine_mac_addr += addr;
            }
            return combine_mac_addr;
        }

        /// <summary>
        /// 圧縮されたアドレスを解凍
        /// </summary>
        public static string UncompressMacAddr(string compress_mac)
        {
            string uncompress_mac = "";

            for (int i = 0; i < compress_mac.Length; ++i)
            {
                // A colon goes before every even position after 0, so "0001020954F8" gives
                // "00:01:02:09:54:F8"; an odd length leaves a single character in the last group.
                if (i > 0 && i % 2 == 0)
                {
                    uncompress_mac += ":";
                }

                uncompress_mac += compress_mac[i];
            }

            return uncompress_mac;
        }

        /// <summary>
        /// StringをDateTimeに変換する
        /// </summary>
        public static DateTime StringToDate(string shortdatetime)
        {
            // YYYYMMDDhhmmss >>> YYYY/MM/DD hh:mm:ss
            return DateTime.Parse(shortdatetime.Substring(0, 4) + "/"
                + shortdatetime.Substring(4, 2) + "/"
                + shortdatetime.Substring(6, 2) + " "
                + shortdatetime.Substring(8, 2) + ":"
                + shortdatetime.Substring(10, 2) + ":"
                + shortdatetime.Substring(12, 2));
        }

        /// <summary>
        /// PLCタグのLCD名を返す
        /// </summary>
        /// <param name="mac">LCD名を割り当てるMACアドレス</param>
        /// <param name="is_master">true;マスタ false:ターミナル</param>
        /// <param name="idx">PLCターミナル時のMACのインデックス</param>
        public static string GetSimpleName(string mac, bool is_master, int idx)
        {
            if(mac == "")
            {
                return "";
            }

            // Only the last three bytes name the tag: "00:01:02:09:54:F8" as a terminal with idx 0
            // gives "0954F8-T-0001". A malformed mac makes Str2Byte return six zeros, which gives
            // "000000-M" for a master.
            byte[] mac_byte = Utility.Str2Byte(mac, ":", 16, 6);
            string lcd_name;

            if (is_master == true)
            {
                // LCD name : MACアドレス末尾 - M
                lcd_name = String.Format("{0:X2}{1:X2}{2:X2}-M"
                    , mac_byte[3], mac_byte[4], mac_byte[5]);
            }
            else
            {
                // LCD name : MACアドレス末尾 - T - インデックス
                lcd_name = String.Format("{0:X2}{1:X2}{2:X2}-T-{3:D4}"
                    , mac_byte[3], mac_byte[4], mac_byte[5], idx + 1);
            }
            
            return lcd_name;
        }

        /// <summary>
        /// KeypressのIntegerチェック(範囲指定あり)
        /// </summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public static bool IsPressKeyInteger(TextBox text_box, char key_code, int min, int max)
        {
            // Backspace (8) and space are always allowed; any other key must be a single digit.
            if (key_code == 8 || key_code == ' ')
            {
                return true;
            }

            int temp;
            if (int.TryParse(key_code.ToString(), out temp) == false)
            {
                return false;
            }

            if (int.TryParse(key_code.ToString(), out temp))
            {
                int editTemp = 0;
                // The key is appended to the end of the current text, ignoring caret and
                // selection, and the result must lie between min and max. Example: text "12", key
                // '3' and max 100 give 123, so the key is rejected. Text that does not parse, such
                // as an overflow, counts as 0.
                int.TryParse(text_box.Text + key_code.ToString(), out editTemp);
                if (editTemp < min || editTemp > max)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// KeypressのHEXチェック(範囲指定あり)
        /// </summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public static bool IsPressKeyHex(TextBox text_box, char key_code, int min, int max)
        {
            int temp;
            if (int.TryParse(key_code.ToString(), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out temp) == false)
            {
                if (key_code != 8)
                {
                    return false;
                }
            }

            if (int.TryParse(key_code.ToString(), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out temp))
            {
                // Here min and max bound the text length, not the value: with max 4, text "ABCD"
                // and key 'E' give length 5, so the key is rejected. Backspace skips this length
                // check.
                string editText = text_box.Text + key_code.ToString();
                if (editText.Length < min || editText.Length > max)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 数字のみを抽出する
        /// </summary>
        static public string ExtractNum(string str)
        {
            // Keeps digits and dots only: "v1.2a3" gives "1.23".
            System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex(@"[^0-9.]");
            return rg.Replace(str, "");
        }

        static public void ShowDebugMsg(string text)
        {
            if (true == IsDebug)
            {
                // Frame 1 is the caller of ShowDebugMsg, and its file and line come from debug
                // symbols. Without symbols the line is 0 and the file name is empty.
                var frame = new System.Diagnostics.StackFrame(1, true);
                string FileName = Path.GetFileName(frame.GetFileName());
                MessageBox.Show(frame.GetFileLineNumber().ToString() + " : " + FileName + "\n\n" + text);
            }
        }

        public static uint calc_crc(byte[] p, uint offset, uint len)
        {
            // Bitwise CRC-32 over len bytes starting at p[offset], using the reflected polynomial
            // 0xedb88320, initial value 0xffffffff and a final inversion. For the ASCII bytes of
            // "123456789" it gives 0xCBF43926.
            uint g = 0xedb88320;
            int k;
            uint crc = 0xffffffff;
            int idx;

            for (idx = 0; len-- > 0; ++idx)
            {
                crc ^= p[offset + idx];
                // one bit at a time
                for (k = 0; k < 8; ++k)
                {
                    crc = (crc >> 1) ^ ((crc & 1) != 0 ? g : 0);
                }
            }
            return ~crc;
        }

        /// <summary>
        /// フルパスからファイル名のみ抽出
        /// </summary>
        public static string GetfileNameFromFullPath(string path)
        {
            // A path without a backslash comes back whole; a path ending in a backslash gives an
            // empty string.
            string[] files = path.Split('\\');
            return files[files.Length - 1];
        }


        // ファイル選択ダイアログを開き、ファイルパスを返す処理
        static public string GetReferenceFileName(string filter)
        {
            // ファイルを開くダイアログ.Open File Dialog  
            OpenFileDialog dlg = new OpenFileDialog();

            // ボックスを初期化
            dlg.FileName = "";                      //デフォルトファイル名の指定  
            dlg.Filter = filter;                    //フィルタの指定
            dlg.FilterIndex = 1;                    //フィルタのデフォルト指定  
            dlg.RestoreDirectory = true;            //カレントのディレクトリを復元するかどうか  
            dlg.CheckFileExists = true;             //存在しないファイルを選択した時に警告を表示するかどうか  

            // ダイアログを表示し、戻り値が[OK]の場合は、選択したファイルパスを返す
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.FileName;
            }
            // Cancelling the dialog returns an empty string.
            return "";
        }

        // ファイル保存ダイアログを開き、ファイルパスを返す処理
        static public string GetSaveFileName(string filter)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            
            dlg.FileName = ""; // デフォルトファイル名の指定
            dlg.Filter = filter;

            //ダイアログを表示し、戻り値が[OK]の場合は、選択したファイルパスを返す
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.FileName;
            }
            return "";
        }

        /// <summary>
        /// 任意の値を付加しファイル名を作成する
        /// </summary>
        public static string MakeFileName(string basename, string mac1 = "", string mac2 = "", bool date = false, string ext = "", bool directory = false)
        {
            string filename;

            filename = basename;

            // Parts are appended in a fixed order: each MAC without colons, then the local
            // timestamp, the extension, and finally the working directory in front. Example:
            // "log", "00:01:02:09:54:F8", "", false, "csv" gives "log_0001020954F8.csv".
            if (mac1 != "")
            {
                filename = filename + "_" + mac1.Replace(":", "");
            }
            if (mac2 != "")
            {
                filename = filename + "_" + mac2.Replace(":", "");
            }
            if (date == true)
            {
                filename = filename + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            if (ext != "")
            {
                filename = filename + "." + ext;
            }
            if (directory == true)
            {
                filename = System.IO.Directory.GetCurrentDirectory() + "\\" + filename;
            }
            return filename;
        }

        /// <summary>
        /// ROMﾃﾞｰﾀからブートローダのバージョンを返す。
        /// </summary>
        /// <param name="romImage">ROMﾃﾞｰﾀ</param>
        /// <returns>文字列</returns>
        public static string bootLoaderVersion(byte[] romImage)
        {
            int offset = 0xDE0;
            // The marker string in the 13 bytes at 0xE00 selects the 32-byte version field at
            // 0xDE0; without it the field is read at 0x30, and Byte2Str cuts it at the first NUL.
            if (Byte2Str(romImage, 0xE00, 13).Contains("STANDBY=3.00"))
            {
                offset = 0xDE0;
            }
            else
            {
                offset = 0x30;
            }
            return Byte2Str(romImage, offset, 32);
        }

        public static void DisableDebug(bool flg)
        {
            // The argument is stored inverted: true turns debug messages off, and false turns them
            // on.
            IsDebug = !flg;
        }
    }
}
