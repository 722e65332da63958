/*
 * Drives the manager calls behind each settings dialog against adapters started by ProgramFixture,
 * then checks the result three ways: the manager's failed-MAC list, the row re-read from the
 * database file, and values read back from the adapters after a second Connect. Every test owns
 * its fixture in a using block and follows the same order: connect, write with an update-flag mask
 * or a raw multihop request, check the stored row, reconnect, compare. The dialog-level tests
 * reach private handlers and fields by reflection, so renaming those members breaks them. The
 * failure test edits a copy of the adapter configuration and restarts the adapters from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HDPLC_MANAGER;
using hdplcmnt;
using SQLITE_ACCESS;
using SQLITE_MANAGER;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings dialogs' jobs (RS485 basic setting, group ID, mode, connection control, IP
    /// address) as each dialog runs them: the manager calls it makes on the checked adapters of the
    /// stand-in, then the adapters read back by 接続確認 and the database row.
    /// </summary>
    public class SettingsJobsTests
    {
        /// <summary>
        /// Relative to ProgramFixture.Root, as the path join in the failure test shows; tests that
        /// pass it run on multihop adapters, the others on the fixture's default set.
        /// </summary>
        private const string Quatro = "stubs/plcadapter/quatro.json";   // BCP2 multihop adapters
        private static readonly string[] DcMacs = { ProgramFixture.MasterMac, ProgramFixture.TerminalMacs[0] };
        /// <summary>
        /// The two terminals treated as AC adapters in the mode test; only they get the W-OFDM
        /// write there.
        /// </summary>
        private static readonly string[] AcMacs = { ProgramFixture.TerminalMacs[1], ProgramFixture.TerminalMacs[2] };

        private static List<string> All()
        {
            // A new list on each call, holding the terminals in fixture order with the master
            // last, so one test's use of it cannot change another's.
            return new List<string>(ProgramFixture.TerminalMacs) { ProgramFixture.MasterMac };
        }

        /// <summary>The row of hdplcmnt.db, read again from the file.</summary>
        private static SQLiteDataItemPLCTerminal Stored(ProgramFixture p, string mac)
        {
            const SQLiteManager.TABLE_TYPE PLC = SQLiteManager.TABLE_TYPE.PLC_TERMINAL;
            // Reloads the PLC table before the search, so the lookup sees what the manager wrote
            // to the file and not an earlier load; SearchItem then matches on Mac alone.
            p.Db.ReadData(PLC, new int[0], new string[0], new[] { 0 }, new[] { true });
            return (SQLiteDataItemPLCTerminal)p.Db.SearchItem(PLC, new SQLiteDataItemPLCTerminal { Mac = mac });
        }

        private static void Click(object form, string handler)
        {
            // Calls a private instance handler with a null sender; if the name no longer exists
            // GetMethod returns null and Invoke throws, and exceptions inside the handler arrive
            // wrapped in TargetInvocationException.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static T Field<T>(object form, string name)
        {
            // GetField with these flags finds private fields declared on the runtime type itself,
            // not private fields of a base class.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void Rs485BasicSettingIsWrittenToTheAdaptersAndStored()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // The first Connect gives the manager its adapters; the update calls below act on
                // those.
                p.Connect();
                // What FormRS485BasicSetting.btnSet_Click sends for 9600 8E2, user-defined
                // protocol with delimiters, Ethernet server and address analysis.
                SQLiteDataItemPLCTerminal set = new SQLiteDataItemPLCTerminal
                {
                    Baud = 5, BitLength = 2, Parity = 2, StopBit = 2, ProtocolType = 2, SilentTimeout = 0,
                    StartChar = "3A", StopChar = "0D0A", Offset = 1, IsMaster = 3, RS485Priority = 255,
                    PostMacAddr = "02:00:5E:10:00:03", EthMacAddr = "02:00:5E:10:00:04",
                    EnableAnalysis = 1, SrcAddrOfst = 2, SrcAddrLen = 3, DstAddrOfst = 4,
                };
                // The three flags pick the serial interface, serial protocol and address-analysis
                // groups of the update.
                uint flags = HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_SERIALIF | HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL
                             | HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_ANALYSIS;
                p.Manager.UpdatePersonalInfo(set, All(), flags, null);
                // Zero means no adapter in All() was recorded as failed by the update.
                Assert.Equal(0, p.Manager.GetFaildMacListCount());
                SQLiteDataItemPLCTerminal row = Stored(p, ProgramFixture.TerminalMacs[2]);
                // StopCharLen is derived from the hex text: "0D0A" is four hex digits, so two
                // bytes, so 2.
                Assert.Equal(new object[] { "0D0A", 2 }, new object[] { row.StopChar, row.StopCharLen });

                // Reconnecting reloads terminal info from the adapters, so GetTerminalInfo below
                // shows what they hold and not what was sent.
                p.Connect();   // read back from the adapters
                foreach (string mac in All())
                {
                    SQLiteDataItemPLCTerminal t = p.Manager.GetTerminalInfo(mac);
                    // Fifteen values in the same order on both sides; SilentTimeout and
                    // RS485Priority are sent but not compared.
                    Assert.Equal(new object[] { 5, 2, 2, 2, 2, "3A", "0D0A", 1, 3, "02:00:5E:10:00:03", "02:00:5E:10:00:04", 1, 2, 3, 4 },
                                 new object[] { t.Baud, t.BitLength, t.Parity, t.StopBit, t.ProtocolType, t.StartChar, t.StopChar, t.Offset,
                                                t.IsMaster, t.PostMacAddr, t.EthMacAddr, t.EnableAnalysis, t.SrcAddrOfst, t.SrcAddrLen, t.DstAddrOfst });
                }
            }
        }

        [Fact]
        public void DeviceConnectionHelpWritesItsAnswerIntoTheBasicSetting()
        {
            using (FormRS485BasicSetting basic = new FormRS485BasicSetting())
            using (FormRS485DeviceHelp help = new FormRS485DeviceHelp(false))
            {
                // The basic dialog is never notified here, so its private CurrentTerm is filled
                // directly with an empty terminal before the help dialog applies its answer.
                basic.GetType().GetField("CurrentTerm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(basic, new HDPLCMngPLCTerminal());
                // Links the help dialog to the basic dialog so that Apply writes into it.
                help.NotifyFormPersonalSet(basic);
                // "Is the RS485 master on the Ethernet side?" yes, its MAC, the forwarding MAC, apply.
                Click(help, "buttonYes_Click");
                // The first MAC entered is the Ethernet-side master address and the second the
                // forwarding destination, as the Eth and PostDst assertions below confirm.
                Field<MacAddressInput>(help, "macAddressInput").Text = "02:00:5E:10:00:04";
                Click(help, "buttonNext_Click");
                Field<MacAddressInput>(help, "macAddressInput").Text = "02:00:5E:10:00:03";
                Click(help, "buttonNext_Click");
                Click(help, "buttonApply_Click");

                Assert.True(basic.GetCheckRS485InEthMACAddr());
                Assert.Equal("02:00:5E:10:00:04", basic.GetTextRS485InEthMACAddr());
                Assert.Equal("02:00:5E:10:00:03", basic.GetTextPostDstMACAddr());
            }
        }

        [Fact]
        public void GroupIdIsWrittenToTheAdaptersAndStored()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                // FormRS485GroupIDSetting: only the group ID, 255 when broadcast is checked.
                p.Manager.UpdatePersonalInfo(new SQLiteDataItemPLCTerminal { GroupID = 7 }, All(), HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_GROUP_ID, null);
                Assert.Equal(0, p.Manager.GetFaildMacListCount());
                // Checked on the master's row; the read-back after reconnecting covers all four
                // adapters.
                Assert.Equal(7, Stored(p, ProgramFixture.MasterMac).GroupID);

                p.Connect();
                Assert.All(All(), mac => Assert.Equal(7, p.Manager.GetTerminalInfo(mac).GroupID));
            }
        }

        [Fact]
        public void AcModeSettingUnlocksThePowerTableThenWritesTheMode()
        {
            using (ProgramFixture p = new ProgramFixture(Quatro))
            {
                p.Connect();
                // FormModeSetting (AC): the power-table commands to each AC adapter in turn, then
                // the W-OFDM mode (1/2 band, channel 1) as the DC dialog writes it.
                List<string> errors = null;
                // For a non-empty adapter list the callback arrives later, so the test blocks on
                // this event for at most 30 seconds.
                System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
                List<string> cmds = new List<string> {
                    "uf_powerctrl unlock <alt-unlock-password>", "uf_powerctrlindex set 1", "uf_not2to28 set 00 0", "uf_not2to28 set 00", "uf_powerctrl lock" };
                // The constructor starts the command run; its callback receives the list of
                // errors, empty when every adapter accepted every command.
                new SetSysCmdlist(p.Manager, AcMacs.ToList(), cmds, list => { errors = list; done.Set(); });
                Assert.True(done.WaitOne(30000));
                Assert.Empty(errors);
                // an empty list reports at once
                errors = null;
                // No wait here: with no adapters the callback has already run when the constructor
                // returns, so errors is set before the assertion.
                new SetSysCmdlist(p.Manager, new List<string>(), cmds, list => errors = list);
                Assert.Empty(errors);

                // The first AC adapter's info is the template; only the three W-OFDM fields are
                // changed before the common update.
                HDPLCMngPLCTerminal mode = p.Manager.GetTerminalInfo(AcMacs[0]).Clone();
                mode.QuatroAfeClk = 0;
                mode.QuatroDivNum = 2;
                mode.QuatroChNum = 1;
                p.Manager.UpdateCommonInfo(mode, AcMacs.ToList(), HDPLCTerminalInfoUpdater.UPDATE_FLG_COMMON_WOFDM, null);
                Assert.Equal(0, p.Manager.GetFaildMacListCount());
                Assert.Equal(2, Stored(p, AcMacs[1]).QuatroDivNum);

                p.Connect();
                // Sorting by -n orders descending: the two AC adapters report 2 and the other two
                // keep 1.
                Assert.Equal(new[] { 2, 2, 1, 1 }, All().Select(mac => p.Manager.GetTerminalInfo(mac).QuatroDivNum).OrderBy(n => -n));
            }
        }

        [Fact]
        public void ConnectionControlListsAreWrittenToMasterAndTerminalAndReadBack()
        {
            using (ProgramFixture p = new ProgramFixture(Quatro))
            {
                p.Connect();
                string master = ProgramFixture.MasterMac, term = ProgramFixture.TerminalMacs[0];
                // Each helper sends one request, accepts any answer (ev => true) and takes the
                // first; limit casts the numeric LimitFunc to the pass/block list's enum.
                Func<string, PassBlocklist.LIMITFUNC> limit = mac => (PassBlocklist.LIMITFUNC)((AnsMultiHopGetCONAPPParamEvent)p.Request(
                    new ReqMultiHopGetCONAPPParamEvent { MacAddr = mac }, ev => true)[0]).LimitFunc;
                Func<string, List<string>> list = mac => ((AnsMultiHopGetTermMACListEvent)p.Request(
                    new ReqMultiHopGetTermMACListEvent { IsBCP2 = true, MasterMacAddr = mac }, ev => true)[0]).TermMacList;
                // Both forms cast the limit they read to the pass/block list's radio buttons.
                Assert.Equal(PassBlocklist.LIMITFUNC.DISABLE, limit(master));
                Assert.Equal(PassBlocklist.LIMITFUNC.DISABLE, limit(term));

                // FormConnectControlMaster: the terminals the master lets in.
                AnsMultiHopSetTermMACListEvent m = (AnsMultiHopSetTermMACListEvent)p.Request(new ReqMultiHopSetTermMACListEvent {
                    MasterMacAddr = master, TermLimitFunc = (int)PassBlocklist.LIMITFUNC.PASSLIST,
                    TermMacList = ProgramFixture.TerminalMacs.Take(2).ToList() }, ev => true)[0];
                // Result 0 is the success answer for the master's list write.
                Assert.Equal(0, m.Result);
                // FormConnectControlTerminal: the masters the terminal must not join.
                AnsMultiHopSetMasterMACEvent t = (AnsMultiHopSetMasterMACEvent)p.Request(new ReqMultiHopSetMasterMACExEvent {
                    IsBCP2 = true, MasterLimitFunc = (int)PassBlocklist.LIMITFUNC.BLOCKLIST,
                    MasterMacList = new List<string> { master }, TermMacList = new List<string> { term } }, ev => true)[0];
                // One result per entry of TermMacList, here a single terminal, in list order.
                Assert.Equal(new[] { 0 }, t.RsltList);

                Assert.Equal(PassBlocklist.LIMITFUNC.PASSLIST, limit(master));
                Assert.Equal(ProgramFixture.TerminalMacs.Take(2), list(master));
                Assert.Equal(PassBlocklist.LIMITFUNC.BLOCKLIST, limit(term));
                Assert.Equal(new[] { master }, list(term));
                // The database keeps the enum's numeric values: PASSLIST is stored as 2 and
                // BLOCKLIST as 3.
                Assert.Equal(2, Stored(p, master).TermLimitFunc);
                Assert.Equal(3, Stored(p, term).MstLimitFunc);
            }
        }

        [Fact]
        public void ConnectionControlDialogsShowTheWholePassBlockList()
        {
            using (ProgramFixture p = new ProgramFixture(Quatro))
            using (FormConnectControlMaster master = new FormConnectControlMaster())
            using (FormConnectControlTerminal terminal = new FormConnectControlTerminal())
            {
                p.Connect();
                // Both dialogs share one grid built over the fixture's database.
                DrawGridView grid = ProgramFixture.Grid(p.Db, new DataGridView());
                master.Notify(p.Manager, grid);
                terminal.Notify(p.Manager, grid, All());
                foreach (Form f in new Form[] { master, terminal })
                {
                    f.Show();
                    // Lets the shown form process its pending layout messages before bounds are
                    // read.
                    Application.DoEvents();
                    // the lists, the 新規追加 row and the CSV import/export buttons lie inside the
                    // control (Mono lays them out larger than designed), and the control in the dialog
                    PassBlocklist list = Field<PassBlocklist>(f, "PassBlocklistX");
                    Control csv = Field<Control>(list, "importExportX");
                    foreach (Control c in list.Controls.Cast<Control>().Concat(csv.Controls.Cast<Control>()))
                    {
                        // Bounds are in the parent's client coordinates, so containment means the
                        // control is not clipped; the message names the form and control.
                        Assert.True(c.Parent.ClientRectangle.Contains(c.Bounds), f.Name + ": " + c.Name);
                    }
                    Assert.True(f.ClientRectangle.Contains(list.Bounds), f.Name);
                }
            }
        }

        [Fact]
        public void IpAddressIsWrittenToTheAdaptersAndStored()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                // FormIPAddressSetting: one address and mask for every listed adapter.
                HDPLCMngPLCTerminal ip = new HDPLCMngPLCTerminal { IP = "192.168.1.20", Mask = "255.255.0.0" };
                p.Manager.UpdateCommonInfo(ip, All(), HDPLCTerminalInfoUpdater.UPDATE_FLG_COMMON_IP_MASK, null);
                Assert.Equal(0, p.Manager.GetFaildMacListCount());
                Assert.Equal("255.255.0.0", Stored(p, ProgramFixture.TerminalMacs[1]).Mask);

                p.Connect();
                Assert.All(All(), mac => Assert.Equal("192.168.1.20", p.Manager.GetTerminalInfo(mac).IP));
            }
        }

        [Fact]
        public void AnAdapterThatDoesNotAnswerIsListedAsFailedAndTheOthersAreWritten()
        {
            using (ProgramFixture p = new ProgramFixture(Quatro))
            {
                p.Connect();
                string silent = ProgramFixture.TerminalMacs[2];
                // The edited copy goes to the fixture's save folder, leaving the shared
                // configuration untouched.
                string config = Path.Combine(p.SaveFolder, "silent.json");
                // Inserts "reachable": false right after the silent adapter's mac key; the match
                // depends on the exact spacing in the file, and if it misses, the text is
                // unchanged and the failed-list assertion fails.
                File.WriteAllText(config, File.ReadAllText(Path.Combine(ProgramFixture.Root, Quatro))
                    .Replace("{\"mac\": \"" + silent + "\",", "{\"mac\": \"" + silent + "\", \"reachable\": false,"));
                p.StartAdapters(config);

                p.Manager.UpdatePersonalInfo(new SQLiteDataItemPLCTerminal { GroupID = 9 }, All(), HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_GROUP_ID, null);
                // Only the unreachable adapter is listed; the update still reaches the others.
                Assert.Equal(new[] { silent }, p.Manager.GetFaildMacList());
                Assert.Equal(9, Stored(p, ProgramFixture.TerminalMacs[1]).GroupID);
                // The silent adapter's row keeps its earlier group ID.
                Assert.NotEqual(9, Stored(p, silent).GroupID);

                p.Manager.UpdateCommonInfo(new HDPLCMngPLCTerminal { IP = "10.0.0.5", Mask = "255.0.0.0" }, All(), HDPLCTerminalInfoUpdater.UPDATE_FLG_COMMON_IP_MASK, null);
                Assert.Equal(new[] { silent }, p.Manager.GetFaildMacList());

                AnsMultiHopSetMasterMACEvent t = (AnsMultiHopSetMasterMACEvent)p.Request(new ReqMultiHopSetMasterMACExEvent {
                    IsBCP2 = true, MasterLimitFunc = 2, MasterMacList = new List<string> { ProgramFixture.MasterMac },
                    TermMacList = ProgramFixture.TerminalMacs.Skip(1).ToList() }, ev => true)[0];
                // TermMacList is TerminalMacs[1] and [2], and results follow its order, so index 0
                // is the answering terminal and index 1 the silent one.
                Assert.Equal(0, t.RsltList[0]);
                Assert.NotEqual(0, t.RsltList[1]);
            }
        }

        [Fact]
        public void ADelimiterThatIsNotHexIsRefusedWithItsMessage()
        {
            using (ProgramFixture p = new ProgramFixture())
            using (FormRS485BasicSetting form = new FormRS485BasicSetting())
            {
                p.Connect();
                form.Notify(p.Manager, null, All(), Define.MIXED_BCP.BCP1_ONLY, Define.MIXED_BCP.BCP1_ONLY);
                // G is not a hex digit, so this start delimiter must be refused.
                Field<TextBox>(form, "textStartDelimiter").Text = "3G";
                // The message box is read and closed from a timer of its own modal loop.
                List<string> shown = new List<string>();
                // A Windows Forms timer ticks on the UI thread, and the modal message box runs its
                // own message loop, so the tick fires while btnSet_Click is still blocked inside
                // the box.
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        // Reads the private msgbox_text field when the box type has one, otherwise
                        // falls back to the window text.
                        FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(text != null ? (string)text.GetValue(box) : box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                Click(form, "btnSet_Click");
                // Disposed only after the handler returns, once the box has been closed.
                timer.Dispose();

                Assert.Equal(new[] { "スタートデリミターが16進数になっていません。" }, shown);
                // The refusal happens before any write, so the master's stored StartChar stays as
                // it was before the click.
                Assert.Equal("", Stored(p, ProgramFixture.MasterMac).StartChar);
            }
        }
    }
}
