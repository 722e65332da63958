/*
 * Runs manager requests against adapters started by ProgramFixture from a JSON configuration,
 * connecting first in every test. Requests that answer with a bool go straight to
 * HDPLCManager.Request. The others go through p.Request with a predicate over each answer, and
 * Last takes the final answer from the returned list; multi-terminal requests end on the answer
 * whose Fin is set. Setting tests write values and then read them back, either with a get request
 * or with the terminal-setting rebuild. Before a rebuild the test spoils the matching fields of
 * the HDPLCMngPLCTerminal, so only the rebuild can restore them. The last two tests stop the
 * adapters, or cancel midway, and check the failure codes and null results that follow.
 */
using System.Collections.Generic;
using System.Linq;
using hdplcmnt;
using HDPLC_MANAGER;
using SQLITE_ACCESS;
using SQLITE_MANAGER;
using Xunit;
using HDPLC_ACCESS;

namespace Tests
{
    /// <summary>
    /// Manager requests that no dialog sends, each through HDPLCManager.Request against the adapter
    /// stand-in: stack information, QoS, MAC filter, AFC, extended tuning, multi-hop parameters,
    /// build/resolution refresh and the terminal-setting and neighbour-link rebuilds.
    /// </summary>
    public class SettingRequestTests
    {
        /// <summary>
        /// Adapter configuration with a multi-hop network, used by the MAC filter and multi-hop
        /// tests; the other tests pass no configuration to the fixture.
        /// </summary>
        private const string MultiHopNetwork = "stubs/plcadapter/multihop.json";
        /// <summary>
        /// The terminal that most requests target; the master is addressed through
        /// ProgramFixture.MasterMac.
        /// </summary>
        private static readonly string T2 = ProgramFixture.TerminalMacs[0];

        /// <summary>
        /// An empty list throws ArgumentOutOfRangeException here, and a final answer of another
        /// type throws InvalidCastException, so either case fails the test.
        /// </summary>
        private static T Last<T>(List<AbstractEventArgs> answers) where T : AbstractEventArgs
        {
            return (T)answers[answers.Count - 1];
        }

        /// <summary>
        /// A connection result other than 0 fails the test before any request is sent; the caller
        /// owns the fixture and disposes it.
        /// </summary>
        private static ProgramFixture Connected(string config = null)
        {
            ProgramFixture p = new ProgramFixture(config);
            Assert.Equal(0, p.Connect().Result);
            return p;
        }

        /// <summary>端末動作設定情報更新: reads the flagged items of the terminal from its adapter</summary>
        private static bool Rebuild(ProgramFixture p, HDPLCMngPLCTerminal term, HDPLCMngPLCTerminal.UpdateGet flags)
        {
            // Returns the bool from Request; ExtendedTuningIsReadBackByTheSettingRebuild shows it
            // is false when the flags ask for nothing.
            return p.Manager.Request(new EventArgsRequestTerminalSettingInfoUpdate { TermList = new List<HDPLCMngPLCTerminal> { term }, Updateflags = flags });
        }

        private static List<QosRule> QosRules(int n)
        {
            // Rule i (from 1) gets Priority i, LifeTime 1000*i, vlanID 100+i and DesinationPort
            // 8000+i, with the other fields fixed, so rule 3 reads back as 3, 3000, 103 and 8003.
            return Enumerable.Range(1, n).Select(i => new QosRule { Priority = i, LifeTime = 1000u * (uint)i, KeepTime = 200, Packetsize = 1500, Protocol = 6, EtherType = 0x800, vlanID = 100 + i, Cos = 5, DesinationPort = 8000 + i, MacAddrDst = "", MacAddrSrc = "" }).ToList();
        }

