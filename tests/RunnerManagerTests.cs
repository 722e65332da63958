using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using HDPLC_ACCESS;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using HDPLC_MANAGER;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The command runner through the native stand-in to the adapter stand-in, the manager's
    /// routing of a request to its worker, and the runner's failure branches.
    /// </summary>
    public class RunnerManagerTests
    {
        /// <summary>
        /// Here T1 and T2 are TerminalMacs[0] and [1], not GridJobsTests' TERM-n naming.
        /// </summary>
        private static readonly string T1 = ProgramFixture.TerminalMacs[0], T2 = ProgramFixture.TerminalMacs[1];
        /// <summary>
        /// A MAC that nothing answers, which is why a receive timeout is expected for it below.
        /// </summary>
        private const string Unknown = "02:00:5E:10:00:99";

        /// <summary>A runner set up as HDPLCManager and FormMain set up theirs (parallel access, PLC IP 127.0.0.1).</summary>
        private static HDPLCCommandRunner Runner()
        {
            HDPLCCommandRunner r = new HDPLCCommandRunner();
            r.SetEtherRemoteIP("127.0.0.1");
            r.SetOnlyLocalCommand(true);
            return r;
        }

        /// <summary>A firmware image of two chunks whose version field the adapters take over.</summary>
        private static byte[] Image(string version)
        {
            byte[] image = new byte[40000];
            // Only the version string is set, at byte 48. The rest of the 40000 bytes stays zero.
            Encoding.ASCII.GetBytes(version).CopyTo(image, 48);
            return image;
        }

        [Fact]
        public void RunnerSendsFirmwareListAndSingleCommandsAndReadsEachMacsReply()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                HDPLCCommandRunner r = Runner();
                r.SetSendParam(new List<string> { T1, T2 });
                // One call sends the image to both MACs. Each reply is checked separately through
                // its index.
                HDPLCCmdUpdateFirmware fw = r.RunUpdateFirmware(Image("2.000a_D.0000000"), 1);
                for (int i = 0; i < 2; i++)
                {
                    r.UnpackReadData(fw, i);
                    Assert.True(fw.IsValid());
                }

                r.SetSendParam(T1);
                // Read back singly, T1 now reports the version from the image, so the update took
                // effect.
                Assert.Equal("2.000a_D.0000000", r.RunGetImgversionPara().ActiveFirmVersion);

                r.SetSendParam(new List<string> { ProgramFixture.MasterMac, T2 });
                HDPLCCmdGetImgversion ver = r.RunGetImgversionPara();
                List<string> got = new List<string>();
                for (int i = 0; i < 2; i++)
                {
                    r.UnpackReadData(ver, i);
                    got.Add(ver.ActiveFirmVersion);
                }
                // The master was not updated and keeps its version, while T2 reports the new one,
                // in list order.
                Assert.Equal(new[] { "1.046g_D.0000000", "2.000a_D.0000000" }, got);
            }
        }

        [Fact]
        public void ManagerRoutesAnAfcRequestToItsWorkerWhichAnswersFromTheAdapter()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                p.Connect();
                // done accepts the first callback, and Single asserts it is the only one.
                AnsAFCGetEvent ans = (AnsAFCGetEvent)p.Request(new ReqAFCGetEvent { Mac = T1 }, ev => true).Single();
                // -1 and null when the adapter gave no valid reply.
                Assert.Equal(0, ans.MacFiltering);
                // 0 and an empty list show a valid reply that has no filtering and no terminals.
                Assert.Empty(ans.TermMacList);
            }
        }

        [Fact]
        public void ListSendFailsOnlyTheEmptyMacAndTheMacNobodyAnswers()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                HDPLCCommandRunner r = Runner();
                // The empty entry sits between two real ones, to show it fails alone without
                // stopping the list.
                r.SetSendParam(new List<string> { T1, "", Unknown });
                HDPLCCmdGetImgversion ver = r.RunGetImgversionPara();
                List<int> results = new List<int>();
                for (int i = 0; i < 3; i++)
                {
                    r.UnpackReadData(ver, i);
                    results.Add(ver.SendResult);
                }
                // T1 succeeds, the empty MAC fails with 91001, and the unknown MAC times out.
                Assert.Equal(new[] { HDPLCAccess.SUCCESS, 91001, HDPLCAccess.ERR_RECV_TIMEOUT }, results);
            }
        }

        [Fact]
        public void SingleSendFailsWithNoAdapterAnsweringAndWithAReplyOfTheWrongLength()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                HDPLCCommandRunner r = Runner();
                r.SetSendParam(T1);
                p.StopAdapters();
                // With nothing answering, the single send reports ERR_ETH_RECV_LEN, not a timeout.
                Assert.Equal(HDPLCAccess.ERR_ETH_RECV_LEN, r.RunGetImgversionPara().SendResult);

                // An adapter that answers GET_IMGVERSION with 4 bytes (wire format of stubs/hdplclib).
                using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 49152)))
                {
                    // The task answers exactly one request.
                    Task.Run(() =>
                    {
                        IPEndPoint from = null;
                        byte[] req = udp.Receive(ref from);
                        // A 24-byte header plus a 4-byte payload.
                        byte[] rep = new byte[24 + 4];
                        Encoding.ASCII.GetBytes("HDPR").CopyTo(rep, 0);
                        rep[4] = 1;
                        // Sequence and MAC are copied from the request so the reply is taken as
                        // its answer. Only the length then fails.
                        Array.Copy(req, 8, rep, 8, 4);      // seq
                        Array.Copy(req, 12, rep, 12, 6);    // src MAC = dst MAC
                        rep[20] = 4;                        // payload length
                        udp.Send(rep, rep.Length, from);
                    });
                    // The runner rejects the 4-byte payload with ERR_RECEIVE_DATA.
                    Assert.Equal(HDPLCAccess.ERR_RECEIVE_DATA, r.RunGetImgversionPara().SendResult);
                }
            }
        }
    }
}
