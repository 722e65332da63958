/*
 * Help window for the terminal-side connection limit: hands FormImageHelp a title, no image and a
 * fixed text. The text covers the four limit modes, how to pick a terminal and save, and the
 * required restart.
 */
namespace hdplcmnt
{
    /// <summary>
    /// 接続制御設定(Terminal)のヘルプ。専用の画像が無いので説明文を表示する。
    /// </summary>
    public class FormConnectControlTerminalHelp : FormImageHelp
    {
        public FormConnectControlTerminalHelp()
            : base("接続制御設定(Terminal) ヘルプ", null,
                   "Terminalが接続するMasterを、MasterのMACアドレスで制限します。\r\n\r\n" +
                   "・無効：制限しません。どのMasterにも接続します。\r\n" +
                   "・パスリスト：リストに登録したMasterにだけ接続します。\r\n" +
                   "・ブロックリスト（BCP2のみ）：リストに登録したMasterには接続しません。\r\n" +
                   "・自動Masterリスト（BCP2のみ）：Masterのリストを自動で作成します。\r\n\r\n" +
                   "右端のリストで設定するTerminalを選び、制限の種類とMasterのMACアドレスのリストを" +
                   "決めて「保存」を押してください。\r\n" +
                   "設定を有効にするには、PLINEの再起動が必要です。")
        {
        }
    }
}
