/*
 * Runs the topology window's jobs on the relay configuration, where the update finds four
 * adapters: the master and three terminals. Update clears the ARP cache, sets the access method
 * and requests a route update until a status with Complete set arrives. Draw then builds a
 * DrawTopology on the fixture's save folder and database, in FormTopology's order, and fills a
 * TreeView that Node searches. The route-lock and CINR tests send their requests directly, and the
 * CINR tests check the result text through the ChEst subclass. The failure tests stop the
 * adapters, or restart them with a terminal that does not answer, and check the counts and
 * results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HDPLC_MANAGER;
using hdplcmnt;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The topology window's jobs on the multi-hop stand-in network (TERM-4 relays through TERM-3):
    /// 更新 (the route update FormPLCTerminalAccess requests, then the drawing FormTopology does),
    /// 優先経路設定 (FormRouteLock's request) and CINR (FormChEst's request and its result text).
    /// </summary>
    public class TopologyJobsTests
    {
        /// <summary>
        /// The configuration used by every test here.
        /// </summary>
        private const string Relay = "stubs/plcadapter/relay.json";
        private const string M = ProgramFixture.MasterMac;
        private static readonly string T2 = ProgramFixture.TerminalMacs[0], T3 = ProgramFixture.TerminalMacs[1], T4 = ProgramFixture.TerminalMacs[2];

        /// <summary>更新: the request FormPLCTerminalAccess sends for FormTopology.</summary>
        private static EventArgsNotifyBuildStatus Update(ProgramFixture p, Func<AbstractEventArgs, bool> onStatus = null)
        {
            // The manager's ARP cache for this address is cleared before each update.
            p.Manager.ClearEtherARP("127.0.0.1");
            p.Manager.SetAccessMethod(false);
            EventArgsRequestTerminalInfoBuild ev = new EventArgsRequestTerminalInfoBuild();
            ev.EventID = EVENT_ID.REQUEST_TERMINAL_INFO_ROUTE_UPDATE;
            // onStatus sees every status before Complete is checked; if it returns false, the wait
            // goes on even past a complete status.
            List<AbstractEventArgs> answers = p.Request(ev, e => (onStatus == null || onStatus(e)) && ((EventArgsNotifyBuildStatus)e).Complete);
            // The last answer is the status that had Complete set.
            return (EventArgsNotifyBuildStatus)answers.Last();
        }

        /// <summary>The drawing FormTopology sets up and runs after an update (DrawTopologyImage).</summary>
        private static DrawTopology Draw(ProgramFixture p, TreeView tree)
        {
            // The caller owns the returned DrawTopology and disposes it; the calls run in a fixed
            // order, from setup through Start and the data notifications to DataCreate,
            // SetTreeView and Draw.
            DrawTopology topo = new DrawTopology();
            topo.ChangePath(p.SaveFolder);
            topo.Init();
            topo.NotifyTreeView(tree);
            topo.NotifyPictureBox(new PictureBox { Width = 800, Height = 500 });
            topo.NotifyStatusLabel(new Label());
            topo.NotifyStartupPath(AppDomain.CurrentDomain.BaseDirectory);
            topo.SetCanvasSize(800, 500);
            topo.Start();
            topo.NotifySQLiteManager(p.Db);
            topo.NotifyUpdate();
            // Phy-rate levels passed to the drawing before the data is created.
            topo.SetPhyRateLevel(new[] { 0, 20, 30, 40 });
            topo.DataCreate();
            topo.SetTreeView();
            topo.Draw(false, false, false, null, false);
            topo.ResetImage(true);
            return topo;
        }

        private static TreeNode Node(TreeView tree, string mac)
        {
            // Searches the root nodes and their direct children only; Single throws if no node's
            // text, or more than one, contains the MAC.
            return tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Single(n => n.Text.Contains(mac));
        }

        private static int RouteLock(ProgramFixture p, string mac, string upper)
        {
            ReqMultiHopSetLinkUpperHighPriorityEvent ev = new ReqMultiHopSetLinkUpperHighPriorityEvent();
            ev.TargetMacAddr = mac;
            ev.LinkUpperHighPriority = upper;
            // Exactly one answer is expected, and its Result is 0 on success.
            return ((AnsMultiHopSetLinkUpperHighPriorityEvent)p.Request(ev, e => true).Single()).Result;
        }

        private static byte[] Head(string path)
        {
            // The first two bytes of the file, enough to tell a PNG signature from a BMP one.
            return File.ReadAllBytes(path).Take(2).ToArray();
        }

        [Fact]
        public void UpdateDrawsTheNetworkAndItsTreeAndSavesTheImage()
        {
            using (ProgramFixture p = new ProgramFixture(Relay))
            {
                p.Connect();
                EventArgsNotifyBuildStatus st = Update(p);
                // Result 0, with all four adapters found and all four read.
                Assert.Equal(new[] { 0, 4, 4 }, new[] { st.Result, st.FindNum, st.GetNum });
                TreeView tree = new TreeView();
                using (DrawTopology topo = Draw(p, tree))
                {
                    TreeNode root = Assert.Single(tree.Nodes.Cast<TreeNode>());
                    Assert.Contains(M, root.Text);
                    // The master is the only root, and the three terminals sit directly under it,
                    // T4 included.
                    Assert.Equal(3, root.Nodes.Count);
                    Assert.StartsWith("[02]", Node(tree, T4).Text);
                    // The drawn links include the relay hop from T3 to T4.
                    Assert.Contains(topo.GetLinkList(), l => l.FromMac == T3 && l.DstMac == T4);
                    Assert.NotEqual(System.Drawing.PointF.Empty, topo.GetNodePosition(T4));

                    // ズーム, 初期表示
                    float fit = topo.CurrentZoomValue;
                    // Zooming in raises the zoom value above the fitted one, and ResetImage(true)
                    // returns it exactly to the fitted value.
                    topo.UpdateZoom(true);
                    Assert.True(topo.CurrentZoomValue > fit);
                    topo.ResetImage(true);
                    Assert.Equal(fit, topo.CurrentZoomValue);

                    // 画像フォーマット, 画像の保存 (PNG, BMP)
                    string png = Path.Combine(p.SaveFolder, "saved.png"), bmp = Path.Combine(p.SaveFolder, "saved.bmp");
                    topo.Save(png, "png");
                    // After the type is switched to bmp, the redraw writes the file that
                    // GetBmpPath names.
                    topo.SetImageType("bmp");
                    topo.Draw(false, false, false, null, false);
                    Assert.True(File.Exists(topo.GetBmpPath()));
                    topo.Save(bmp, "bmp");
                    // The saved files start with the PNG and BMP signatures.
                    Assert.Equal(new byte[] { 0x89, (byte)'P' }, Head(png));
                    Assert.Equal(new byte[] { (byte)'B', (byte)'M' }, Head(bmp));

                    // 表示名: デバイス名
                    topo.SetLabelType(DrawTopology.LABEL_TYPE.MACHINE_NAME);
                    // The tree is rebuilt after the label type changes, so T4's node shows its
                    // machine name.
                    topo.SetTreeView();
                    Assert.Contains("TERM-4", Node(tree, T4).Text);
                }
            }
        }

        [Fact]
        public void RouteLockSetsAndClearsThePreferredUpstream()
        {
            using (ProgramFixture p = new ProgramFixture(Relay))
            {
                p.Connect();
                Assert.Equal(0, RouteLock(p, T4, T2));
                // The terminal info holds the preferred upstream as soon as the request answers,
                // before any update.
                Assert.Equal(T2, p.Manager.GetTerminalInfo(T4).LinkupperHighPriority);
                Update(p);
                TreeView tree = new TreeView();
                using (DrawTopology topo = Draw(p, tree))
                {
                    // After the update, T4 shows the locked icon and its link comes from T2
                    // instead of T3.
                    Assert.Equal(DrawTopologyMacInfo.IMAGE_INDEX_LOCKED_GREEN, Node(tree, T4).ImageIndex);
                    Assert.Contains(topo.GetLinkList(), l => l.FromMac == T2 && l.DstMac == T4);
                }

                Assert.Equal(0, RouteLock(p, T4, "00:00:00:00:00:00"));
                Update(p);
                // The same TreeView is reused, and SetTreeView rebuilds its nodes.
                using (DrawTopology topo = Draw(p, tree))
                {
                    // After the second lock request and an update, T4 shows the plain icon and its
                    // link comes from T3 again.
                    Assert.Equal(DrawTopologyMacInfo.IMAGE_INDEX_GREEN, Node(tree, T4).ImageIndex);
                    Assert.Contains(topo.GetLinkList(), l => l.FromMac == T3 && l.DstMac == T4);
                }
            }
        }

        /// <summary>FormChEst with PAM checked, its result text and graph open to the test.</summary>
        private class ChEst : FormChEst
        {
            public ChEst() : base(true, STARTUP.NONE) { }
            public string Result(HDPLCMngPLCTerminal term, AnsChEstEvent a)
            {
                // Builds the result text from the From-side success, CINR, phy rate and AGC, and
                // draws into GraphFrom.
                return DrawResult(GraphFrom, term, a.FromSuccess, a.FromCINR, a.FromPhyRate, a.FromAGC);
            }
            /// <summary>
            /// Counts the points across every series of the From graph.
            /// </summary>
            public int Points { get { return GraphFrom.Chart.Series.Sum(s => s.Points.Count); } }
        }

        [Fact]
        public void ChEstMeasuresBothSidesAndRepeatsUntilStopped()
        {
            using (ProgramFixture p = new ProgramFixture(Relay))
            {
                p.Connect();
                ReqChEstEvent req = new ReqChEstEvent { FromMac = T2, DstMac = M, Repeat = false };
                // With Repeat false, exactly one answer comes back, covering both directions.
                AnsChEstEvent once = (AnsChEstEvent)p.Request(req, e => true).Single();
                Assert.True(once.FromSuccess && once.DstSuccess);
                Assert.Equal(new[] { 120, 100 }, new[] { once.FromPhyRate, once.DstPhyRate });
                Assert.True(once.FromCINR[0] > once.FromCINR[431]);
                using (ChEst form = new ChEst())
                {
                    string text = form.Result(p.Manager.GetTerminalInfo(T2), once);
                    Assert.Contains("PHYレート： 120 Mbps", text);
                    Assert.Contains("16PAM:", text);
                    Assert.Contains("FEC：", text);
                    Assert.Contains("ビットレート：", text);
                    // The graph holds one point per CINR value, DrawChEstGraph.CINR_NUM in all.
                    Assert.Equal(DrawChEstGraph.CINR_NUM, form.Points);
                }

                // 繰り返し, 停止
                int rounds = 0;
                ManualResetEvent twice = new ManualResetEvent(false);
                req = new ReqChEstEvent { FromMac = T2, DstMac = M, Repeat = true };
                // The callback may run on another thread, so the count is raised with Interlocked
                // and the event is set on the second round.
                req.CallBack = e => { if (Interlocked.Increment(ref rounds) == 2) twice.Set(); };
                Assert.True(p.Manager.Request(req));
                // Waits at most 30 seconds for two rounds.
                Assert.True(twice.WaitOne(30000));
                // The cancel answers with one last measurement, whose Repeat is false.
                AnsChEstEvent last = (AnsChEstEvent)p.Request(new ReqChEstCanEvent(), e => true).Single();
                Assert.False(last.Repeat);
                Assert.True(last.FromSuccess);
            }
        }

        [Fact]
        public void ChEstResultFollowsEachLinksCinrAndTheReadThresholds()
        {
            using (ProgramFixture p = new ProgramFixture(Relay))
            using (ChEst form = new ChEst())
            {
                p.Connect();
                List<string[]> results = new List<string[]>();
                // Two links: T2 to the master, and the relayed T4 to T3.
                foreach (string[] link in new[] { new[] { T2, M }, new[] { T4, T3 } })
                {
                    AnsChEstEvent ans = (AnsChEstEvent)p.Request(new ReqChEstEvent { FromMac = link[0], DstMac = link[1] }, e => true).Single();
                    HDPLCMngPLCTerminal term = p.Manager.GetTerminalInfo(link[0]);
                    // The thresholds are read from the adapter when the link is measured; entry
                    // [0,0] is 144 for both terminals.
                    Assert.Equal(144, term.Thresh[0, 0]);
                    int[] pams;
                    string fec;
                    float rate;
                    // as FormChEst shows it: up to 16PAM, no LDPC
                    GarviNia.BCPNMLib.CinrToPAM(ans.FromCINR, false, (int)GarviNia.BCPNMLib.PAM_ENABLED_BIT.PAM_16, term.Thresh, out pams, out fec, out rate);
                    string text = form.Result(term, ans);
                    // Compares from "32PAM:" onward, so the PHY-rate text before it does not
                    // affect the match.
                    string shown = text.Substring(text.IndexOf("32PAM:"));
                    Assert.Equal(string.Format("32PAM:{0}  16PAM:{1}  8PAM:{2}  4PAM:{3}  2PAM:{4}  D2PAM:{5}    FEC： {6}    ビットレート： {7:f1} Mbps", pams[0], pams[1], pams[2], pams[3], pams[4], pams[5], fec, rate), shown);
                    results.Add(new[] { string.Join(",", pams), fec, rate.ToString() });
                }
                // PAM counts, FEC and bit rate each differ between the two links
                Assert.All(Enumerable.Range(0, 3), i => Assert.NotEqual(results[0][i], results[1][i]));
            }
        }

        [Fact]
        public void NothingAnswering()
        {
            using (ProgramFixture p = new ProgramFixture(Relay))
            {
                p.Connect();
                // Stopped after connecting, so every request below goes unanswered.
                p.StopAdapters();
                AnsChEstEvent ans = (AnsChEstEvent)p.Request(new ReqChEstEvent { FromMac = T2, DstMac = M }, e => true).Single();
                Assert.False(ans.FromSuccess || ans.DstSuccess);
                // The route lock fails with a nonzero result, and the update ends with a nonzero
                // Result.
                Assert.NotEqual(0, RouteLock(p, T4, T2));
                EventArgsNotifyBuildStatus st = Update(p);
                Assert.NotEqual(0, st.Result);
            }
        }

        [Fact]
        public void TerminalStopsAnsweringMidUpdate()
        {
            using (ProgramFixture p = new ProgramFixture(Relay))
            {
                p.Connect();
                string cfg = Path.Combine(p.SaveFolder, "t4_silent.json");
                // Inserts the unreachable flag before every "upper" key in a copy of the relay
                // configuration; the counts below expect this to silence one terminal.
                File.WriteAllText(cfg, File.ReadAllText(Path.Combine(ProgramFixture.Root, Relay)).Replace("\"upper\"", "\"reachable\": false, \"upper\""));
                bool stopped = false;
                // The first status comes after the adapters are found, before their details are read.
                EventArgsNotifyBuildStatus st = Update(p, e => { if (!stopped) { stopped = true; p.StartAdapters(cfg); } return true; });
                // All four adapters are found, but only three are read once the new configuration
                // is running.
                Assert.Equal(4, st.FindNum);
                Assert.Equal(3, st.GetNum);
                TreeView tree = new TreeView();
                using (Draw(p, tree))
                {
                    // With the silent terminal left out, the master has two children.
                    Assert.Equal(2, Assert.Single(tree.Nodes.Cast<TreeNode>()).Nodes.Count);
                }
            }
        }

        [Fact]
        public void RouteLockNeedsACheckedTerminal()
        {
            using (ProgramFixture p = new ProgramFixture(Relay))
            using (FormTopology form = new FormTopology())
            {
                p.Connect();
                // The form counts terminals through the manager given here; null gives 0, the
                // master alone gives 0, and adding T4 gives 1.
                form.NotifyHDPLCManager(p.Manager);
                Assert.Equal(0, form.GetTerminalCount(null));
                Assert.Equal(0, form.GetTerminalCount(new List<string> { M }));
                Assert.Equal(1, form.GetTerminalCount(new List<string> { M, T4 }));
            }
        }
    }
}
