using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HDPLC_MANAGER;
using hdplcmnt;
using SQLITE_MANAGER;
using Xunit;

namespace Tests
{
    /// <summary>The main window's grid after 接続確認, its Detail dialog and the failing builds.</summary>
    public class GridJobsTests
    {
        private const SQLiteManager.TABLE_TYPE PLC = SQLiteManager.TABLE_TYPE.PLC_TERMINAL;
        // The columns of the sort buttons and filter boxes, as FormMain.TabToIndex names them.
        private static readonly string[] Keys = { "simple_name", "mac", "machine_name", "group_id", "mode", "tx_speed", "rx_speed", "activefirm_ver", "Hop", "multihop_func" };
        /// <summary>
        /// Tn is the adapter shown as TERM-n, so T2 is TerminalMacs[0]. ConnectTests shows
        /// TerminalMacs[2] as TERM-4.
        /// </summary>
        private static readonly string M = ProgramFixture.MasterMac, T2 = ProgramFixture.TerminalMacs[0], T3 = ProgramFixture.TerminalMacs[1], T4 = ProgramFixture.TerminalMacs[2];

        /// <summary>
        /// FormMain.UpdateDrawGrid: filter texts by column, one sort column, then Draw, which leaves
        /// out adapters without a group (255) when the group-ID box has text.
        /// </summary>
        private static List<string> Show(ProgramFixture p, DrawGridView grid, string key, bool up, params string[] filter)
        {
            // Pads the given filters with "" to one text per key. For example, ("", "00:03")
            // filters the mac column only.
            string[] texts = Keys.Select((k, i) => i < filter.Length ? filter[i] : "").ToArray();
            // Column indexes are looked up by name in the PLC table, and the sort column is passed
            // as its own index.
            grid.SearchAndSort(Keys.Select(k => p.Db.GetkeyIndext(PLC, k)).ToArray(), texts, p.Db.GetkeyIndext(PLC, key), up);
            // texts[3] is the group-ID box, so a group filter also turns on Draw's leaving out of
            // group 255.
            grid.Draw(DrawGridView.FIRM.ACTIVE_FIRM, DrawGridView.ID.GROUP_ID, texts[3] != "");
            return grid.GetMacList();
        }

        [Fact]
        public void GridSortsByEachColumnFiltersAndKeepsChecks()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                DataGridView view = new DataGridView();
                DrawGridView grid = ProgramFixture.Grid(p.Db, view);

                foreach (string key in Keys)
                {
                    // Each column is sorted both ways. The union of four proves neither direction
                    // drops or duplicates an adapter.
                    List<string> up = Show(p, grid, key, true), down = Show(p, grid, key, false);
                    Assert.Equal(4, up.Union(down).Count());
                    // MACs, simple names and device names all rise together, so these three
                    // columns give the same order.
                    if (key == "mac" || key == "machine_name" || key == "simple_name")
                    {
                        Assert.Equal(new[] { M, T2, T3, T4 }, up);
                        Assert.Equal(new[] { T4, T3, T2, M }, down);
                    }
                    else if (key == "mode")
                    {
                        // Only the master differs in mode, so it sits at one end in each
                        // direction.
                        Assert.Equal(M, up[0]);
                        Assert.Equal(M, down[3]);
                    }
                }

                // Text filters match a part; the Mode and Type boxes are converted first.
                Assert.Equal(new[] { T3 }, Show(p, grid, "mac", true, "", "00:03"));
                // The filter needs the stored form of the mode, which ConvertMode produces from
                // the shown text.
                Assert.Equal(new[] { T2, T3, T4 }, Show(p, grid, "mac", true, "", "", "", "", grid.ConvertMode("Terminal")));
                // None of the four adapters matches the converted Multihop type value.
                Assert.Empty(Show(p, grid, "mac", true, "", "", "", "", "", "", "", "", "", grid.ConvertType("Multihop")));

                // A check follows the clicked row's MAC through a new sort; check-all takes every row.
                Show(p, grid, "mac", true);
                // In ascending MAC order, row 1 is T2. Clicking its check cell returns the check
                // column.
                Assert.Equal(DrawGridView.DRAW_COL_CHECK, grid.CellClick(DrawGridView.DRAW_COL_CHECK, 1));
                List<string> checkedMacs = grid.GetCheckedMacList();
                // After reversing, row 1 is T3, so checks must be reapplied by MAC through
                // maclistCheck, not by row.
                Show(p, grid, "mac", false);
                grid.maclistCheck(checkedMacs);
                Assert.Equal(new[] { T2 }, grid.GetCheckedMacList());
                grid.CellAllClick(true);
                Assert.Equal(4, grid.GetCheckedMacList().Count);
                grid.CellAllClick(false);
                Assert.Empty(grid.GetCheckedMacList());

