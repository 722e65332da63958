/*
 * Replaces one PLC terminal, or a master, with another by copying the old device's settings and
 * rewriting the registration tables stored in flash. For a terminal swap, ReadNewTermInfo records
 * the new device's MAC and ReadOldTermInfo snapshots the old one. UpdateOldTermInfo then swaps the
 * entries on the master, and UpdateNewTermInfo writes the cloned settings to the new device. For a
 * master swap, ReadOldMasterInfo collects the registered terminal MACs, and UpdateOldMasterKey,
 * UpdateOldMasterInfo and UpdateNewMasterInfo push the key and master ID to them. All methods
 * share ObjOldPLCTerminal, NewTermMac, OldHash and NewTermMacList, so the read methods must run
 * before the update methods. The Notify methods must also have been called first.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Security.Cryptography;
using HDPLC_ACCESS;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;

namespace HDPLC_MANAGER
{
    public class HDPLCTerminalInfoExchanger : hdplcmnt.AbstractThread
    {
        /// <summary>
        /// Sends every device command. SetSendParam and SetBuildInfo set the target and build info
        /// for the Run calls that follow, which is why each command block sets them again.
        /// </summary>
        protected HDPLC_CMD_RUNNER.HDPLCCommandRunner ObjRunner = null;
        protected HDPLCTerminalInfoUpdater ObjUpdater = null;
        protected HDPLCMngBuilder ObjBuilder = null;
        /// <summary>
        /// Snapshot of the device being replaced, created by ReadOldTermInfo, ReadOldMasterInfo,
        /// ResetSysMaster or UpdateNewMasterInfo; the update methods and getOldMac read its Mac,
        /// MasterMac and build info from it.
        /// </summary>
        protected HDPLCMngPLCTerminal ObjOldPLCTerminal = null;
        /// <summary>
        /// Hash of the old terminal's individual key, read by ReadOldTermInfo and passed to
        /// RunDelFlashTermInfo so the master can delete that entry.
        /// </summary>
        protected uint OldHash = 0;
        protected byte[] NewKey = null;

        /// <summary>
        /// Terminal MACs read from the old master by ReadOldMasterInfo; UpdateOldMasterKey
        /// registers them by index.
        /// </summary>
        public List<string> NewTermMacList;
        protected List<byte[]> NewKeyList;

        protected HDPLCAccess.SendMode SendMode = HDPLCAccess.SendMode.SendMode_Ether;
        protected HDPLCAccess.SendType SendType = HDPLCAccess.SendType.SendType_Local;

        /// <summary>
        /// Empty until ReadNewTermInfo succeeds.
        /// </summary>
        protected string NewTermMac = "";
        protected string OldTermMac = "";

        public HDPLCTerminalInfoExchanger()
        {
            NewTermMacList = new List<string>();
            NewKeyList = new List<byte[]>();
        }

        public void NotifyBuilder(HDPLCMngBuilder obj)
        {
            ObjBuilder = obj;
        }

        public void NotifyUpdater(HDPLCTerminalInfoUpdater obj)
        {
            ObjUpdater = obj;
        }

        public void NotifyHDPLCCommandRunner(HDPLC_CMD_RUNNER.HDPLCCommandRunner obj)
        {
            ObjRunner = obj;
        }

        /// <summary>
        /// Queries the connected device's status. If the reply is invalid it returns that reply's
        /// SendResult and leaves NewTermMac unchanged; otherwise it stores the device's own MAC and
        /// returns 0.
        /// </summary>
        public int ReadNewTermInfo()
        {
            HDPLC_CMD.HDPLCCmdGetStatus macinfo = ObjRunner.RequestGetConnectedMac();

            if (macinfo.IsValid() == false)
            {
                return macinfo.SendResult;
            }
            NewTermMac = macinfo.SelfMacAddr;

            return 0;
        }

        /// <summary>
        /// Builds a fresh snapshot in this order: status, image version, builder common info,
        /// builder personal info, flash master ID, then individual key hash. The first failure
        /// returns its code, and a non-zero builder result is returned as is.
        /// </summary>
        public int ReadOldTermInfo()
        {
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            int ret = 0;

            ObjOldPLCTerminal = new HDPLCMngPLCTerminal();
            ReadObj = ObjRunner.RequestGetConnectedMac();
            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }
            ObjOldPLCTerminal.SetObj((HDPLCCmdGetStatus)ReadObj);
            // Later commands go to the terminal's own MAC.
            ObjRunner.SetSendParam(ObjOldPLCTerminal.Mac);
            ReadObj = ObjRunner.RunGetImgversionPara();
            ObjRunner.UnpackReadData(ReadObj, 0);
            if (ObjOldPLCTerminal.SetObj((HDPLCCmdGetImgversion)ReadObj) == false)
            {
                return ReadObj.SendResult;
            }
            // Commands after this one run with the build info read from the image version.
            ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());

            ret = ObjBuilder.GetCommonInfo(ObjOldPLCTerminal);
            if (ret != 0)
            {
                return ret;
            }
            ret = ObjBuilder.GetPersonalInfo(ObjOldPLCTerminal);
            if (ret != 0)
            {
                return ret;
            }
            ReadObj = ObjRunner.RunGetFlashMasterID();
            ObjRunner.UnpackReadData(ReadObj, 0);
            if (ObjOldPLCTerminal.SetObj((HDPLCCmdGetFlashMasterID)ReadObj) == false)
            {
                return ReadObj.SendResult;
            }
            HDPLC_CMD.HDPLCCmdGetFlashIndividualKey indv_key = ObjRunner.RunGetFlashIndividualKey();
            if(!indv_key.IsValid())
        	{
            	return indv_key.SendResult;
        	}
        	ObjRunner.UnpackReadData(ReadObj, 0);
			OldHash = indv_key.Hash;
			return ret;
        }

        /// <summary>
        /// Runs against the master recorded in the snapshot: deletes the old entry by MAC and
        /// OldHash, registers NewTermMac with NewKey, sends initial-default with an empty target,
        /// waits 2 seconds, then resets. Only the connected-MAC check can make it return non-zero;
        /// later command results are not inspected.
        /// </summary>
        public int UpdateOldTermInfo()
        {
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            int ret = 0;
            string master_mac = ObjOldPLCTerminal.MasterMac;
            ReadObj = ObjRunner.RequestGetConnectedMac();
            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }
            ObjRunner.SetSendParam(master_mac);
            ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());

            // del Info
            ReadObj = ObjRunner.RunDelFlashTermInfo(ObjOldPLCTerminal.Mac, OldHash);
            // Target and build info are set again before each command.
            ObjRunner.SetSendParam(master_mac);
            ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());
            // set TermMAC
            ReadObj = ObjRunner.RunSetFlashTermInfo(NewTermMac, NewKey);
            // reset initialdefault
            ObjRunner.SetSendParam("");
            ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());
            ReadObj = ObjRunner.RunInitialDefault();

            Thread.Sleep(2000);

            // reset self reset
            ObjRunner.SetSendParam(master_mac);
            ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());

            ReadObj = ObjRunner.RunResetSys();
            return ret;
        }

        /// <summary>
        /// Clones the old snapshot with the MAC replaced by NewTermMac. It writes common and
        /// personal info through the updater with mask 0xFFFFFFFF, then the master ID and NewKey,
        /// then resets. An updater failure returns its code before any flash write.
        /// </summary>
        public int UpdateNewTermInfo()
        {
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            HDPLCMngPLCTerminal PLCTerminal;
            int ret = 0;
            // Cloning keeps the old snapshot's MAC intact for getOldMac and later calls.
            PLCTerminal = ObjOldPLCTerminal.Clone();
            PLCTerminal.Mac = NewTermMac;
            ReadObj = ObjRunner.RequestGetConnectedMac();
            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }
            ret = ObjUpdater.SetCommonInfo(PLCTerminal.Mac, PLCTerminal, 0xFFFFFFFF);
            if (ret != 0)
            {
                return ret;
            }
            ret = ObjUpdater.SetPersonalInfo(PLCTerminal, 0xFFFFFFFF);
            if (ret != 0)
            {
                return ret;
            }
            ReadObj = ObjRunner.RunSetFlashMasterID(PLCTerminal.MasterMac);
            ReadObj = ObjRunner.RunSetFlashIndividualKey(NewKey);
            ReadObj = ObjRunner.RunResetSys();
            return ret;
        }

        /// <summary>
        /// First sends the key and a reset to each MAC in TermMacList. It then registers
        /// NewTermMacList[i] with that key on the old master for every index of TermMacList, so
        /// NewTermMacList needs at least as many entries. Finally it resets the old master.
        /// </summary>
        public int UpdateOldMasterKey(List<String> TermMacList, byte[] key)
        {
            int ret = 0;
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            string master_mac = ObjOldPLCTerminal.MasterMac;

            ReadObj = ObjRunner.RequestGetConnectedMac();
            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }
            for (int term_index = 0; term_index < TermMacList.Count; term_index++)
            {
                master_mac = TermMacList[term_index];
                ObjRunner.SetSendParam(master_mac);
                ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());
                ReadObj = ObjRunner.RunSetFlashIndividualKey(key);
                ReadObj = ObjRunner.RunResetSys();
            }
            HDPLCAccess.GetWaitTime();

            // set TermMAC
            for (int term_index = 0; term_index < TermMacList.Count; term_index++)
            {
                ObjRunner.SetSendParam(ObjOldPLCTerminal.Mac);
                ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());
                ReadObj = ObjRunner.RunSetFlashTermInfo(NewTermMacList[term_index], key);
            }

            ObjRunner.SetSendParam(ObjOldPLCTerminal.Mac);
            ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());
            ReadObj = ObjRunner.RunResetSys();
            return ret;
        }

        /// <summary>
        /// Snapshots the connected master (status, then image version), then reads its flash
        /// terminal MAC table into NewTermMacList. It returns the failing reply's SendResult at the
        /// first invalid step.
        /// </summary>
        public int ReadOldMasterInfo()
        {
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            int ret = 0;

            ObjOldPLCTerminal = new HDPLCMngPLCTerminal();
            ReadObj = ObjRunner.RequestGetConnectedMac();
            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }
            ObjOldPLCTerminal.SetObj((HDPLCCmdGetStatus)ReadObj);
            ObjRunner.SetSendParam(ObjOldPLCTerminal.Mac);
            ReadObj = ObjRunner.RunGetImgversionPara();
            ObjRunner.UnpackReadData(ReadObj, 0);
            if (ObjOldPLCTerminal.SetObj((HDPLCCmdGetImgversion)ReadObj) == false)
            {
                return ReadObj.SendResult;
            }
            ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());
            HDPLC_CMD.HDPLCCmdGetFlashTermMACAddr term_info = ObjRunner.RunGetFlashTermMACAddr();
            if (!term_info.IsValid())
            {
                return term_info.SendResult;
            }
            ObjRunner.UnpackReadData(term_info, 0);
            // Cleared first so a repeated read replaces the list instead of appending to it.
            NewTermMacList.Clear();
            foreach (string mac in term_info.MacAddrArray)
            {
                NewTermMacList.Add(mac);
            }
            return ret;
        }

        public string getNewMac()
		{
		    return NewTermMac;
		}

        /// <summary>
        /// Needs a snapshot to exist, so a read or reset method must have run.
        /// </summary>
        public string getOldMac()
		{
            return ObjOldPLCTerminal.Mac;
        }

        /// <summary>
        /// Creates a snapshot from the status reply only, sends a reset and sleeps 3 seconds; the
        /// reset's result is not checked.
        /// </summary>
        public int ResetSysMaster()
        {
            int ret = 0;
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            ObjOldPLCTerminal = new HDPLCMngPLCTerminal();
            ReadObj = ObjRunner.RequestGetConnectedMac();

            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }
            ObjOldPLCTerminal.SetObj((HDPLCCmdGetStatus)ReadObj);

            ObjRunner.RunResetSys();
            System.Threading.Thread.Sleep(3000);
            return ret;
        }

        /// <summary>
        /// Sets NewTermMac as the master ID on each listed terminal and resets it; returns 0 once
        /// the connected-MAC check passes.
        /// </summary>
        public int UpdateOldMasterInfo(List<string> TermMacList)
        {
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            string master_mac = ObjOldPLCTerminal.MasterMac;
            ReadObj = ObjRunner.RequestGetConnectedMac();
            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }

            for (int term_index = 0; term_index < TermMacList.Count; term_index++)
            {
                master_mac = TermMacList[term_index];
                ObjRunner.SetSendParam(master_mac);
                ObjRunner.SetBuildInfo(ObjOldPLCTerminal.GetBuildInfo());
                ReadObj = ObjRunner.RunSetFlashMasterID(NewTermMac);
                ReadObj = ObjRunner.RunResetSys();
            }

            return 0;
        }

        /// <summary>
        /// Takes NewTermMac from the connected device, then registers each MAC in TermMacList with
        /// the key on that device. The result of ReadNewTermInfo is not checked.
        /// </summary>
        public int UpdateNewMasterInfo(List<string> TermMacList, byte[] key)
        {
            HDPLCAccess.GetWaitTime();
            HDPLC_CMD.AbstractHDPLCCmd ReadObj;
            HDPLCMngPLCTerminal PLCTerminal;
            int ret = 0;

            ObjOldPLCTerminal = new HDPLCMngPLCTerminal();
            ReadNewTermInfo();

            PLCTerminal = ObjOldPLCTerminal.Clone();
            PLCTerminal.Mac = NewTermMac;
            ReadObj = ObjRunner.RequestGetConnectedMac();
            if (ReadObj.IsValid() == false)
            {
                return ReadObj.SendResult;
            }
            // set TermMAC
            for (int term_index = 0; term_index < TermMacList.Count; term_index++)
            {
                ObjRunner.SetSendParam(PLCTerminal.Mac);
                ObjRunner.SetBuildInfo(PLCTerminal.GetBuildInfo());
                ReadObj = ObjRunner.RunSetFlashTermInfo(TermMacList[term_index], key);
            }

            return ret;
        }

        public void SetSendMode(HDPLCAccess.SendMode send_mode, HDPLCAccess.SendType send_type)
        {
            SendMode = send_mode;
            SendType = send_type;
        }

        /// <summary>
        /// Returns a new 16-byte array filled from the platform cryptographic random generator.
        /// </summary>
        protected byte[] CalcKey()
        {
            byte[] key= new byte[16];
            using (RandomNumberGenerator rdm = RandomNumberGenerator.Create())
            {
                rdm.GetBytes(key);
            }
            return key;
        }
    }
}
