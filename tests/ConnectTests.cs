using System.Linq;
using System.Windows.Forms;
using HDPLC_MANAGER;
using hdplcmnt;
using SQLITE_MANAGER;
using Xunit;

namespace Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectFindsEveryAdapterAndStoresIt()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // Connect returns the last build-status callback, the one marked Complete.
                EventArgsNotifyBuildStatus status = p.Connect();
                Assert.Equal(0, status.Result);
                Assert.Equal(4, status.FindNum);
                Assert.Equal(4, status.GetNum);
                Assert.Equal(4, p.Db.GetItemCount(SQLITE_MANAGER.SQLiteManager.TABLE_TYPE.PLC_TERMINAL));

                // At the next start a new database object reads hdplcmnt.db and the grid lists it
                // (No., simple name, MAC, device name, group ID, mode, TX, RX, firmware, hop, type).
                SQLiteManager db = new SQLiteManager();
                db.SetSaveFolderPath(p.SaveFolder);
                db.Init();
                db.Start();
                DataGridView view = new DataGridView();
                // Draw returns the number of rows it drew, here one per stored adapter.
                Assert.Equal(4, ProgramFixture.Grid(db, view).Draw(DrawGridView.FIRM.ACTIVE_FIRM, DrawGridView.ID.GROUP_ID, false));
                // The master's TX and RX cells show "-", while a terminal's are empty.
                Assert.Equal(new[] { "1", "100001-M", ProgramFixture.MasterMac, "MASTER-1", "1", "Master", "-", "-", "1.046g_D.0000000", "0", "Complete" }, Row(view, 0));
                Assert.Equal(new[] { "4", "100001-T-0003", ProgramFixture.TerminalMacs[2], "TERM-4", "1", "Terminal", "", "", "1.046g_D.0000000", "0", "Complete" }, Row(view, 3));
            }
        }

        private static string[] Row(DataGridView view, int row)
        {
            // Reads columns DRAW_COL_NO through DRAW_COL_TYPE inclusive, hence the count TYPE − NO
            // + 1. Each cell value is cast to string.
            return Enumerable.Range(DrawGridView.DRAW_COL_NO, DrawGridView.DRAW_COL_TYPE - DrawGridView.DRAW_COL_NO + 1).Select(c => (string)view.Rows[row].Cells[c].Value).ToArray();
        }
    }
}
