/*
 * Easy-setup command payloads, each naming one terminal by its MAC string.
 */
namespace HDPLC_MANAGER
{
    // イージーセットアップ解除
    public struct CmdRemoveTerminal
    {
        public string Mac;
    }

    // イージーセットアップ開始
    public struct CmdStartEasySetup
    {
        public string Mac;
    }
}