        private static List<int> SetQos(ProgramFixture p, List<string> macs, List<QosRule> rules, System.Action<AbstractEventArgs> progress = null)
        {
            // Every answer goes to progress before Fin is checked, which lets a caller act midway,
            // as the cancel test does; the result has one entry per MAC in the order they were
            // given.
            return Last<AnsSetQosPramEvent>(p.Request(new ReqSetQosPramEvent { MacList = macs, Setting = rules }, ev =>
            {
                progress?.Invoke(ev);
                return ((AnsSetQosPramEvent)ev).Fin;
            })).RstList;
        }

        private static List<QosRule> GetQos(ProgramFixture p, string mac)
        {
            // The first answer ends the wait; RstList is null when the adapter does not answer,
            // and an empty list when it holds no rules.
            return Last<AnsGetQosPramEvent>(p.Request(new ReqGetQosPramEvent { Mac = mac }, ev => true)).RstList;
        }

        [Fact]
        public void IPv4StackInfoIsReadIntoTheTerminals()
        {
            using (ProgramFixture p = Connected())
            {
                // Request fills this same object in place, so the assertions read the change
                // through this reference.
                HDPLCMngPLCTerminal term = p.Manager.GetTerminalInfo(T2);
                // Cleared so that the expected address can only come from the request.
                term.IPv4_IPAddress = "";
                Assert.True(p.Manager.Request(new ReqIPstackGetEvent { TermList = new List<HDPLCMngPLCTerminal> { term } }));
                Assert.Equal("192.168.0.250", term.IPv4_IPAddress);
                Assert.Equal("255.255.255.0", term.IPv4_SubNetMask);
            }
        }

        [Fact]
        public void IPv6StackInfoAnswersTheAdaptersAddresses()
        {
            using (ProgramFixture p = Connected())
            {
                AnsIPstackIPv6GetEvent ans = Last<AnsIPstackIPv6GetEvent>(p.Request(new ReqIPstackIPv6GetEvent { Mac = T2 }, ev => true));
                // link-local address of 02:00:5E:10:00:02: fe80::0000:5eff:fe10:0002
                Assert.Equal(new byte[] { 0xfe, 0x80, 0, 0, 0, 0, 0, 0, 0, 0, 0x5e, 0xff, 0xfe, 0x10, 0, 2 }, ans.RstList[0].ip6Addr);
                // The prefix length is read from the same first entry as the address.
                Assert.Equal(64, ans.RstList[0].addrPrefixLen);
            }
        }

        [Fact]
        public void QosSetIsReadBackAndDeleted()
        {
            using (ProgramFixture p = Connected())
            {
                // BCP 1 adapters keep their first two entries: only the third rule is written
                Assert.Equal(new List<int> { 0 }, SetQos(p, new List<string> { T2 }, QosRules(3)));
                // Assert.Single also fails if the adapter returned the first two rules as well.
                QosRule rule = Assert.Single(GetQos(p, T2));
                Assert.Equal(3, rule.Priority);
                Assert.Equal(3000u, rule.LifeTime);
                Assert.Equal(new[] { 6, 0x800, 103, 5, 8003 }, new[] { rule.Protocol, rule.EtherType, rule.vlanID, rule.Cos, rule.DesinationPort });
                // The delete answers with one result per MAC; afterwards GetQos gives an empty
                // list rather than null, which tells an emptied adapter apart from a silent one.
                AnsDelQosPramEvent del = Last<AnsDelQosPramEvent>(p.Request(new ReqDelQosPramEvent { MacList = new List<string> { T2 } }, ev => true));
                Assert.Equal(new List<int> { 0 }, del.RstList);
                Assert.Empty(GetQos(p, T2));
            }
        }

