using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using HDPLC_MANAGER;
using hdplcmnt;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Requests that no dialog sends (LED test, power table, tone map, memory, log and Ethernet
    /// statistics), each through HDPLCManager.Request against the adapter stand-in.
    /// </summary>
    public class DiagnosticRequestTests
    {
        static readonly string Master = ProgramFixture.MasterMac;
        static readonly string[] Terms = ProgramFixture.TerminalMacs;
        /// <summary>
        /// The master followed by every terminal. Tests that send to All either sort both sides or
        /// look results up by MAC, so they check membership rather than order.
        /// </summary>
        static readonly List<string> All = new[] { Master }.Concat(Terms).ToList();
        // What the master holds: flash bytes at the log area and two debug-log records.
        const int MemAddr = 0xE0000;
        /// <summary>
        /// Two hex digits per byte, so these 16 characters give the 8 bytes that MemBytes returns
        /// and that reads and dumps are compared against.
        /// </summary>
        const string MemHex = "48445043c0ffee01";
        /// <summary>
        /// Four 32-bit words per record. Held writes each word as a quoted, 0x-prefixed,
        /// eight-digit hex string, and the log-dump test expects each record back as one
        /// SYSLOG_DATA line.
        /// </summary>
        static readonly uint[][] DebugLog = { new uint[] { 0xDEAD002A, 0x6e69616d, 0x0000632e, 0 }, new uint[] { 0x00011001, 1, 2, 3 } };

        /// <summary>The program joined and connected; edit rewrites the stand-in's network.json first.</summary>
        static ProgramFixture Start(Func<string, string> edit = null)
        {
            ProgramFixture p = new ProgramFixture();
            try
            {
                if (edit != null)
                {
                    Restart(p, edit);
                }
                // The connect must report four adapters, so every test begins with the whole
                // network known to the manager.
                Assert.Equal(4, p.Connect().GetNum);
                return p;
            }
            catch
            {
                p.Dispose();
                throw;
            }
        }

        static void Restart(ProgramFixture p, Func<string, string> edit)
        {
            string config = Path.Combine(p.SaveFolder, "network.json");
            File.WriteAllText(config, edit(File.ReadAllText(Path.Combine(ProgramFixture.Root, "stubs", "plcadapter", "network.json"))));
            p.StartAdapters(config);
        }

        static string Held(string json)
        {
            // Builds the JSON array of records. For example, the second record becomes
            // ["0x00011001", "0x00000001", "0x00000002", "0x00000003"].
            string log = string.Join(", ", DebugLog.Select(r => "[" + string.Join(", ", r.Select(w => "\"0x" + w.ToString("X8") + "\"")) + "]"));
            // The keys go right after the entry marked local, which the read test shows to be the
            // master's. The memory key is the address in decimal, so 0xE0000 appears as "917504".
            return json.Replace("\"local\": true,", "\"local\": true, \"memory\": {\"" + MemAddr + "\": \"" + MemHex + "\"}, \"debuglog\": [" + log + "],");
        }

        static string Term4Silent(string json)
        {
            // TERM-4 is Terms[2], the adapter the silent-adapter test expects to fail.
            return json.Replace("\"name\": \"TERM-4\",", "\"name\": \"TERM-4\", \"reachable\": false,");
        }

        /// <summary>Waits until the memory dump worker has returned from its last dump (a cancel finds it busy until then).</summary>
        static void WaitForDumpWorker(ProgramFixture p)
        {
            // The manager accepts a cancel (returns true) only while the worker is busy, so the
            // loop repeats until a cancel is refused and fails the test after five seconds.
            Stopwatch busy = Stopwatch.StartNew();
            while (p.Manager.Request(new ReqMemDumpCancelEvent()))
            {
                Assert.True(busy.ElapsedMilliseconds < 5000, "the worker stays busy");
            }
        }

        static T Last<T>(List<AbstractEventArgs> answers) where T : AbstractEventArgs
        {
            // The type is checked before the cast so a wrong final answer fails as a type
            // mismatch; an empty list throws at the index instead.
            Assert.IsType<T>(answers[answers.Count - 1]);
            return (T)answers[answers.Count - 1];
        }

        /// <summary>A folder for the log files, inside the save folder on every platform.</summary>
        static string Logs(ProgramFixture p)
        {
            // CreateDirectory returns the existing folder, so calling Logs several times in one
            // test is harmless.
            return Directory.CreateDirectory(Path.Combine(p.SaveFolder, "logs")).FullName;
        }

        /// <summary>A file the program wrote under dir (its paths use backslashes, which Mono keeps in the name).</summary>
        static string Written(string dir, string stem)
        {
            // Single fails if no file, or more than one, contains stem, so every stem a test looks
            // for must be unique under dir. The recursive search finds the file wherever the
            // backslash ended up.
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Single(f => Path.GetFileName(f).Contains(stem));
        }

        static byte[] MemBytes()
        {
            // For example, i = 0 takes characters 0–1 and i = 7 takes characters 14–15, giving
            // eight bytes from the 16-character string.
            return Enumerable.Range(0, MemHex.Length / 2).Select(i => Convert.ToByte(MemHex.Substring(i * 2, 2), 16)).ToArray();
        }

        [Fact]
        public void LedTestStartsOnEveryAdapter()
        {
            using (ProgramFixture p = Start())
            {
                // A predicate that is always true ends the exchange at the first answer, which
                // carries one result per MAC. A result of 0 means success.
                AnsStartLEDTestEvent ans = Last<AnsStartLEDTestEvent>(p.Request(new ReqStartLEDTestEvent { MacList = All, TimingPeriod = 30 }, ev => true));
                Assert.Equal(All.OrderBy(m => m), ans.MacList.OrderBy(m => m));
                Assert.All(ans.RstList, r => Assert.Equal(0, r));
            }
        }

        [Fact]
        public void PowerTableSetIsWhatGetReads()
        {
            using (ProgramFixture p = Start())
            {
                // A 432-byte pattern that wraps (index 37 gives 259, stored as 3), so a shifted or
                // truncated table fails the comparison.
                byte[] table = Enumerable.Range(0, 432).Select(i => (byte)(i * 7)).ToArray();
                AnsSetPowerEvent set = Last<AnsSetPowerEvent>(p.Request(new ReqSetPowerEvent { MacList = All, Index = 3, Level = 9, PowerTable = table, Password = new byte[0] }, ev => true));
                Assert.Equal(4, set.MacList.Count);
                Assert.All(set.RstList, r => Assert.Equal(0, r));

                // Reads the table back from a terminal rather than the master, to show the set
                // reached the other adapters in MacList too.
                AnsGetPowerEvent get = Last<AnsGetPowerEvent>(p.Request(new ReqGetPowerEvent { Mac = Terms[1], Index = 3 }, ev => true));
                Assert.Equal(0, get.Result);
                Assert.Equal(9, get.Level);
                Assert.Equal(table, get.PowerTable);
            }
        }

        [Fact]
        public void PowerControlModeTableIsReadFromTheRegisterUntilStopped()
        {
            using (ProgramFixture p = Start())
            {
                // A descending pattern that also wraps: index 300 gives 255 − 300 = −45, stored as
                // 211.
                byte[] table = Enumerable.Range(0, 432).Select(i => (byte)(255 - i)).ToArray();
                // Index -1: start power-control mode with the table, read the register, stop.
                Assert.All(Last<AnsSetPowerEvent>(p.Request(new ReqSetPowerEvent { MacList = new List<string> { Master }, Index = -1, Level = 4, PowerTable = table, Password = new byte[0] }, ev => true)).RstList, r => Assert.Equal(0, r));
                // Index -1 reads the running power-control register rather than a stored table.
                AnsGetPowerEvent running = Last<AnsGetPowerEvent>(p.Request(new ReqGetPowerEvent { Mac = Master, Index = -1 }, ev => true));
                Assert.Equal(4, running.Level);
                Assert.Equal(table, running.PowerTable);

                // A set with Index -1 and no level or table stops the mode. Afterwards the
                // register reads level 0 and 432 zero bytes.
                Assert.All(Last<AnsSetPowerEvent>(p.Request(new ReqSetPowerEvent { MacList = new List<string> { Master }, Index = -1 }, ev => true)).RstList, r => Assert.Equal(0, r));
                AnsGetPowerEvent stopped = Last<AnsGetPowerEvent>(p.Request(new ReqGetPowerEvent { Mac = Master, Index = -1 }, ev => true));
                Assert.Equal(0, stopped.Level);
                Assert.Equal(new byte[432], stopped.PowerTable);
            }
        }

        [Fact]
        public void ToneMapGenerateReachesEveryAssociatedTerminal()
        {
            using (ProgramFixture p = Start())
            {
                // Answers keep arriving until one is marked Complete. The master's answer comes
                // first and the terminal's Complete answer comes last.
                List<AbstractEventArgs> answers = p.Request(new ReqToneMapGenerateEvent { MacList = new List<string> { Master, Terms[0] } }, ev => ((AnsToneMapGenerateEvent)ev).Complete);
                AnsToneMapGenerateEvent master = answers.Cast<AnsToneMapGenerateEvent>().First();
                Assert.Equal(Master, master.MacAddress);
                // FinNum and TotalNum are both 3 because the master's links are to its three
                // terminals.
                Assert.Equal(3, master.FinNum);
                Assert.Equal(3, master.TotalNum);
                // The terminal's only link is to its master.
                AnsToneMapGenerateEvent done = Last<AnsToneMapGenerateEvent>(answers);
                Assert.Equal(Terms[0], done.MacAddress);
                Assert.Equal(1, done.TotalNum);
                Assert.False(done.Cancel);

                // 300 terminals take three replies of at most 128 each.
                Restart(p, json => json.Replace("\"phyrate\": 60}", "\"phyrate\": 60}" + string.Concat(Enumerable.Range(5, 297).Select(i =>
                    string.Format(", {{\"mac\": \"02:00:5E:10:{0:X2}:{1:X2}\", \"master\": \"{2}\"}}", i >> 8, i & 0xFF, Master)))));
                // Connects again so the manager learns the 297 added terminals, numbered 5 to 301.
                // Their last two MAC bytes are i >> 8 and i & 0xFF (for example, 258 gives 01:02),
                // which puts 300 terminals under the master in all.
                p.Connect();
                answers = p.Request(new ReqToneMapGenerateEvent { MacList = new List<string> { Master } }, ev => ((AnsToneMapGenerateEvent)ev).Complete);
                // Progress arrives in steps of at most 128 (128, then 256, then 300 = 128 + 128 +
                // 44), followed by the Complete answer, which repeats 300.
                Assert.Equal(new[] { 128, 256, 300, 300 }, answers.Cast<AnsToneMapGenerateEvent>().Select(a => a.FinNum));
                Assert.Equal(300, Last<AnsToneMapGenerateEvent>(answers).TotalNum);
            }
        }

        [Fact]
        public void ToneMapGenerateCancelledMidwayStopsAfterTheCurrentAdapter()
        {
            using (ProgramFixture p = Start())
            {
                List<AbstractEventArgs> answers = p.Request(new ReqToneMapGenerateEvent { MacList = All }, ev =>
                {
                    AnsToneMapGenerateEvent ans = (AnsToneMapGenerateEvent)ev;
                    // Cancels at the first incomplete answer. The run still closes with a Complete
                    // answer, flagged Cancel and still naming the master, so exactly two answers
                    // arrive.
                    if (!ans.Complete) p.Manager.Request(new CanToneMapGenerateEvent());
                    return ans.Complete;
                });
                Assert.Equal(2, answers.Count);
                AnsToneMapGenerateEvent done = Last<AnsToneMapGenerateEvent>(answers);
                Assert.True(done.Cancel);
                Assert.Equal(Master, done.MacAddress);
            }
        }

        [Fact]
        public void MemoryReadReturnsTheBytesEachAdapterHolds()
        {
            using (ProgramFixture p = Start(Held))
            {
                // The exchange ends at the first answer whose iscontinue is false.
                List<AbstractEventArgs> answers = p.Request(new ReqReadMemEvent { MacList = new List<string> { Master, Terms[0] }, address = MemAddr, Size = 2048 }, ev => !((AnsReadMemEvent)ev).iscontinue);
                AnsReadMemEvent[] read = answers.Cast<AnsReadMemEvent>().ToArray();
                // One answer per requested MAC plus a closing answer that carries no data, so
                // three in all.
                Assert.Equal(3, read.Length);
                Assert.Equal(Master, read[0].Mac);
                Assert.Equal(2048, read[0].Size);
                // Only the leading MemBytes().Length bytes are compared, since Held sets nothing
                // beyond them.
                Assert.Equal(MemBytes(), read[0].data.Take(MemBytes().Length));
                Assert.Equal(Terms[0], read[1].Mac);
                Assert.Equal(2048, read[1].Size);
                // Held gives the terminal no memory, so all 2048 bytes it returns read as zero.
                Assert.All(read[1].data.Take(2048), b => Assert.Equal(0, b));
                Assert.Null(read[2].data);
            }
        }

        [Fact]
        public void MemoryDumpWritesTheAdaptersLogArea()
        {
            using (ProgramFixture p = Start(Held))
            {
                // The closing answer is the one with an empty mac. Adapter progress answers name
                // their MAC.
                AnsMemDumpEvent done = Last<AnsMemDumpEvent>(p.Request(new ReqMemDumpEvent { MacList = new List<string> { Master }, BaseDirectory = p.SaveFolder, flash_size = 2048, Option = (int)HDPLCTerminalMemGetter.DUMP.LOG }, ev => ((AnsMemDumpEvent)ev).mac == ""));
                Assert.True(done.Result);
                Assert.Empty(done.FailList);
                Assert.Equal(100, done.progress);
                // The dump file is named after the MAC with its colons removed, followed by
                // _log.bin.
                byte[] dump = File.ReadAllBytes(Path.Combine(p.SaveFolder, Master.Replace(":", "") + "_log.bin"));
                // The log-area file is 64 KiB long even though flash_size is 2048.
                Assert.Equal(64 * 1024, dump.Length);
                Assert.Equal(MemBytes(), dump.Take(MemBytes().Length));

                // a folder that is not there: the adapter is named as failed, and the dump still ends
                WaitForDumpWorker(p);
                done = Last<AnsMemDumpEvent>(p.Request(new ReqMemDumpEvent { MacList = new List<string> { Master }, BaseDirectory = Path.Combine(p.SaveFolder, "missing"), flash_size = 2048, Option = (int)HDPLCTerminalMemGetter.DUMP.LOG }, ev => ((AnsMemDumpEvent)ev).mac == "", 10000));
                // The unwritable folder shows up only in FailList. The test reaches this point
                // because the dump still sends its closing answer.
                Assert.Equal(new[] { Master }, done.FailList);
            }
        }

        [Fact]
        public void MainMemoryDumpReadsAtItsOffsetEveryTime()
        {
            // Sent as a decimal string so it matches the key format Held writes, then swapped in
            // for MemAddr below.
            string main = (Define.ADDRESS_UREG_BCP1 + 0x400).ToString();
            using (ProgramFixture p = Start(json => Held(json).Replace("\"" + MemAddr + "\"", "\"" + main + "\"")))
            {
                // Runs twice so a second dump that started anywhere but offset 0x400 would fail
                // the byte check.
                for (int i = 0; i < 2; i++)
                {
                    // a dump of nothing ends at once and leaves the worker free (its answer comes
                    // from the worker, so a cancel finds it busy only until it has returned)
                    Assert.Equal(100, Last<AnsMemDumpEvent>(p.Request(new ReqMemDumpEvent { MacList = new List<string> { Master }, BaseDirectory = p.SaveFolder, flash_size = 2048, Option = 0 }, ev => true, 5000)).progress);
                    WaitForDumpWorker(p);
                    // Offset 0x400 with Length 1 starts the dump exactly where the edited config
                    // put the bytes.
                    ReqMemDumpEvent req = new ReqMemDumpEvent { MacList = new List<string> { Master }, BaseDirectory = p.SaveFolder, flash_size = 2048, Option = (int)HDPLCTerminalMemGetter.DUMP.MAINMEMORY, Offset = 0x400, Length = 1 };
                    Assert.True(Last<AnsMemDumpEvent>(p.Request(req, ev => ((AnsMemDumpEvent)ev).mac == "", 5000)).Result);
                    byte[] dump = File.ReadAllBytes(Path.Combine(p.SaveFolder, Master.Replace(":", "") + "_MAINMEMORYdump.bin"));
                    Assert.Equal(MemBytes(), dump.Take(MemBytes().Length));
                }
            }
        }

        [Fact]
        public void MemoryDumpCancelledMidwayKeepsWhatWasRead()
        {
            using (ProgramFixture p = Start(Held))
            {
                AnsMemDumpEvent done = Last<AnsMemDumpEvent>(p.Request(new ReqMemDumpEvent { MacList = new List<string> { Master, Terms[0] }, BaseDirectory = p.SaveFolder, flash_size = 2048, Option = (int)HDPLCTerminalMemGetter.DUMP.LOG }, ev =>
                {
                    AnsMemDumpEvent ans = (AnsMemDumpEvent)ev;
                    // Cancels at the first adapter answer that shows progress. The master's file
                    // keeps what it had read, and the terminal is never started.
                    if (ans.progress > 0 && ans.mac != "") p.Manager.Request(new ReqMemDumpCancelEvent());
                    return ans.mac == "";
                }));
                Assert.Empty(done.FailList);
                // The master's file is 1024 bytes long, the amount read before the cancel took
                // effect.
                Assert.Equal(1024, new FileInfo(Path.Combine(p.SaveFolder, Master.Replace(":", "") + "_log.bin")).Length);
                Assert.False(File.Exists(Path.Combine(p.SaveFolder, Terms[0].Replace(":", "") + "_log.bin")));
            }
        }

        [Fact]
        public void LogDumpWritesTheAdaptersDebugLogWithItsAnalysis()
        {
            using (ProgramFixture p = Start(Held))
            {
                // Both flags are set, so one request writes an SDRAM log file and a flash log
                // file.
                AnsLogDumpEvent done = Last<AnsLogDumpEvent>(p.Request(new ReqLogDumpEvent { MacList = new List<string> { Master }, BaseDirectory = Logs(p), logsFlg = HDPLCTerminalLogGetter.LOGS.SYSTEM_SDRAM | HDPLCTerminalLogGetter.LOGS.SYSTTEM_FLASH }, ev => ((AnsLogDumpEvent)ev).mac == ""));
                Assert.True(done.Result);
                Assert.Empty(done.FailList);
                // A proc of 1.0 means the log dump ran to completion.
                Assert.Equal(1.0, done.proc);
                foreach (string stem in new[] { "DebuglogSDRAM", "DebuglogFLASH" })
                {
                    string[] lines = File.ReadAllLines(Written(p.SaveFolder, stem));
                    for (int i = 0; i < DebugLog.Length; i++)
                    {
                        uint[] r = DebugLog[i];
                        // Builds each expected line from the record itself. For i = 1 it begins
                        // "SYSLOG_DATA,01,0x00011001,0x00000001,0x00000002,0x00000003," and ends
                        // with the analysis text DbgLogInfo gives for that record.
                        Assert.Contains(string.Format("SYSLOG_DATA,{0:D2},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},{5}", i, r[0], r[1], r[2], r[3], DbgLogAnalysis.DbgLogInfo(r)), lines);
                    }
                }
            }
        }

        [Fact]
        public void LogDumpCancelledMidwaySkipsTheRemainingAdapters()
        {
            using (ProgramFixture p = Start(Held))
            {
                AnsLogDumpEvent done = Last<AnsLogDumpEvent>(p.Request(new ReqLogDumpEvent { MacList = All, BaseDirectory = Logs(p), logsFlg = HDPLCTerminalLogGetter.LOGS.SYSTEM_SDRAM }, ev =>
                {
                    AnsLogDumpEvent ans = (AnsLogDumpEvent)ev;
                    // Cancels once Terms[0]'s answer arrives, after the master's log has already
                    // been written. No terminal file should follow.
                    if (ans.mac == Terms[0]) p.Manager.Request(new ReqLogDumpCancelEvent());
                    return ans.mac == "";
                }));
                Assert.Empty(done.FailList);
                // Written throws unless exactly one matching file exists, so this call serves as
                // the assertion that the master's file was written.
                Written(p.SaveFolder, "DebuglogSDRAM_" + Master.Replace(":", ""));
                Assert.DoesNotContain(Directory.GetFiles(p.SaveFolder, "*", SearchOption.AllDirectories), f => Terms.Any(t => f.Contains(t.Replace(":", ""))));
            }
        }

        [Fact]
        public void EthernetStatisticsClearZeroesTheCounters()
        {
            using (ProgramFixture p = Start())
            {
                // Waits for the clear answer itself rather than whatever reply comes first.
                AnsEthStaticsClrEvent clr = Last<AnsEthStaticsClrEvent>(p.Request(new ReqEthStaticsClrEvent { MacList = new List<string> { Master } }, ev => ev is AnsEthStaticsClrEvent));
                Assert.True(clr.Result);
                Assert.Empty(clr.FailList);

                // The ETHSTATICS log dump writes each adapter's counters to a file, and the test
                // reads those files below.
                p.Request(new ReqLogDumpEvent { MacList = new List<string> { Master, Terms[0] }, BaseDirectory = Logs(p), logsFlg = HDPLCTerminalLogGetter.LOGS.ETHSTATICS }, ev => ((AnsLogDumpEvent)ev).mac == "");
                // Substring(16) skips the 16 characters of "rxframecount_gb," to leave the count.
                Func<string, uint> frames = mac => uint.Parse(File.ReadAllLines(Written(p.SaveFolder, "Ether statistics_" + mac.Replace(":", ""))).Single(l => l.StartsWith("rxframecount_gb,")).Substring(16));
                // The master counts only the frame that read them; the terminal still counts those of the connect.
                Assert.Equal(1u, frames(Master));
                Assert.True(frames(Terms[0]) > 1);
            }
        }

        [Fact]
        public void AnAdapterNotAnsweringIsReportedByEachRequest()
        {
            using (ProgramFixture p = Start())
            {
                // Terms[2] is the TERM-4 adapter that Term4Silent marks unreachable.
                string silent = Terms[2];
                Restart(p, Term4Silent);
                AnsStartLEDTestEvent led = Last<AnsStartLEDTestEvent>(p.Request(new ReqStartLEDTestEvent { MacList = All, TimingPeriod = 30 }, ev => true));
                // Results are looked up by each MAC's position in the answer's own MacList, since
                // RstList follows that list's order.
                Assert.NotEqual(0, led.RstList[led.MacList.IndexOf(silent)]);
                Assert.Equal(0, led.RstList[led.MacList.IndexOf(Master)]);

                Assert.NotEqual(0, Last<AnsGetPowerEvent>(p.Request(new ReqGetPowerEvent { Mac = silent, Index = 3 }, ev => true)).Result);

                List<AbstractEventArgs> read = p.Request(new ReqReadMemEvent { MacList = new List<string> { silent }, address = 0, Size = 1024 }, ev => !((AnsReadMemEvent)ev).iscontinue);
                // A silent adapter answers the read with Size 0.
                Assert.Equal(0, ((AnsReadMemEvent)read[0]).Size);

                Assert.Equal(new[] { silent }, Last<AnsLogDumpEvent>(p.Request(new ReqLogDumpEvent { MacList = new List<string> { Master, silent }, BaseDirectory = Logs(p), logsFlg = HDPLCTerminalLogGetter.LOGS.SYSTEM_SDRAM }, ev => ((AnsLogDumpEvent)ev).mac == "")).FailList);
                Assert.Equal(new[] { silent }, Last<AnsMemDumpEvent>(p.Request(new ReqMemDumpEvent { MacList = new List<string> { silent }, BaseDirectory = p.SaveFolder, flash_size = 2048, Option = (int)HDPLCTerminalMemGetter.DUMP.LOG }, ev => ((AnsMemDumpEvent)ev).mac == "")).FailList);
                WaitForDumpWorker(p);
                // The silent adapter comes first in the list, yet only it appears in FailList, so
                // the master is still dumped after the failure.
                Assert.Equal(new[] { silent }, Last<AnsMemDumpEvent>(p.Request(new ReqMemDumpEvent { MacList = new List<string> { silent, Master }, BaseDirectory = p.SaveFolder, Option = (int)HDPLCTerminalMemGetter.DUMP.DIRECT, Offset = MemAddr, Length = 1 }, ev => ((AnsMemDumpEvent)ev).mac == "")).FailList);
                Assert.Equal(new[] { silent }, Last<AnsEthStaticsClrEvent>(p.Request(new ReqEthStaticsClrEvent { MacList = new List<string> { Master, silent } }, ev => ev is AnsEthStaticsClrEvent)).FailList);
            }
        }
    }
}
