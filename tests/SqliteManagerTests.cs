/*
 * Checks SQLiteManager persistence in a new temporary folder for each test. Started builds a fresh
 * manager on that folder every time, so a count or item read through a second manager proves the
 * data reached the database file and not only one manager's list. The tests cover add, update,
 * filtered read, search, remove, duplicate MACs, link comparison, and the sort keys that FormMain
 * uses. Dispose closes SQLiteAccess's connection and then deletes the folder.
 */
using System;
using System.IO;
using SQLITE_ACCESS;
using SQLITE_MANAGER;
using Xunit;

namespace Tests
{
    // One class: every SQLiteManager shares the one static connection of SQLiteAccess.
    public class SqliteManagerTests : IDisposable
    {
        /// <summary>
        /// Short aliases for the two tables the tests use.
        /// </summary>
        private const SQLiteManager.TABLE_TYPE PLC = SQLiteManager.TABLE_TYPE.PLC_TERMINAL;
        private const SQLiteManager.TABLE_TYPE LINK = SQLiteManager.TABLE_TYPE.REF_LINK;

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder under a
        /// fresh GUID.
        /// </summary>
        private readonly string Root = Path.Combine(Path.GetTempPath(), "sqlite_mgr_" + Guid.NewGuid().ToString("N"));

        public SqliteManagerTests()
        {
            // The hdplcmnt subfolder is created up front, and the database file is expected inside
            // it.
            Directory.CreateDirectory(Path.Combine(Root, "hdplcmnt"));
        }

        public void Dispose()
        {
            // Closed first so the database file is not held open while the folder is deleted
            // recursively.
            SQLiteAccess.Close();
            Directory.Delete(Root, true);
        }

        // The folder is handed over the way FormMain builds it: parent + @"\hdplcmnt".
        private SQLiteManager Started()
        {
            // Each call returns a new manager that has run SetSaveFolderPath, Init and Start in
            // that order on the same folder.
            SQLiteManager m = new SQLiteManager();
            m.SetSaveFolderPath(Root + @"\hdplcmnt");
            m.Init();
            m.Start();
            return m;
        }

        private static SQLiteDataItemPLCTerminal Terminal(string mac, float tx, int hop)
        {
            SQLiteDataItemPLCTerminal t = new SQLiteDataItemPLCTerminal();
            t.Mac = mac;
            t.TxSpeed = tx;
            t.Hop = hop;
            return t;
        }

        /// <summary>
        /// Both rates get the same value and the detail is always NEIGHBOR, so two links made with
        /// equal arguments compare equal.
        /// </summary>
        private static SQLiteDataItemLink Link(int id, string from, string dst, float rate)
        {
            SQLiteDataItemLink l = new SQLiteDataItemLink();
            l.ID = id;
            l.FromMac = from;
            l.DstMac = dst;
            l.FromDstPhyRate = rate;
            l.DstFromPhyRate = rate;
            l.Detail = (int)SQLiteDataItemLink.ConnectDetail.NEIGHBOR;
            return l;
        }

        [Fact]
        public void TerminalIsAddedUpdatedReloadedSearchedAndRemoved()
        {
            SQLiteManager m = Started();
            Assert.True(File.Exists(Path.Combine(Root, "hdplcmnt", "hdplcmnt.db")));

            SQLiteDataItemPLCTerminal t = Terminal("00:11:22:33:44:55", 12.3f, 2);
            // A quote inside a string, a cell of the two-dimensional threshold table and a decimal
            // all have to survive the write and the reload.
            t.MacFilterAddr[31] = "O'Neil";
            t.Thresh[11, 5] = 77;
            t.AdjustThresh = 1.5m;
            t.BCconENQWaitLimit = 7;
            Assert.Equal(0, m.AddData(PLC, t));
            t.SimpleName = "updated";
            Assert.Equal(0, m.UpdateData(PLC, t));

            SQLiteManager again = Started();
            Assert.Equal(1, again.GetItemCount(PLC));
            SQLiteDataItemPLCTerminal read = (SQLiteDataItemPLCTerminal)again.GetItem(PLC, 0);
            Assert.True(t.Equals(read));

            // The column index of "mac" serves as both the filter column and the sort column
            // below.
            int macIdx = again.GetkeyIndext(PLC, "mac");
            // The partial text "33:44" matches the stored MAC, while "66:77" matches nothing and
            // leaves the manager's list empty.
            again.ReadData(PLC, new[] { macIdx }, new[] { "33:44" }, new[] { macIdx }, new[] { true });
            Assert.Equal(1, again.GetItemCount(PLC));
            again.ReadData(PLC, new[] { macIdx }, new[] { "66:77" }, new[] { macIdx }, new[] { true });
            Assert.Equal(0, again.GetItemCount(PLC));
            // Reloads the full list before searching, since the last filter left it empty.
            again.Start();

            // The search item carries only the MAC; its speed and hop are zero.
            SQLiteDataItem found = again.SearchItem(PLC, Terminal("00:11:22:33:44:55", 0, 0));
            Assert.Equal(0, again.RemoveData(PLC, found));
            Assert.Equal(0, again.GetItemCount(PLC));
            // A fresh manager also sees no rows, so the removal was written to the file.
            Assert.Equal(0, Started().GetItemCount(PLC));
        }

