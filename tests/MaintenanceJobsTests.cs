using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HDPLC_MANAGER;
using hdplcmnt;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 再起動, 設定保存・復元, 設定初期化, firmware update, secondary master and the Ethernet speed
    /// test, each run through its dialog (or the manager calls it makes) against the adapter stand-in.
    /// </summary>
    public class MaintenanceJobsTests
    {
        private const string Bcp2 = "stubs/plcadapter/bcp2.json";
        private static readonly string[] Bcp2Macs = { "02:00:5E:20:00:01", "02:00:5E:20:00:02", "02:00:5E:20:00:03", "02:00:5E:20:00:04" };
        private static readonly List<string> Macs = new[] { ProgramFixture.MasterMac }.Concat(ProgramFixture.TerminalMacs).ToList();

        /// <summary>
        /// Shows the dialog, runs act once it has settled, and pumps its messages until done,
        /// answering every message box with answer. Returns the captions of the boxes answered.
        /// </summary>
        private static List<string> Drive(Form f, Action act, Func<bool> done, DialogResult answer = DialogResult.Yes)
        {
            List<string> captions = new List<string>();
            // A Windows Forms timer ticks only while messages are pumped, whether by Pump or by a
            // modal box's own loop, so boxes are answered from the UI thread.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // Takes a snapshot with ToList because setting DialogResult closes the box, which
                // changes OpenForms while it would still be enumerated.
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.Modal && m.DialogResult == DialogResult.None).ToList())
                {
                    captions.Add(m.Text);
                    m.DialogResult = answer;
                }
            };
            t.Start();
            f.Show();
            // The condition is never true, so this always pumps the full 500 ms and lets the form
            // finish loading.
            Pump(() => false, 500);
            // Some dialogs start disabled while they query the adapters, so the action waits until
            // the form is enabled or 10 seconds pass.
            Pump(() => f.Enabled, 10000);
            act();
            Pump(done, 60000);
            // Boxes shown after this point are no longer answered.
            t.Dispose();
            Assert.True(done(), f.Text + " did not finish");
            return captions;
        }

        private static void Pump(Func<bool> done, int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Stops on done or on timeout without failing, so callers check done themselves.
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested controls too. An unknown name throws at the index.
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>The MACs the stand-in restarted, in order (it must be stopped first).</summary>
        private static List<string> Restarts(ProgramFixture p)
        {
            p.StopAdapters();
            return p.AdapterOutput.Result.Split('\n').Where(l => l.StartsWith("restart ")).Select(l => l.Split(' ')[1]).ToList();
        }

        /// <summary>Restarts the stand-in with the terminal named name no longer answering.</summary>
        private static void Unreachable(ProgramFixture p, string name)
        {
            // Always starts from the original network.json, so a config started earlier, such as
            // signed.json, is replaced rather than combined.
            string cfg = File.ReadAllText(Path.Combine(ProgramFixture.Root, "stubs", "plcadapter", "network.json"));
            string path = Path.Combine(p.SaveFolder, "unreachable.json");
            File.WriteAllText(path, cfg.Replace("\"name\": \"" + name + "\"", "\"name\": \"" + name + "\", \"reachable\": false"));
            p.StartAdapters(path);
        }

        /// <summary>A firmware image as the dialogs check it: version at 48, length at 32, CRC after.</summary>
        private static string Image(string dir, string version)
        {
            // len = 69996, so the CRC over bytes 0 to 69995 fills the last four bytes, from 69996
            // to 69999.
            byte[] img = new byte[70000];
            uint len = (uint)img.Length - 4;
            img[0] = 1;
            BitConverter.GetBytes(len).CopyTo(img, 32);
            Encoding.ASCII.GetBytes(version).CopyTo(img, 48);
            Encoding.ASCII.GetBytes("2026/12/13").CopyTo(img, 80);
            Encoding.ASCII.GetBytes("12:00:00").CopyTo(img, 92);
            BitConverter.GetBytes(Utility.calc_crc(img, 0, len)).CopyTo(img, (int)len);
            // The file is named after the version so each call in a test writes a separate file.
            string path = Path.Combine(dir, version + ".rom");
            File.WriteAllBytes(path, img);
            return path;
        }

        [Theory]
        [InlineData(null)]
        [InlineData("stubs/plcadapter/relay.json")]
        public void RebootRestartsTheCheckedAdaptersMasterLast(string config)
        {
            // A null config means the default network. The relay config runs the same reboot over
            // a different topology.
            using (ProgramFixture p = new ProgramFixture(config))
            {
                p.Connect();
                // Hop 0 confirms the MAC is the master the program connected through.
                Assert.Equal(0, p.Manager.GetTerminalInfo(ProgramFixture.MasterMac).Hop);
                FormReboot f = new FormReboot();
                f.Notify(p.Manager, null, Macs);
                // The test ends when the dialog disposes itself after the reboot.
                Drive(f, () => Find<Button>(f, "button1").PerformClick(), () => f.IsDisposed);

                List<string> restarted = Restarts(p);
                Assert.Equal(Macs.OrderBy(m => m).ToList(), restarted.OrderBy(m => m).ToList());
                Assert.Equal(ProgramFixture.MasterMac, restarted.Last());
            }
        }

        [Fact]
        public void RebootListsTheAdapterThatDoesNotAnswer()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                Unreachable(p, "TERM-4");
                FormReboot f = new FormReboot();
                f.Notify(p.Manager, null, Macs);
                // Done when the dialog is enabled again and its failure list holds exactly one
                // adapter.
                List<string> captions = Drive(f, () => Find<Button>(f, "button1").PerformClick(), () => f.Enabled && Find<MacList>(f, "macListX").GetMaclist().Count == 1);

                Assert.Equal(new[] { "エラー" }, captions);
                Assert.Equal(new[] { ProgramFixture.TerminalMacs[2] }, Find<MacList>(f, "macListX").GetMaclist());
                f.Close();
                // Only the three answering adapters were restarted.
                Assert.Equal(3, Restarts(p).Count);
            }
        }

        private class ImportExportDialog : FormImportExport
        {
            public void Save(string dir) { ShowMacList(); ExportFile(dir); }
            /// <summary>
            /// Returns the parsed file contents only when sending the name succeeds, otherwise
            /// null.
            /// </summary>
            public string[] Restore(string file) { ImportFile(file); return RequestSetDeviceName() ? FileData : null; }
        }

        [Fact]
        public void SettingsAreSavedPerAdapterAndRestoredOntoThem()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                string dir = Path.Combine(p.SaveFolder, "ini");
                Directory.CreateDirectory(dir);
                ImportExportDialog f = new ImportExportDialog();
                f.NotifyHDPLCManager(p.Manager);
                f.NotifyMacList(Macs);
                // Message boxes are answered OK here instead of the default Yes.
                Drive(f, () => f.Save(dir), () => f.IsDisposed, DialogResult.OK);

                Assert.Equal(4, Directory.GetFiles(dir, "PLINE_SUPPORT_TOOL_CONFIG_*.ini").Length);
                // One file per adapter, named after its MAC without colons; this one belongs to
                // TERM-2.
                string file = Path.Combine(dir, "PLINE_SUPPORT_TOOL_CONFIG_02005E100002.ini");
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { "TERM-2", "192.168.0.250", "255.255.255.0" }, lines.Take(3));
                // Entry 17 holds the group ID, which the restore below parses.
                Assert.Equal("1", lines[17]);
                lines[0] = "RESTORED";
                lines[17] = "5";
                File.WriteAllLines(file, lines);

                // 復元: the name, then the group ID as the dialog sends them
                ImportExportDialog g = new ImportExportDialog();
                g.NotifyHDPLCManager(p.Manager);
                g.NotifyMacList(Macs);
                // Restores one adapter's file onto all four MACs. Restore sends the name, and the
                // group ID goes next through UpdatePersonalInfo with the group flag.
                string[] data = g.Restore(file);
                SQLITE_ACCESS.SQLiteDataItemPLCTerminal item = new SQLITE_ACCESS.SQLiteDataItemPLCTerminal();
                item.GroupID = int.Parse(data[17]);
                Assert.True(p.Manager.UpdatePersonalInfo(item, Macs, HDPLCTerminalInfoUpdater.UPDATE_FLG_PERSONAL_GROUP_ID, null));

                // A fresh connect re-reads every adapter, so the checks see what the adapters now
                // hold rather than cached values.
                Assert.Equal(0, p.Connect().Result);
                foreach (string mac in Macs)
                {
                    Assert.Equal("RESTORED", p.Manager.GetTerminalInfo(mac).MachineName);
                    Assert.Equal(5, p.Manager.GetTerminalInfo(mac).GroupID);
                }
            }
        }

        [Fact]
        public void FactoryResetRunsThePreStepsOnAcAdaptersThenResetsAll()
        {
            using (ProgramFixture p = new ProgramFixture(Bcp2))
            {
                Assert.Equal(4, p.Connect().GetNum);
                FormInitial f = new FormInitial();
                f.Notify(p.Manager, null, Bcp2Macs.ToList());
                Drive(f, () => Find<Button>(f, "button1").PerformClick(), () => f.IsDisposed);

                List<string> restarted = Restarts(p);
                string[] log = p.AdapterOutput.Result.Split('\n');
                // the two AC adapters get the unlock, table and lock commands; the DC ones none
                Assert.Equal(new[] { true, true, false, false }, Bcp2Macs.Select(m => log.Any(l => l.StartsWith("DFF1") && l.Contains("dst " + m))));
                // All four adapters restart, AC and DC alike.
                Assert.Equal(Bcp2Macs.OrderBy(m => m), restarted.OrderBy(m => m));
            }
        }

        [Fact]
        public void FirmwareIsSentAndTheAdaptersReportItsVersionThenRestart()
        {
            using (ProgramFixture p = new ProgramFixture(Bcp2))
            {
                p.Connect();
                // TH-PLC2 variant, then the DC-RW dialog
                FormFirmwareUpdate f = new FormFirmwareUpdate();
                f.Notify(null, p.Manager, null, Bcp2Macs.ToList(), true);
                // The first image's version ends up as PrimaryFirmVer on every adapter.
                Drive(f, () => { Find<TextBox>(f, "fileName").Text = Image(p.SaveFolder, "1.047a_A.0000000"); Find<Button>(f, "versionUp").PerformClick(); }, () => f.IsDisposed);
                Assert.All(Bcp2Macs, m => Assert.Equal("1.047a_A.0000000", p.Manager.GetTerminalInfo(m).PrimaryFirmVer));

                FormFirmwareUpdateDCRW d = new FormFirmwareUpdateDCRW();
                d.NotifyHDPLCManager(p.Manager);
                d.NotifyMacList(Bcp2Macs.ToList());
                Drive(d, () =>
                {
                    // an image whose length field names the end of the file is refused
                    string bad = Image(p.SaveFolder, "1.047x_DC.000000");
                    byte[] img = File.ReadAllBytes(bad);
                    BitConverter.GetBytes((uint)img.Length).CopyTo(img, 32);
                    File.WriteAllBytes(bad, img);
                    Find<TextBox>(d, "fileName").Text = bad;
                    Assert.False(Find<Button>(d, "versionUp").Enabled);
                    Find<TextBox>(d, "fileName").Text = Image(p.SaveFolder, "1.047b_DC.000000");
                    Find<Button>(d, "versionUp").PerformClick();
                }, () => d.IsDisposed);

                // A fresh connect re-reads each adapter's ActiveFirmVer after the second update.
                Assert.Equal(0, p.Connect().Result);
                Assert.All(Bcp2Macs, m => Assert.Equal("1.047b_DC.000000", p.Manager.GetTerminalInfo(m).ActiveFirmVer));
                // Each of the two updates restarts all four adapters, giving 8 restarts.
                Assert.Equal(8, Restarts(p).Count);
            }
        }

        [Fact]
        public void FirmwareUpdateCountsTheAdapterThatFailsAndRefusesWrongFiles()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                Unreachable(p, "TERM-4");
                FormFirmwareUpdate f = new FormFirmwareUpdate();
                f.Notify(null, p.Manager, null, Macs, false);
                Button versionUp = Find<Button>(f, "versionUp");
                TextBox fileName = Find<TextBox>(f, "fileName");
                List<string> captions = Drive(f, () =>
                {
                    // a bootloader-sized file, then a damaged image: both leave the update button off
                    string boot = Path.Combine(p.SaveFolder, "boot.rom");
                    // A file exactly Define.BOOTLOADER_SIZE bytes long should leave the update
                    // button disabled.
                    File.WriteAllBytes(boot, new byte[Define.BOOTLOADER_SIZE]);
                    fileName.Text = boot;
                    Assert.False(versionUp.Enabled);
                    string bad = Image(p.SaveFolder, "1.047a_D.0000000");
                    byte[] img = File.ReadAllBytes(bad);
                    // Flips one byte inside the CRC-covered range so the stored CRC no longer
                    // matches.
                    img[200] ^= 0xFF;
                    File.WriteAllBytes(bad, img);
                    fileName.Text = "";
                    fileName.Text = bad;
                    Assert.False(versionUp.Enabled);
                    fileName.Text = Image(p.SaveFolder, "1.047c_D.0000000");
                    versionUp.PerformClick();
                }, () => Find<TextBox>(f, "textBoxFailed").Text == "1" && fileName.Enabled);

                Assert.Equal(new[] { "", "エラー" }, captions);     // the CRC message, then the failure
                // Three adapters succeeded, with the silenced TERM-4 the only failure.
                Assert.Equal("3", Find<TextBox>(f, "textBoxSucceeded").Text);
                Assert.Equal(new[] { ProgramFixture.TerminalMacs[2] }, Find<MacList>(f, "macListX").GetMaclist());
                Assert.Equal("1.047c_D.0000000", p.Manager.GetTerminalInfo(ProgramFixture.MasterMac).PrimaryFirmVer);
                f.Close();

                // ADMIN: a bootloader under 6128 bytes is refused with its warning
                AdminFirmwareUpdate admin = new AdminFirmwareUpdate();
                admin.Notify(null, p.Manager, null, Macs, false);
                string small = Path.Combine(p.SaveFolder, "small.rom");
                File.WriteAllBytes(small, new byte[4096]);
                // The warning box appears while the action sets the text. Its modal loop still
                // runs the timer, which answers it, so done can be true at once.
                Assert.Equal(new[] { "WARNING" }, Drive(admin, () => Find<TextBox>(admin, "fileName").Text = small, () => true));
                Assert.False(Find<Button>(admin, "versionUp").Enabled);
                admin.Close();

                // the TH-PLC2 variant with no adapter of its model: a file can still be chosen
                FormFirmwareUpdate plc2 = new FormFirmwareUpdate();
                plc2.Notify(null, p.Manager, null, Macs, true);
                // No adapter in this default network is of the variant's model, yet choosing a
                // file still fills in its version.
                Drive(plc2, () => Find<TextBox>(plc2, "fileName").Text = Image(p.SaveFolder, "1.047d_A.0000000"), () => true);
                Assert.Equal("1.047d_A.0000000", Find<TextBox>(plc2, "textBoxNewVersion").Text);
                plc2.Close();
            }
        }

        private class AdminFirmwareUpdate : FormFirmwareUpdate
        {
            /// <summary>
            /// Sets the dialog's admin flag, which the test expects to bring the admin-only
            /// bootloader size check into play.
            /// </summary>
            public AdminFirmwareUpdate() { admin = true; }
        }

        [Fact]
        public void FirmwareRetriedAfterTheSignedPhaseFailedSendsEachAdapterItsOwnKind()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                string signed = Path.Combine(p.SaveFolder, "signed.json");
                // Marks TERM-4 as signed in the config the program connects to, before Unreachable
                // swaps in an unsigned config with TERM-4 silent.
                File.WriteAllText(signed, File.ReadAllText(Path.Combine(ProgramFixture.Root, "stubs", "plcadapter", "network.json"))
                    .Replace("\"name\": \"TERM-4\"", "\"name\": \"TERM-4\", \"build\": {\"Signature\": 1}"));
                p.StartAdapters(signed);
                p.Connect();
                Unreachable(p, "TERM-4");
                FormFirmwareUpdate f = new FormFirmwareUpdate();
                f.Notify(null, p.Manager, null, Macs, false);
                // the unsigned phase passes, the signed one fails on TERM-4; then it answers again
                Drive(f, () => { Find<TextBox>(f, "fileName").Text = Image(p.SaveFolder, "1.047c_D.0000000"); Find<Button>(f, "versionUp").PerformClick(); },
                    () => Find<TextBox>(f, "textBoxFailed").Text == "1" && Find<TextBox>(f, "fileName").Enabled);
                p.StartAdapters(null);
                Drive(f, () => Find<Button>(f, "versionUp").PerformClick(), () => f.IsDisposed);

                List<string> restarted = Restarts(p);
                string[] log = p.AdapterOutput.Result.Split('\n');
                string term4 = ProgramFixture.TerminalMacs[2];
                Assert.DoesNotContain(log, l => l.StartsWith("6011") && l.Contains("dst " + term4));
                // On the retry, TERM-4 got only commands beginning 6031 and none beginning 6011,
                // the kind the test expects a signed adapter to need.
                Assert.Contains(log, l => l.StartsWith("6031") && l.Contains("dst " + term4));
                Assert.Equal(Macs.OrderBy(m => m), restarted.OrderBy(m => m));
            }
        }

        [Theory]
        [InlineData(new[] { 0, 1, 2, 3 })]
        // Only adapters on the default password, so no dedicated-password group goes first.
        [InlineData(new[] { 1, 3 })]
        public void SecondaryMasterIsWrittenToEveryAdapterThenRestarted(int[] adapters)
        {
            using (ProgramFixture p = new ProgramFixture(Bcp2))
            {
                p.Connect();
                // Picks the adapters under test by index into Bcp2Macs.
                List<string> macs = adapters.Select(i => Bcp2Macs[i]).ToList();
                FormSecondaryMaster f = new FormSecondaryMaster();
                f.Notify(p.Manager, null, macs.ToList());
                Drive(f, () => { Find<RadioButton>(f, "rBtnEnable").Checked = true; Find<Button>(f, "btnSet").PerformClick(); }, () => f.IsDisposed);

                // Reads the value back from each adapter through a system command. ExtendTimeout
                // gives each adapter longer to reply.
                ReqSysCmdEvent get = new ReqSysCmdEvent { MacList = macs, Text = "ud_sparam get b 01a2", ExtendTimeout = 1 };
                AnsSysCmdEvent ans = (AnsSysCmdEvent)p.Request(get, ev => true)[0];
                Assert.Equal(macs.Count, Restarts(p).Count);
                // Field 2 of each adapter's reply, split on ':', must be 0 for every selected
                // adapter.
                Assert.Equal(new int[macs.Count], SetSysCmdlist.AnsSysCmdValue(ans, 2, ':'));
            }
        }

        [Fact]
        public void EtherSpeedTestMeasuresAgainstAReceiverHereAndRefusesABadAddress()
        {
            // Both dialogs run in this process, so the sender measures against a receiver on
            // 127.0.0.1.
            FormEtherSpeedTest receiver = new FormEtherSpeedTest();
            FormEtherSpeedTest sender = new FormEtherSpeedTest();
            TextBox received = Find<TextBox>(receiver, "textBoxResult");
            TextBox sent = Find<TextBox>(sender, "textBoxResult");
            // Done once the receiver's result text shows its listening marker.
            Drive(receiver, () => { Find<RadioButton>(receiver, "radioButtonReceive").Checked = true; Find<Button>(receiver, "buttonStart").PerformClick(); }, () => received.Text.Contains("待ち受け中"));

            // An address that does not parse brings up one error box and leaves the result empty.
            List<string> captions = Drive(sender, () => { Find<TextBox>(sender, "textBoxIP").Text = "127.0.0.x"; Find<Button>(sender, "buttonStart").PerformClick(); }, () => true);
            Assert.Equal(new[] { "エラー" }, captions);
            Assert.Equal("", sent.Text);

            // A one-second test keeps the run well inside the 10-second pump below.
            Find<NumericUpDown>(sender, "numericUpDownTime").Value = 1;
            Find<TextBox>(sender, "textBoxIP").Text = "127.0.0.1";
            Find<Button>(sender, "buttonStart").PerformClick();
            // Waits until both sides print their average marker, or 10 seconds pass.
            Pump(() => sent.Text.Contains("平均") && received.Text.Contains("平均"), 10000);
            Assert.Contains("Mbps", sent.Text);
            // Checks only the text from the receive-start marker onward, so the Mbps figure must
            // come from this run and not from earlier text.
            Assert.Contains("Mbps", received.Text.Substring(received.Text.IndexOf("受信開始")));
            sender.Close();
            receiver.Close();
        }
    }
}
