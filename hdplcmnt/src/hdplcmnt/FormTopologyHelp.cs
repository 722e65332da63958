/*
 * Topology help window: hands FormImageHelp a title, two resource images and null.
 */
using System.Drawing;

namespace hdplcmnt
{
    /// <summary>
    /// トポロジー表示のヘルプ
    /// </summary>
    public class FormTopologyHelp : FormImageHelp
    {
        public FormTopologyHelp()
            : base("トポロジー表示 ヘルプ",
                   new Image[] { Properties.Resources.topology_help, Properties.Resources.TopologyHelp }, null)
        {
        }
    }
}