        [Fact]
        public void MacFilterSetIsReadBack()
        {
            using (ProgramFixture p = Connected(MultiHopNetwork))
            {
                List<string> filter = new List<string> { "02:00:5E:20:00:01", "02:00:5E:20:00:02" };
                // Filter mode 6 and two addresses go to one terminal; the wait ends on the Fin
                // answer.
                AnsMacFilterSetPramEvent set = Last<AnsMacFilterSetPramEvent>(p.Request(new ReqMacFilterSetPramEvent { MacList = new List<string> { T2 }, MacFilterMode = 6, MacFilterAddr = filter }, ev => ((AnsMacFilterSetPramEvent)ev).Fin));
                Assert.Equal(new List<int> { 0 }, set.RstList);
                AnsMacFilterGetPramEvent get = Last<AnsMacFilterGetPramEvent>(p.Request(new ReqMacFilterGetPramEvent { Mac = T2 }, ev => true));
                Assert.Equal(6, get.MacFilterMode);
                // The read-back list must hold the same addresses in the same order.
                Assert.Equal(filter, get.MacFilterAddr);
            }
        }

        [Fact]
        public void AfcSetIsReadBack()
        {
            using (ProgramFixture p = Connected())
            {
                List<string> macs = new List<string> { "02:00:5E:20:00:01", "02:00:5E:20:00:02" };
                // AFC is set on the master, not a terminal, and answers with one Result instead of
                // a list.
                AnsAFCSetEvent set = Last<AnsAFCSetEvent>(p.Request(new ReqAFCSetEvent { Mac = ProgramFixture.MasterMac, MacFiltering = 2, TermMacList = macs }, ev => true));
                Assert.Equal(0, set.Result);
                AnsAFCGetEvent get = Last<AnsAFCGetEvent>(p.Request(new ReqAFCGetEvent { Mac = ProgramFixture.MasterMac }, ev => true));
                Assert.Equal(2, get.MacFiltering);
                Assert.Equal(macs, get.TermMacList);
            }
        }

        [Fact]
        public void ExtendedTuningIsReadBackByTheSettingRebuild()
        {
            using (ProgramFixture p = Connected())
            {
                ExtendedTuningSetting s = new ExtendedTuningSetting { CtrlRetry = 3, DataRetry = 4, DofRetry = 5, CtrlLifeTime = 1000, DataLifeTime = 2000, DataKeepTime = 300, DepEnabled = true,
                    CepEnabled = true, AdjustThresh = -1.5m, CEFlgWerr = 1, CEInterval = 300, TmAgingTime = 60, CERetryTrigger = 3, FCINRRetryTrigger = 4 };
                AnsExtendedTuningParamEvent ans = Last<AnsExtendedTuningParamEvent>(p.Request(new ReqExtendedTuningParamEvent { MacList = new List<string> { T2 }, Setting = s }, ev => ((AnsExtendedTuningParamEvent)ev).Fin));
                Assert.Equal(new List<int> { 0 }, ans.RstList);

                HDPLCMngPLCTerminal term = p.Manager.GetTerminalInfo(T2);
                // Both fields are spoiled so the assertions after the rebuild prove they were read
                // from the adapter.
                term.CtrlRetry = -1;
                term.DataKeepTime = 0;
                // The two flags are combined, so the one rebuild reads the DEP and CEP items
                // together.
                Assert.True(Rebuild(p, term, HDPLCMngPLCTerminal.UpdateGet.GET_DEP_INFO | HDPLCMngPLCTerminal.UpdateGet.GET_CEP_INFO));
                Assert.Equal(3, term.CtrlRetry);
                Assert.Equal(2000UL, term.DataLifeTime);
                Assert.Equal(300UL, term.DataKeepTime);
                // AdjustThresh is checked by copying the terminal back into a setting object
                // rather than read from a field of the terminal.
                ExtendedTuningSetting read = new ExtendedTuningSetting();
                read.SetSettingsFromPLCTerminalInfo(term);
                Assert.Equal(-1.5m, read.AdjustThresh);
                // nothing asked, nothing rebuilt
                Assert.False(Rebuild(p, term, HDPLCMngPLCTerminal.UpdateGet.GET_NONE));
            }
        }