                // After a setting change the main window refreshes the rows drawn, here with the
                // adapter of group 255 matching "25" but left out.
                p.Manager.UpdatePersonalInfo(new SQLITE_ACCESS.SQLiteDataItemPLCTerminal { GroupID = 255 }, new List<string> { T2 }, HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_GROUP_ID, null);
                p.Manager.UpdatePersonalInfo(new SQLITE_ACCESS.SQLiteDataItemPLCTerminal { GroupID = 25 }, new List<string> { T3 }, HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_GROUP_ID, null);
                // "25" is also a part of "255". Only Draw's exclusion of group 255 keeps T2 out.
                Assert.Equal(new[] { T3 }, Show(p, grid, "mac", true, "", "", "", "25"));
                // Update redraws with the current filter and sort, so the list stays T3 only.
                grid.Update();
                Assert.Equal(new[] { T3 }, grid.GetMacList());
            }
        }

        [Fact]
        public void DetailShowsTheRowsStoredRecord()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                DataGridView view = new DataGridView();
                DrawGridView grid = ProgramFixture.Grid(p.Db, view);
                // Sorted by MAC, row 2 is T3, which the Mac field asserted below confirms.
                Show(p, grid, "mac", true);

                // Clicking row 2's Detail button makes it the current cell; FormMain.ShowDialog(DETAIL) follows.
                view.CurrentCell = view.Rows[2].Cells[DrawGridView.DRAW_COL_DETAIL];
                Assert.Equal(DrawGridView.DRAW_COL_DETAIL, grid.CellClick(DrawGridView.DRAW_COL_DETAIL, 2));
                using (FormDetailInfo form = new FormDetailInfo(grid.GetCurrentMac()))
                {
                    form.NotifyDrawGridView(grid);
                    form.NotifyHDPLCManager(p.Manager);
                    ListView list = form.Controls.OfType<ListView>().Single();
                    form.Show();
                    // The dialog fills its list after it is shown. This waits up to 100 × 20 ms =
                    // 2 s, pumping messages, until the first item appears.
                    for (int i = 0; i < 100 && list.Items.Count == 0; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    // Item text is the field name and subitem 1 its value. ToDictionary would
                    // throw on a repeated field name.
                    Dictionary<string, string> shown = list.Items.Cast<ListViewItem>().ToDictionary(it => it.Text, it => it.SubItems[1].Text);
                    Assert.Equal(T3, shown["Mac"]);
                    Assert.Equal("TERM-3", shown["MachineName"]);
                    Assert.Equal("SN-0003", shown["SerialNo"]);
                    Assert.Equal("Terminal", shown["Mode"]);
                    Assert.Equal(M, shown["MasterMac"]);
                }
            }
        }

        [Fact]
        public void TerminalThatStopsAnsweringStaysGreyAndUnchecked()
        {
            // A unique temporary path keeps runs apart. The finally block deletes it even if the
            // fixture fails.
            string config = Path.Combine(Path.GetTempPath(), "hdplcmnt_unreachable_" + Guid.NewGuid().ToString("N") + ".json");
            // The replace relies on the exact text "name": "TERM-3" in network.json. If it is
            // absent, nothing changes and GetNum becomes 4.
            File.WriteAllText(config, File.ReadAllText(Path.Combine(ProgramFixture.Root, "stubs", "plcadapter", "network.json"))
                .Replace("\"name\": \"TERM-3\"", "\"reachable\": false, \"name\": \"TERM-3\""));
            try
            {
                using (ProgramFixture p = new ProgramFixture(config))
                {
                    // The master still lists TERM-3, which then answers nothing of its own.
                    EventArgsNotifyBuildStatus status = p.Connect();
                    // FindNum stays 4 because the master still lists TERM-3. GetNum is 3 because
                    // TERM-3 returns nothing, and Result is non-zero.
                    Assert.NotEqual(0, status.Result);
                    Assert.Equal(4, status.FindNum);
                    Assert.Equal(3, status.GetNum);

                    DataGridView view = new DataGridView();
                    DrawGridView grid = ProgramFixture.Grid(p.Db, view);
                    // The silent adapter is still drawn, but in grey.
                    Assert.Equal(new[] { M, T2, T3, T4 }, Show(p, grid, "mac", true));
                    Assert.Equal(new[] { T3 }, grid.GetGrayMacList());
                    // Detail on a grey row gives DRAW_COL_NON, so no dialog follows.
                    Assert.Equal(DrawGridView.DRAW_COL_NON, grid.CellClick(DrawGridView.DRAW_COL_DETAIL, 2));
                    grid.CellAllClick(true);
                    // Check-all skips grey rows.
                    Assert.Equal(new[] { M, T2, T4 }, grid.GetCheckedMacList());
                }
            }
            finally
            {
                File.Delete(config);
            }
        }

        [Fact]
        public void NothingAnsweringLeavesAnEmptyGridAndSelection()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.StopAdapters();
                EventArgsNotifyBuildStatus status = p.Connect();
                Assert.True(status.Complete);
                Assert.NotEqual(0, status.Result);
                Assert.Equal(0, status.FindNum);
                Assert.Equal(0, status.GetNum);

                // Draw's 0 is FormMain's "not found" branch; check-all and Detail then have nothing to take.
                DataGridView view = new DataGridView();
                DrawGridView grid = ProgramFixture.Grid(p.Db, view);
                // Zero rows drawn.
                Assert.Equal(0, grid.Draw(DrawGridView.FIRM.ACTIVE_FIRM, DrawGridView.ID.GROUP_ID, false));
                grid.CellAllClick(true);
                Assert.Empty(grid.GetCheckedMacList());
                // With no rows, GetCurrentMac gives "" and CellClick gives DRAW_COL_NON.
                Assert.Equal("", grid.GetCurrentMac());
                Assert.Equal(DrawGridView.DRAW_COL_NON, grid.CellClick(DrawGridView.DRAW_COL_DETAIL, 0));
            }
        }
    }
}
