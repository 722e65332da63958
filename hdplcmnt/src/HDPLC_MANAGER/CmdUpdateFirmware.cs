/*
 * Firmware update command that sends one image to every terminal in the MAC list.
 */
using System.Collections.Generic;

namespace HDPLC_MANAGER
{
    //共通化できるコマンド定義ファイル
    
    //ファームアップデート※複数台に対応
    public struct CmdUpdateFirmware
    {
        public byte[] Data;
        public List<string> MacList;
    }
}