        [Fact]
        public void DuplicateMacIsRefused()
        {
            SQLiteManager m = Started();
            Assert.Equal(0, m.AddData(PLC, Terminal("00:00:00:00:00:01", 1, 1)));
            // The second add with the same MAC fails with err_input_data, and a fresh manager
            // still counts one row.
            Assert.Equal((int)SQLiteAccess.Error.err_input_data, m.AddData(PLC, Terminal("00:00:00:00:00:01", 2, 2)));
            Assert.Equal(1, Started().GetItemCount(PLC));
        }

        [Fact]
        public void LinksAreComparedAndRemovedByMac()
        {
            SQLiteManager m = Started();
            Assert.Equal(0, m.AddData(LINK, Link(1, "A", "B", -1)));
            Assert.Equal(0, m.AddData(LINK, Link(2, "B", "C", 10.5f)));

            // The comparison is by direction: A to B matches the stored link, while B to A does
            // not.
            Assert.True(m.HasSameLinkData(Link(0, "A", "B", 0)));
            Assert.False(m.HasSameLinkData(Link(0, "B", "A", 0)));

            // Only the A-to-B link contains A, so the B-to-C link stays, and a fresh manager reads
            // it back unchanged.
            Assert.True(m.RemoveIncludeMacLink("A"));
            SQLiteManager again = Started();
            Assert.Equal(1, again.GetItemCount(LINK));
            SQLiteDataItemLink left = (SQLiteDataItemLink)again.GetItem(LINK, 0);
            Assert.True(Link(2, "B", "C", 10.5f).Equals(left));
        }

        [Fact]
        public void FormMainSortKeysNameColumnsAndSortNumerically()
        {
            SQLiteManager m = Started();
            foreach (string key in new[] { "mac", "simple_name", "machine_name", "group_id", "mode", "tx_speed",
                                           "rx_speed", "Hop", "multihop_func", "activefirm_ver", "primaryfirm_ver",
                                           "secondaryfirm_ver", "activefirmproduct_ver", "primaryfirmproduct_ver",
                                           "secondaryfirmproduct_ver", "boot_ver" })
            {
                Assert.True(m.GetkeyIndext(PLC, key) >= 0, key);
            }
            // The lookup is case-sensitive: the column is "Hop", so "hop" gives -1.
            Assert.Equal(-1, m.GetkeyIndext(PLC, "hop"));

            m.AddData(PLC, Terminal("00:00:00:00:00:01", 9.0f, 3));
            m.AddData(PLC, Terminal("00:00:00:00:00:02", 12.3f, 1));
            // Sorts ascending by tx_speed with no filter; 9.0 comes before 12.3, whereas as text
            // "12.3" would come first, so the sort is numeric.
            m.ReadData(PLC, new int[0], new string[0], new[] { m.GetkeyIndext(PLC, "tx_speed") }, new[] { true });
            Assert.Equal("00:00:00:00:00:01", ((SQLiteDataItemPLCTerminal)m.GetItem(PLC, 0)).Mac);
            // By Hop, 1 comes before 3, so the second terminal is now first.
            m.ReadData(PLC, new int[0], new string[0], new[] { m.GetkeyIndext(PLC, "Hop") }, new[] { true });
            Assert.Equal("00:00:00:00:00:02", ((SQLiteDataItemPLCTerminal)m.GetItem(PLC, 0)).Mac);
        }
    }
}