        [Fact]
        public void MultiHopParamsFromSettingAndCsvAreReadBack()
        {
            using (ProgramFixture p = Connected(MultiHopNetwork))
            {
                HDPLCMngPLCTerminal term = p.Manager.GetTerminalInfo(T2);
                MultiHopSetting s = new MultiHopSetting { HelloInterval = 20, HelloIntervalEnabled = true, CMSREnabled = true };
                AnsMultiHopParamEvent ans = Last<AnsMultiHopParamEvent>(p.Request(new ReqMultiHopParamEvent { MacList = new List<string> { T2 }, Setting = s }, ev => ((AnsMultiHopParamEvent)ev).Fin));
                Assert.Equal(new List<int> { 0 }, ans.RstList);
                // Spoiled so that the rebuild must read HelloInterval back from the adapter.
                term.HelloInterval = -1;
                Assert.True(Rebuild(p, term, HDPLCMngPLCTerminal.UpdateGet.GET_MHP_PARAM));
                Assert.Equal(20, term.HelloInterval);
                // The first setting does not carry TopologyReportInterval, so 30 is the value the
                // adapter already held.
                Assert.Equal(30, term.TopologyReportInterval);

                MultiHopSetting csv = new MultiHopSetting();
                // The CSV string has one bracketed key and one value per line; the second argument
                // is passed as true.
                csv.ImportSettingsFromCsvString("[TopologyReportInterval],90\r\n[RouteValidCount],7\r\n", true);
                // Set after the import, so the CSV text does not have to carry it.
                csv.CMSREnabled = true;
                ans = Last<AnsMultiHopParamEvent>(p.Request(new ReqMultiHopParamEvent { MacList = new List<string> { T2 }, Setting = csv }, ev => ((AnsMultiHopParamEvent)ev).Fin));
                Assert.Equal(new List<int> { 0 }, ans.RstList);
                term.TopologyReportInterval = -1;
                Assert.True(Rebuild(p, term, HDPLCMngPLCTerminal.UpdateGet.GET_MHP_PARAM));
                // HelloInterval keeps 20 from the first write, while the two values from the CSV
                // replace the ones held before.
                Assert.Equal(new[] { 20, 90, 7 }, new[] { term.HelloInterval, term.TopologyReportInterval, term.RouteValidCount });
            }
        }

        [Fact]
        public void BuildAndResolutionInfoAreRefreshed()
        {
            using (ProgramFixture p = Connected())
            {
                HDPLCMngPLCTerminal term = p.Manager.GetTerminalInfo(T2);
                // Spoiled before each refresh so that the value 1 can only come from the request.
                term.E4Function = -1;
                Assert.True(p.Manager.Request(new ReqUpdateBuildInfoPramEvent { Mac = T2 }));
                Assert.Equal(1, term.E4Function);
                term.E4Function = -1;
                HDPLCMngPLCTerminal master = p.Manager.GetTerminalInfo(ProgramFixture.MasterMac);
                // The list form of the build-info refresh takes the terminal objects themselves,
                // here the terminal together with the master.
                Assert.True(p.Manager.Request(new ReqUpdateBuildInfoPramParaEvent { Termlist = new List<HDPLCMngPLCTerminal> { term, master } }));
                Assert.Equal(1, term.E4Function);
                // Cleared so the resolution refresh must fill it back in with the master's MAC.
                term.MasterMac = "";
                Assert.True(p.Manager.Request(new ReqUpdateResolutionInfoPramEvent { Mac = T2 }));
                Assert.Equal(ProgramFixture.MasterMac, term.MasterMac);
            }
        }

