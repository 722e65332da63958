/*
 * Help dialog that passes a serial protocol title, a one-image array holding the modbus_settings
 * resource, and null to FormImageHelp.
 */
using System.Drawing;

namespace hdplcmnt
{
    /// <summary>
    /// シリアルプロトコル設定のヘルプ
    /// </summary>
    public class FormRS485ProtocolHelp : FormImageHelp
    {
        public FormRS485ProtocolHelp()
            : base("シリアルプロトコル設定 ヘルプ", new Image[] { Properties.Resources.modbus_settings }, null)
        {
        }
    }
}
