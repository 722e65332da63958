/*
 * Help dialog that passes a group ID title, a one-image array holding the GroupID resource, and
 * null to FormImageHelp.
 */
using System.Drawing;

namespace hdplcmnt
{
    /// <summary>
    /// グループID設定のヘルプ
    /// </summary>
    public class FormRS485GroupIDSettingHelp : FormImageHelp
    {
        public FormRS485GroupIDSettingHelp()
            : base("グループID設定 ヘルプ", new Image[] { Properties.Resources.GroupID }, null)
        {
        }
    }
}