        [Fact]
        public void NeighbourLinksAreWrittenToTheDatabase()
        {
            using (ProgramFixture p = Connected())
            {
                string t3 = ProgramFixture.TerminalMacs[1];
                HDPLCMngPLCTerminal term = p.Manager.GetTerminalInfo(T2);
                // entry 0 is the terminal itself, the others its neighbours
                term.LinkedInfo.RouteInfoLinked = new List<RouteInfoLinked>
                {
                    new RouteInfoLinked { from_mac = T2, dst_mac = T2 },
                    new RouteInfoLinked { from_mac = T2, dst_mac = t3, connect_type = 1, from_dst_phy_rate = 80, dst_from_phy_rate = 70 },
                };
                // The neighbour-link update takes an HDPLCMngPLCTerminalList and reuses the
                // terminal-info update arguments, with its EventID switched after construction.
                HDPLCMngPLCTerminalList list = new HDPLCMngPLCTerminalList();
                list.Add(term);
                EventArgsRequestTerminalInfoUpdate ev = new EventArgsRequestTerminalInfoUpdate { TermList = list };
                ev.EventID = EVENT_ID.REQUEST_TERMINAL_NEIGHBORLINK_UPDATE;
                Assert.True(p.Manager.Request(ev));
                // Scans every REF_LINK row and requires exactly one with NEIGHBOR detail, so the
                // self entry must not add a second one.
                SQLiteDataItemLink link = Enumerable.Range(0, p.Db.GetItemCount(SQLiteManager.TABLE_TYPE.REF_LINK))
                    .Select(i => (SQLiteDataItemLink)p.Db.GetItem(SQLiteManager.TABLE_TYPE.REF_LINK, i))
                    .Single(l => l.Detail == (int)SQLiteDataItemLink.ConnectDetail.NEIGHBOR);
                // The rates are compared as boxed floats, so the stored values must be float 80
                // and 70 and not another numeric type.
                Assert.Equal(new object[] { T2, t3, 80f, 70f }, new object[] { link.FromMac, link.DstMac, link.FromDstPhyRate, link.DstFromPhyRate });
            }
        }

        [Fact]
        public void AnAdapterNotAnsweringFailsTheRequests()
        {
            using (ProgramFixture p = Connected())
            {
                // Stopped after a successful connect, so the terminals are still known to the
                // manager but no adapter answers.
                p.StopAdapters();
                HDPLCMngPLCTerminal term = p.Manager.GetTerminalInfo(T2);
                Assert.False(p.Manager.Request(new ReqIPstackGetEvent { TermList = new List<HDPLCMngPLCTerminal> { term } }));
                Assert.Null(GetQos(p, T2));
                ExtendedTuningSetting s = new ExtendedTuningSetting { CtrlRetry = 3, DataRetry = 4, DofRetry = 5, CtrlLifeTime = 1000, DataLifeTime = 2000, DataKeepTime = 300, DepEnabled = true };
                AnsExtendedTuningParamEvent ext = Last<AnsExtendedTuningParamEvent>(p.Request(new ReqExtendedTuningParamEvent { MacList = new List<string> { T2 }, Setting = s }, ev => ((AnsExtendedTuningParamEvent)ev).Fin));
                // Each MAC gets HDPLCAccess.FAILED, while the failed QoS read above gives null.
                Assert.Equal(new List<int> { HDPLCAccess.FAILED }, ext.RstList);
            }
        }

        [Fact]
        public void ACancelMidwayStopsTheRestAndTheNextRequestRunsAgain()
        {
            using (ProgramFixture p = Connected())
            {
                // All terminal MACs are used, and the three expected results show there are three
                // of them.
                List<string> macs = ProgramFixture.TerminalMacs.ToList();
                bool cancelled = false;
                List<int> rst = SetQos(p, macs, QosRules(3), ev =>
                {
                    // The flag makes the cancel go out only once, on the first progress answer; it
                    // becomes true only if the cancel request returns true.
                    if (!cancelled)
                    {
                        cancelled = p.Manager.Request(new EventArgsRequestTerminalAccessCancel());
                    }
                });
                // The first MAC finishes before the cancel takes effect, and the remaining two
                // report -1.
                Assert.Equal(new List<int> { 0, -1, -1 }, rst);
                // The first terminal keeps only the one rule it accepted, and the second got none;
                // these reads still answer after the cancel.
                Assert.Single(GetQos(p, macs[0]));
                Assert.Empty(GetQos(p, macs[1]));
            }
        }
    }
}
