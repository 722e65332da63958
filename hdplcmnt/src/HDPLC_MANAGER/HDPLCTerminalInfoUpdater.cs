/*
 * Pushes settings, resets, factory initialisation, and firmware and bootloader images to terminals
 * through one shared HDPLCCommandRunner. It keeps the in-memory terminal objects and the SQLite
 * table in step with what each device accepted. NotifyRunner, NotifyList (which also builds the
 * batch iterator) and NotifyDB must all be called before any operation. Each bulk operation clears
 * FaildMacList and checks the connection with RequestGetConnectedMac. It then either handles one
 * MAC at a time or, in the Para variants, takes batches of up to maxparallel terminals from the
 * iterator and sends one multi-target command whose per-terminal replies are unpacked by index.
 * Firmware and bootloader updates start from FirmUp, go through the Run override, and report
 * progress through the request's callback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using hdplcmnt;
using HDPLC_CMD;
using HDPLC_CMD_RUNNER;
using HDPLC_ACCESS;
using SQLITE_ACCESS;
using SQLITE_MANAGER;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// The base class is AbstractThread, but only the firmware and bootloader path goes through it,
    /// by StartThread in FirmUp and the Run override. Every other public method does all its work,
    /// including device round trips and sleeps, inside the call itself.
    /// </summary>
    public class HDPLCTerminalInfoUpdater : AbstractThread
    {
        /// <summary>
        /// Bits 0 to 3 select per-terminal settings, read by UpdatePersonalInfo*, PersonalInfoSub
        /// and SetPersonalInfo*. Bits 8 and up select common settings, read by CommonInfoSub and
        /// SetCommonInfo*. Every test is written as (flg &amp; F) == F, so a flag counts only when
        /// all of its bits are present in the mask.
        /// </summary>
        static public uint UPDATE_FLG_PERSONAL_GROUP_ID = (1 << 0);
        static public uint UPDATE_FLG_PERSONAL_SERIALIF = (1 << 1);
        static public uint UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL = (1 << 2);
        static public uint UPDATE_FLG_PERSONAL_ANALYSIS = (1 << 3);
        /// <summary>
        /// Bit 8 is also one of the two bits of UPDATE_FLG_COMMON_IPV6_MASK. Any mask that carries
        /// the IPv6 flag therefore also passes this test, and the IP and Mask fields are sent and
        /// copied as well.
        /// </summary>
        static public uint UPDATE_FLG_COMMON_IP_MASK = (1 << 8);
        static public uint UPDATE_FLG_COMMON_PLC_RATE = (1 << 9);
        static public uint UPDATE_FLG_COMMON_ETHER_FRAME = (1 << 10);
        static public uint UPDATE_FLG_COMMON_ADD = (1 << 11);
        static public uint UPDATE_FLG_COMMON_LOOP = (1 << 12);
        static public uint UPDATE_FLG_COMMON_RESET = (1 << 13);
        static public uint UPDATE_FLG_COMMON_NETLOG = (1 << 14);
        static public uint UPDATE_FLG_COMMON_SERLED = (1 << 15);
        static public uint UPDATE_FLG_COMMON_IPV4 = (1 << 16);
        static public uint UPDATE_FLG_COMMON_VLAN = (1 << 17);
        static public uint UPDATE_FLG_COMMON_DEVICENAME = (1 << 18);
        static public uint UPDATE_FLG_COMMON_WOFDM = (1 << 19);
        static public uint UPDATE_FLG_COMMON_MACFILTER = (1 << 20);
        /// <summary>
        /// Value is 0x200100, bits 21 and 8 together. Its test needs both bits, so a mask with bit
        /// 21 alone selects neither IPv6 nor anything else. A mask with this flag also selects the
        /// IP_MASK group through the shared bit 8.
        /// </summary>
        static public uint UPDATE_FLG_COMMON_IPV6_MASK = (1 << 21) + (1 << 8);

        /// <summary>
        /// Every command in this class is preceded by SetSendParam and SetBuildInfo for its own
        /// target. Keep that pairing when adding a command, so it goes to the intended terminal or
        /// batch and not to whatever target was set by the previous call.
        /// </summary>
        protected HDPLCCommandRunner ObjRunner;

        protected HDPLCTerminalInfoDB ObjDB;
        /// <summary>
        /// Holds the MACs that failed in the most recent bulk call. Each bulk call clears it at the
        /// start. When the connection check fails, it is replaced by a fresh copy of the whole
        /// input list, so every requested MAC reads as failed. Callers read it through
        /// GetFaildMacListCount and GetFaildMacList.
        /// </summary>
        protected List<String> FaildMacList;
        /// <summary>
        /// Source of the stored terminal objects. GetTerminalInfo finds one by MAC and ToMacList
        /// turns a batch back into MACs. The objects it returns are modified in place and then
        /// passed to ObjDB.UpdateData, so the list and the database share the same values after a
        /// successful update.
        /// </summary>
        protected HDPLCMngPLCTerminalList ObjList;
        /// <summary>
        /// Built over ObjList in NotifyList. Every batched method uses it in the same order: Reset,
        /// then SetTergetMacList, then repeated MacListOrderTerminalList(n) calls until one returns
        /// an empty list.
        /// </summary>
        protected HDPLCMngPLCTerminalListIterator ObjListIter;

        /// <summary>
        /// Batch limit for every Para method. It also sizes the result arrays of
        /// ClearMhpSettingPara and ClearExtendedTuningSettingPara. The firmware path derives its
        /// own smaller limit from it.
        /// </summary>
        private int maxparallel = 20;


        /// <summary>
        /// The property is write-only. It sets the local limit and the iterator's limit together.
        /// ObjListIter exists only after NotifyList, so setting this property earlier throws a
        /// NullReferenceException.
        /// </summary>
        public int GET_MAX_ITEM { set { maxparallel = value; ObjListIter.GET_MAX_ITEM = value; } }

        /// <summary>
        /// Running progress percentage for the current firmware or bootloader job. It is reset to 0
        /// at the start of each job and grows by each batch's share.
        /// </summary>
        protected int SuccessRateNum;

        /// <summary>
        /// Creates only the failure list. The runner, terminal list, iterator and database all
        /// arrive later through the Notify methods.
        /// </summary>
        public HDPLCTerminalInfoUpdater()
        {
            FaildMacList = new List<String>();
            ObjList = null;
        }

        /// <summary>
        /// Stores the database accessor that receives UpdateData calls after successful device
        /// writes. Until this is called, any path that reaches a database write throws.
        /// </summary>
        public void NotifyDB(HDPLCTerminalInfoDB obj)
        {
            ObjDB = obj;
        }

        /// <summary>
        /// Works one MAC at a time. SetCommonInfo sends the flagged groups taken from update_obj.
        /// Only on full success are the same values copied into the stored terminal and written to
        /// the database. The method returns false only when the connection check fails.
        /// Single-terminal failures go to FaildMacList and still return true, so callers must
        /// inspect that list.
        /// </summary>
        public bool UpdateCommonInfo(HDPLCMngPLCTerminal update_obj, List<String> mac_list, uint update_flg, ProgressBar pBar)
        {

            FaildMacList.Clear();

            // If the connection request fails, nothing is sent, every MAC is recorded as failed,
            // and the method returns at once.
            if (!ObjRunner.RequestGetConnectedMac().IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }

            // The bar's maximum is the number of MACs. It is advanced before each terminal is
            // processed, so the bar shows the terminal in progress rather than the ones completed.
            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }
            foreach (String mac in mac_list)
            {
                if (pBar != null)
                {
                    pBar.Value++;
                    pBar.Update();
                }

                // A non-zero result means at least one flagged command failed. The stored terminal
                // and database row are then left untouched. A MAC whose commands succeed but which
                // ObjList does not know is neither stored nor counted as failed.
                if (SetCommonInfo(mac, update_obj, update_flg) != 0)
                {
                    FaildMacList.Add((String)mac.Clone());
                }
                else if (ObjList.GetTerminalInfo(mac) != null)
                {
                    // Argument order matters here. update_obj is passed as CommonInfoSub's first
                    // parameter, the source, and the stored terminal as its second, the target
                    // that is then saved.
                    CommonInfoSub(update_obj, ObjList.GetTerminalInfo(mac), update_flg);
                    ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, ObjList.GetTerminalInfo(mac));
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the flagged groups from the first argument into the second, group for group as
        /// SetCommonInfo sends them. The four PlcSendLv values at the end are copied on every call,
        /// even when update_flg is 0. The target is changed in place and nothing is saved here.
        /// </summary>
        protected void CommonInfoSub(HDPLCMngPLCTerminal obj, HDPLCMngPLCTerminal update_obj, uint update_flg)
        {
            // Each group below mirrors one branch of SetCommonInfo and SetCommonInfoPara. A new
            // flag needs a branch in all three for the stored data to match what was sent.
            if ((update_flg & UPDATE_FLG_COMMON_ADD) == UPDATE_FLG_COMMON_ADD)
            {
                update_obj.RegistType = obj.RegistType;
            }

            if ((update_flg & UPDATE_FLG_COMMON_ETHER_FRAME) == UPDATE_FLG_COMMON_ETHER_FRAME)
            {
                update_obj.FrameSendType = obj.FrameSendType;
            }

            if ((update_flg & UPDATE_FLG_COMMON_IP_MASK) == UPDATE_FLG_COMMON_IP_MASK)
            {
                update_obj.IP = obj.IP;
                update_obj.Mask = obj.Mask;
            }

            if ((update_flg & UPDATE_FLG_COMMON_PLC_RATE) == UPDATE_FLG_COMMON_PLC_RATE)
            {
                update_obj.PhyLv0 = obj.PhyLv0;
                update_obj.PhyLv1 = obj.PhyLv1;
                update_obj.PhyLv2 = obj.PhyLv2;
                update_obj.PhyLv3 = obj.PhyLv3;
            }

            if ((update_flg & UPDATE_FLG_COMMON_LOOP) == UPDATE_FLG_COMMON_LOOP)
            {
                update_obj.LoopCycle = obj.LoopCycle;
            }

            if ((update_flg & UPDATE_FLG_COMMON_RESET) == UPDATE_FLG_COMMON_RESET)
            {
                update_obj.EnableReset = obj.EnableReset;
                update_obj.HealthTime = obj.HealthTime;
            }

            if ((update_flg & UPDATE_FLG_COMMON_NETLOG) == UPDATE_FLG_COMMON_NETLOG)
            {
                update_obj.EnableNetLog = obj.EnableNetLog;
            }

            if ((update_flg & UPDATE_FLG_COMMON_SERLED) == UPDATE_FLG_COMMON_SERLED)
            {
                update_obj.EnableSerLED = obj.EnableSerLED;
            }

            if ((update_flg & UPDATE_FLG_COMMON_DEVICENAME) == UPDATE_FLG_COMMON_DEVICENAME)
            {
                update_obj.MachineName = obj.MachineName;
            }

            // This test needs bits 21 and 8 together, the same pairing SetCommonInfo uses before
            // sending the IPv6 command.
            if ((update_flg & UPDATE_FLG_COMMON_IPV6_MASK) == UPDATE_FLG_COMMON_IPV6_MASK)
            {
                update_obj.IPv6 = obj.IPv6;
            }

            if ((update_flg & UPDATE_FLG_COMMON_IPV4) == UPDATE_FLG_COMMON_IPV4)
            {
                update_obj.EnableIPv4_DHCP = obj.EnableIPv4_DHCP;
                update_obj.IPv4_IPAddress = obj.IPv4_IPAddress;
                update_obj.IPv4_SubNetMask = obj.IPv4_SubNetMask;
                update_obj.IPv4_DefaultGW = obj.IPv4_DefaultGW;
                update_obj.IPv4_PrimaryDNS = obj.IPv4_PrimaryDNS;
                update_obj.IPv4_SecondaryDNS = obj.IPv4_SecondaryDNS;
            }

            if ((update_flg & UPDATE_FLG_COMMON_VLAN) == UPDATE_FLG_COMMON_VLAN)
            {
                update_obj.VlanEnabled = obj.VlanEnabled;
                update_obj.PortMode = obj.PortMode;
                // Both arrays are cloned, so the stored terminal does not share array instances
                // with the template. Later edits to the template's arrays therefore cannot change
                // terminals already updated.
                update_obj.PriorityCodePoint = (int[])obj.PriorityCodePoint.Clone();
                update_obj.VlanId = (int[])obj.VlanId.Clone();
                update_obj.NativeVlanId = obj.NativeVlanId;
            }

            if ((update_flg & UPDATE_FLG_COMMON_WOFDM) == UPDATE_FLG_COMMON_WOFDM)
            {
                update_obj.QuatroAfeClk = obj.QuatroAfeClk;
                update_obj.QuatroDivNum = obj.QuatroDivNum;
                update_obj.QuatroChNum = obj.QuatroChNum;
                update_obj.QuatroLongRangeMode = obj.QuatroLongRangeMode;
                update_obj.QuatroPlcClkSel = obj.QuatroPlcClkSel;
            }

            // These four are outside every flag test, so each call overwrites the target's send
            // levels with the source's values whatever mask was passed.
            update_obj.PlcSendLv0 = obj.PlcSendLv0;
            update_obj.PlcSendLv1 = obj.PlcSendLv1;
            update_obj.PlcSendLv2 = obj.PlcSendLv2;
            update_obj.PlcSendLv3 = obj.PlcSendLv3;
        }

        //------ パフォーマンス改善を行う関数
        public bool UpdateCommonInfoPara(HDPLCMngPLCTerminal update_obj, List<String> mac_list, uint update_flg, ProgressBar pBar)
        {
            // Batched form of UpdateCommonInfo. Each batch of up to maxparallel terminals receives
            // one multi-target command per flagged group, with values and build info taken from
            // update_obj. Terminals whose every command succeeded get the values copied in and
            // saved. The return value follows the same rule as UpdateCommonInfo: false only when
            // the connection check fails.
            int m;
            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> targetmaclist = new List<String>();

            FaildMacList.Clear();

            if (!ObjRunner.RequestGetConnectedMac().IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }

            // Reset must come before SetTergetMacList so the run starts with the first requested
            // MAC and not where an earlier batched call stopped.
            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(mac_list);

            while (true)
            {
                // Returns the next group of at most maxparallel stored terminals in mac_list
                // order. An empty group means every requested MAC has been taken and ends the
                // loop.
                term_list = ObjListIter.MacListOrderTerminalList(maxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }

                // targetmaclist[m] and term_list[m] describe the same terminal. The result array
                // from SetCommonInfoPara uses the same index, which the loop below relies on.
                targetmaclist = ObjList.ToMacList(term_list);

                int[] result = SetCommonInfoPara(targetmaclist, update_obj, update_flg);

                m = 0;
                foreach (String mac in targetmaclist)
                {
                    // Only entries marked FAILED count as failures. term_list[m] is the stored
                    // terminal object, so CommonInfoSub writes straight into ObjList's copy before
                    // it is saved.
                    if (result[m] == HDPLCAccess.FAILED)
                    {
                        FaildMacList.Add((String)mac.Clone());
                    }
                    else
                    {
                        CommonInfoSub(update_obj, term_list[m], update_flg);
                        ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term_list[m]);
                    }
                    m++;
                }

                // The bar advances by the batch size once per batch. For 45 MACs with a limit of
                // 20 it reads 20, then 40, then 45, ending at the maximum set above.
                if (pBar != null)
                {
                    pBar.Value += targetmaclist.Count;
                    pBar.Update();
                }
            }

            return true;
        }

        /// <summary>
        /// Works one MAC at a time. The stored terminal is merged with the flagged fields of obj
        /// before anything is sent, then sent with SetPersonalInfo, then saved. A send failure
        /// therefore leaves the new values on the object in ObjList while the database row keeps
        /// the old ones. The return value is false only on a failed connection check.
        /// </summary>
        public bool UpdatePersonalInfo(SQLITE_ACCESS.SQLiteDataItemPLCTerminal obj, List<String> mac_list, uint update_flg, ProgressBar pBar)
        {
            HDPLCMngPLCTerminal StoredItem;

            FaildMacList.Clear();

            if (!ObjRunner.RequestGetConnectedMac().IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }
            foreach (String mac in mac_list)
            {
                if (pBar != null)
                {
                    pBar.Value++;
                    pBar.Update();
                }

                StoredItem = ObjList.GetTerminalInfo(mac);
                // Here a MAC unknown to ObjList is recorded as failed. The common-info path does
                // not record such a MAC.
                if (StoredItem == null)
                {
                    FaildMacList.Add((String)mac.Clone());
                    continue;
                }

                // This block and the three after it repeat PersonalInfoSub's copying inline. A
                // change to the copied fields has to be made in both places.
                if ((update_flg & UPDATE_FLG_PERSONAL_GROUP_ID) == UPDATE_FLG_PERSONAL_GROUP_ID)
                {
                    StoredItem.GroupID = obj.GroupID;
                }
                if ((update_flg & UPDATE_FLG_PERSONAL_SERIALIF) == UPDATE_FLG_PERSONAL_SERIALIF)
                {
                    StoredItem.Baud = obj.Baud;
                    StoredItem.BitLength = obj.BitLength;
                    StoredItem.Parity = obj.Parity;
                    StoredItem.StopBit = obj.StopBit;
                }
                if ((update_flg & UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL) == UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL)
                {
                    StoredItem.ProtocolType = obj.ProtocolType;
                    StoredItem.SilentTimeout = obj.SilentTimeout;
                    StoredItem.SilentTimeoutUnit = obj.SilentTimeoutUnit;
                    StoredItem.StartChar = obj.StartChar;
                    StoredItem.StopChar = obj.StopChar;
                    // the lengths in bytes, as SetPersonalInfo sends them
                    StoredItem.StartCharLen = obj.StartChar.Length / 2;
                    StoredItem.StopCharLen = obj.StopChar.Length / 2;
                    StoredItem.Offset = obj.Offset;
                    StoredItem.IsMaster = obj.IsMaster;
                    StoredItem.PostMacAddr = obj.PostMacAddr;
                    StoredItem.EthMacAddr = obj.EthMacAddr;
                    StoredItem.RS485Priority = obj.RS485Priority;

                }
                if ((update_flg & UPDATE_FLG_PERSONAL_ANALYSIS) == UPDATE_FLG_PERSONAL_ANALYSIS)
                {
                    StoredItem.EnableAnalysis = obj.EnableAnalysis;
                    StoredItem.SrcAddrOfst = obj.SrcAddrOfst;
                    StoredItem.SrcAddrLen = obj.SrcAddrLen;
                    StoredItem.DstAddrOfst = obj.DstAddrOfst;
                }
                // StoredItem now carries the merged values and is what gets sent. Only the groups
                // selected by update_flg go out, each as its own command.
                int ret = SetPersonalInfo(StoredItem, update_flg);
                if (ret != 0)
                {
                    FaildMacList.Add((String)mac.Clone());
                    continue;
                }
                // A database failure also marks the MAC failed even though the device accepted the
                // change, and the error code goes to the debug output.
                ret = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, StoredItem);
                if (ret != 0)
                {
                    FaildMacList.Add((String)mac.Clone());
                    Utility.ShowDebugMsg("SQLite Update Error(" + ret.ToString() + ")");
                    continue;
                }

            }



            // Reached whenever the connection check passed, however many MACs failed along the
            // way.
            return true;

        }
        /// <summary>
        /// Copies the four per-terminal groups selected by update_flg from the database item into a
        /// stored terminal. The stored start and stop lengths are derived from the hex strings, not
        /// taken from obj. Nothing is sent or saved here.
        /// </summary>
        protected void PersonalInfoSub(SQLITE_ACCESS.SQLiteDataItemPLCTerminal obj, HDPLCMngPLCTerminal update_obj, uint update_flg)
        {

            if ((update_flg & UPDATE_FLG_PERSONAL_GROUP_ID) == UPDATE_FLG_PERSONAL_GROUP_ID)
            {
                update_obj.GroupID = obj.GroupID;
            }
            if ((update_flg & UPDATE_FLG_PERSONAL_SERIALIF) == UPDATE_FLG_PERSONAL_SERIALIF)
            {
                update_obj.Baud = obj.Baud;
                update_obj.BitLength = obj.BitLength;
                update_obj.Parity = obj.Parity;
                update_obj.StopBit = obj.StopBit;
            }
            if ((update_flg & UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL) == UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL)
            {
                update_obj.ProtocolType = obj.ProtocolType;
                update_obj.SilentTimeout = obj.SilentTimeout;
                update_obj.SilentTimeoutUnit = obj.SilentTimeoutUnit;
                update_obj.StartChar = obj.StartChar;
                update_obj.StopChar = obj.StopChar;
                // the lengths in bytes, as SetPersonalInfo sends them
                update_obj.StartCharLen = obj.StartChar.Length / 2;
                update_obj.StopCharLen = obj.StopChar.Length / 2;
                update_obj.Offset = obj.Offset;
                update_obj.IsMaster = obj.IsMaster;
                update_obj.PostMacAddr = obj.PostMacAddr;
                update_obj.EthMacAddr = obj.EthMacAddr;
                update_obj.RS485Priority = obj.RS485Priority;
            }
            if ((update_flg & UPDATE_FLG_PERSONAL_ANALYSIS) == UPDATE_FLG_PERSONAL_ANALYSIS)
            {
                update_obj.EnableAnalysis = obj.EnableAnalysis;
                update_obj.SrcAddrOfst = obj.SrcAddrOfst;
                update_obj.SrcAddrLen = obj.SrcAddrLen;
                update_obj.DstAddrOfst = obj.DstAddrOfst;
            }
        }

        //------ パフォーマンス改善を行う関数
        public bool UpdatePersonalInfoPara(SQLITE_ACCESS.SQLiteDataItemPLCTerminal obj, List<String> mac_list, uint update_flg, ProgressBar pBar)
        {

            // Batched form of UpdatePersonalInfo. The flagged fields are merged once into the
            // stored terminal of mac_list[0], and that object then serves as the template for
            // every batch's command. Other terminals receive the same values through
            // PersonalInfoSub only after their own send succeeds. mac_list needs at least one
            // entry, and its first MAC must be in ObjList, because both are dereferenced before
            // the loop.
            HDPLCMngPLCTerminal StoredItem;

            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> targetmaclist = new List<String>();

            FaildMacList.Clear();

            if (!ObjRunner.RequestGetConnectedMac().IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }

            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(mac_list);

            // The first terminal is changed in memory here, before any send and whatever its own
            // result turns out to be. It is written to the database later only if its own commands
            // succeed.
            StoredItem = ObjList.GetTerminalInfo(mac_list[0]);
            PersonalInfoSub(obj, StoredItem, update_flg);

            while (true)
            {
                term_list = ObjListIter.MacListOrderTerminalList(maxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }

                targetmaclist = ObjList.ToMacList(term_list);

                // Build info and every sent value come from the first MAC's stored terminal for
                // all batches. This works because the flagged fields are identical for every
                // target.
                int[] result = SetPersonalInfoPara(targetmaclist, StoredItem, update_flg);

                int m = 0;
                foreach (String mac in targetmaclist)
                {
                    // 0 means every flagged command was accepted by this terminal. In that case
                    // its stored object is merged and saved, and a failure of the database write
                    // alone also marks it failed.
                    if (result[m] == 0)
                    {
                        PersonalInfoSub(obj, term_list[m], update_flg);
                        int ret = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term_list[m]);
                        if (ret != 0)
                        {
                            FaildMacList.Add((String)mac.Clone());
                            Utility.ShowDebugMsg("SQLite Update Error(" + ret.ToString() + ")");
                        }
                    }
                    else

                    {
                        FaildMacList.Add((String)mac.Clone());
                    }
                    m++;
                }
                if (pBar != null)
                {
                    pBar.Value += targetmaclist.Count;
                    pBar.Update();
                }
            }
            return true;
        }

        /// <summary>
        /// Sends each flagged group to one MAC as a separate command. A failure does not stop the
        /// remaining groups: every selected command is still attempted. The result is 0 when all
        /// sent commands succeeded, otherwise -1. The default all-ones mask selects every group,
        /// including IPv6, since both of its bits are set.
        /// </summary>
        public int SetCommonInfo(String mac, HDPLCMngPLCTerminal obj, uint update_flg = 0xFFFFFFFF)
        {
            AbstractHDPLCCmd cmd;
            int ret = 0;

            ObjRunner.SetSendParam(mac);
            ObjRunner.SetBuildInfo(obj.GetBuildInfo());

            // For this group only IsValid is checked and no reply is unpacked. The other groups
            // also require IsValidFirmVersion.
            if ((update_flg & UPDATE_FLG_COMMON_ADD) == UPDATE_FLG_COMMON_ADD)
            {
                cmd = ObjRunner.RunSetFlashAfcKpafuncBySysCmd(obj.RegistType);
                if(!cmd.IsValid())
                {
                    ret = -1;
                }
            }
            if ((update_flg & UPDATE_FLG_COMMON_ETHER_FRAME) == UPDATE_FLG_COMMON_ETHER_FRAME)
            {
                int val;
                // Only a stored FrameSendType of 1 sends 1. Every other value, 0, 2 or negative,
                // sends 0.
                if (obj.FrameSendType == 1)
                {
                    val = 1;
                }
                else
                {
                    val = 0;
                }
                cmd = ObjRunner.RunSetFlashStarTopology(val);
                // A group succeeds only when the firmware version is accepted and the command is
                // valid. The reply is then unpacked at index 0, the single target set above.
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_COMMON_IP_MASK) == UPDATE_FLG_COMMON_IP_MASK)
            {
                cmd = ObjRunner.RunSetFlashParamIP(obj.IP, obj.Mask);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_COMMON_IPV6_MASK) == UPDATE_FLG_COMMON_IPV6_MASK)
            {
                cmd = ObjRunner.RunSetFlashParamIPv6(obj.IPv6);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }


            // The four levels are packed into the threshold array in order Lv0 to Lv3. The single
            // and batched senders use the same order.
            if ((update_flg & UPDATE_FLG_COMMON_PLC_RATE) == UPDATE_FLG_COMMON_PLC_RATE)
            {
                int[] threshold = new int[4] {
                    obj.PhyLv0, obj.PhyLv1, obj.PhyLv2, obj.PhyLv3
                };
                cmd = ObjRunner.RunSetFlashSpeedtestThreshold(threshold);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_COMMON_RESET) == UPDATE_FLG_COMMON_RESET)
            {
                // Terminals for which IsVer2_100d is true get the extended reset command. All
                // others get the plain one. Both take the same two values.
                if (obj.IsVer2_100d())
                {
                    cmd = ObjRunner.RunSetFlashCycResetFuncExt(obj.EnableReset, obj.HealthTime);

                }
                else
                {
                    cmd = ObjRunner.RunSetFlashCycResetFunc(obj.EnableReset, obj.HealthTime);

                }

                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_COMMON_NETLOG) == UPDATE_FLG_COMMON_NETLOG)
            {
                cmd = ObjRunner.RunSetFlashNetLogFunc(obj.EnableNetLog);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_COMMON_SERLED) == UPDATE_FLG_COMMON_SERLED)
            {
                cmd = ObjRunner.RunSetFlashSerLEDFunc(obj.EnableSerLED);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_COMMON_DEVICENAME) == UPDATE_FLG_COMMON_DEVICENAME)
            {
                cmd = ObjRunner.RunSetFlashParamName(obj.MachineName);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_COMMON_IPV4) == UPDATE_FLG_COMMON_IPV4)
            {
                cmd = ObjRunner.RunSetFlashParamIPv4(
                    obj.EnableIPv4_DHCP,
                    obj.IPv4_IPAddress,
                    obj.IPv4_SubNetMask,
                    obj.IPv4_DefaultGW,
                    obj.IPv4_PrimaryDNS,
                    obj.IPv4_SecondaryDNS
                    );
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }


            if ((update_flg & UPDATE_FLG_COMMON_VLAN) == UPDATE_FLG_COMMON_VLAN)
            {
                cmd = ObjRunner.RunSetFlashVLanInfo(obj.VlanEnabled,
                    obj.PortMode,
                    obj.PriorityCodePoint,
                    obj.VlanId,
                    obj.NativeVlanId);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }
            if ((update_flg & UPDATE_FLG_COMMON_WOFDM) == UPDATE_FLG_COMMON_WOFDM)
            {
                cmd = ObjRunner.RunSetWOFDMMode(
                    obj.QuatroAfeClk,
                    obj.QuatroDivNum,
                    obj.QuatroChNum,
                    obj.QuatroLongRangeMode,
                    obj.QuatroPlcClkSel);

                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            // -1 if any selected group failed, otherwise 0. An all-zero mask sends nothing and
            // returns 0.
            return ret;
        }

        /// <summary>
        /// Unpacks each target's reply from a multi-target command and marks that index FAILED if
        /// the reply is not valid. It never sets an entry back to success, so a terminal that fails
        /// any one of several commands stays failed. rslt_list must have at least maclist.Count
        /// entries.
        /// </summary>
        protected void setFailed(AbstractHDPLCCmd cmd, List<String> maclist, int[] rslt_list)
        {
            for (int m = 0; m < maclist.Count; m++)
            {
                ObjRunner.UnpackReadData(cmd, m);
                if (!cmd.IsValid())
                {
                    rslt_list[m] = HDPLCAccess.FAILED;
                }
            }

        }

        //------ パフォーマンス改善を行う関数
        public int[] SetCommonInfoPara(List<String> maclist, HDPLCMngPLCTerminal obj, uint update_flg = 0xFFFFFFFF)
        {
            // Batched form of SetCommonInfo. It returns one entry per MAC in maclist order: 0 when
            // every flagged command succeeded for that terminal, FAILED otherwise. Unlike the
            // single form, it judges each group only by the per-index IsValid in setFailed, with
            // no separate IsValidFirmVersion test. Build info and values come from obj, the
            // template, for every target.
            AbstractHDPLCCmd cmd;
            String target_mac = obj.Mac;
            int[] rslt_list = new int[maclist.Count];

            // Every entry starts at 0, meaning success. setFailed only ever moves entries to
            // FAILED.
            for (int m = 0; m < maclist.Count; m++)
            {
                rslt_list[m] = 0;
            }

            // The list overload addresses the whole batch with one command. The batch's replies
            // are later unpacked by the same index order as maclist.
            ObjRunner.SetSendParam(maclist);
            ObjRunner.SetBuildInfo(obj.GetBuildInfo());

            if ((update_flg & UPDATE_FLG_COMMON_ADD) == UPDATE_FLG_COMMON_ADD)
            {
                cmd = ObjRunner.RunSetFlashAfcKpafuncBySysCmd(obj.RegistType);
                setFailed(cmd, maclist, rslt_list);
            }
            if ((update_flg & UPDATE_FLG_COMMON_ETHER_FRAME) == UPDATE_FLG_COMMON_ETHER_FRAME)
            {
                int val;
                if (obj.FrameSendType == 1)
                {
                    val = 1;
                }
                else
                {
                    val = 0;
                }
                cmd = ObjRunner.RunSetFlashStarTopology(val);
                setFailed(cmd, maclist, rslt_list);
            }

            if ((update_flg & UPDATE_FLG_COMMON_IP_MASK) == UPDATE_FLG_COMMON_IP_MASK)
            {
                cmd = ObjRunner.RunSetFlashParamIP(obj.IP, obj.Mask);
                setFailed(cmd, maclist, rslt_list);
            }

            if ((update_flg & UPDATE_FLG_COMMON_IPV6_MASK) == UPDATE_FLG_COMMON_IPV6_MASK)
            {
                cmd = ObjRunner.RunSetFlashParamIPv6(obj.IPv6);
                setFailed(cmd, maclist, rslt_list);
            }


            if ((update_flg & UPDATE_FLG_COMMON_PLC_RATE) == UPDATE_FLG_COMMON_PLC_RATE)
            {
                int[] threshold = new int[4] {
                    obj.PhyLv0, obj.PhyLv1, obj.PhyLv2, obj.PhyLv3
                };
                cmd = ObjRunner.RunSetFlashSpeedtestThreshold(threshold);
                setFailed(cmd, maclist, rslt_list);
            }

            if ((update_flg & UPDATE_FLG_COMMON_RESET) == UPDATE_FLG_COMMON_RESET)
            {
                // The reset variant is chosen from the template's version, not each terminal's,
                // and applies to the whole batch.
                if (obj.IsVer2_100d())
                {
                    cmd = ObjRunner.RunSetFlashCycResetFuncExt(obj.EnableReset, obj.HealthTime);
                    setFailed(cmd, maclist, rslt_list);
                }
                else
                {
                    cmd = ObjRunner.RunSetFlashCycResetFunc(obj.EnableReset, obj.HealthTime);
                    setFailed(cmd, maclist, rslt_list);
                }

            }

            if ((update_flg & UPDATE_FLG_COMMON_NETLOG) == UPDATE_FLG_COMMON_NETLOG)
            {
                cmd = ObjRunner.RunSetFlashNetLogFunc(obj.EnableNetLog);
                setFailed(cmd, maclist, rslt_list);

            }

            if ((update_flg & UPDATE_FLG_COMMON_SERLED) == UPDATE_FLG_COMMON_SERLED)
            {
                cmd = ObjRunner.RunSetFlashSerLEDFunc(obj.EnableSerLED);
                setFailed(cmd, maclist, rslt_list);
            }

            if ((update_flg & UPDATE_FLG_COMMON_DEVICENAME) == UPDATE_FLG_COMMON_DEVICENAME)
            {
                cmd = ObjRunner.RunSetFlashParamName(obj.MachineName);
                setFailed(cmd, maclist, rslt_list);
            }

            if ((update_flg & UPDATE_FLG_COMMON_IPV4) == UPDATE_FLG_COMMON_IPV4)
            {
                cmd = ObjRunner.RunSetFlashParamIPv4(
                    obj.EnableIPv4_DHCP,
                    obj.IPv4_IPAddress,
                    obj.IPv4_SubNetMask,
                    obj.IPv4_DefaultGW,
                    obj.IPv4_PrimaryDNS,
                    obj.IPv4_SecondaryDNS
                    );
                setFailed(cmd, maclist, rslt_list);
            }


            if ((update_flg & UPDATE_FLG_COMMON_VLAN) == UPDATE_FLG_COMMON_VLAN)
            {
                cmd = ObjRunner.RunSetFlashVLanInfo(obj.VlanEnabled,
                    obj.PortMode,
                    obj.PriorityCodePoint,
                    obj.VlanId,
                    obj.NativeVlanId);
                setFailed(cmd, maclist, rslt_list);
            }
            if ((update_flg & UPDATE_FLG_COMMON_WOFDM) == UPDATE_FLG_COMMON_WOFDM)
            {
                cmd = ObjRunner.RunSetWOFDMMode(
                    obj.QuatroAfeClk,
                    obj.QuatroDivNum,
                    obj.QuatroChNum,
                    obj.QuatroLongRangeMode,
                    obj.QuatroPlcClkSel);

                setFailed(cmd, maclist, rslt_list);
            }

            return rslt_list;
        }

        /// <summary>
        /// Sends each flagged per-terminal group to obj.Mac as its own command. Every selected
        /// group is attempted even after one fails. The result is -1 if any failed, else 0. The
        /// start and stop strings are converted before the flag tests, so the conversion runs even
        /// when the protocol group is not selected.
        /// </summary>
        public int SetPersonalInfo(HDPLCMngPLCTerminal obj, uint update_flg = 0xFFFFFFFF)
        {
            AbstractHDPLCCmd cmd;
            String target_mac = obj.Mac;
            int ret = 0;
            byte[] tmpstartChar;
            byte[] tmpstopChar;

            tmpstartChar = Utility.Str2HexByte(obj.StartChar);
            tmpstopChar = Utility.Str2HexByte(obj.StopChar);

            ObjRunner.SetSendParam(target_mac);
            ObjRunner.SetBuildInfo(obj.GetBuildInfo());

            if ((update_flg & UPDATE_FLG_PERSONAL_GROUP_ID) == UPDATE_FLG_PERSONAL_GROUP_ID)
            {
                cmd = ObjRunner.RunSetFlashGroupID(obj.GroupID);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }
            if ((update_flg & UPDATE_FLG_PERSONAL_SERIALIF) == UPDATE_FLG_PERSONAL_SERIALIF)
            {
                // Each of the four serial values is sent one lower than stored, so a stored Baud
                // of 3 goes out as 2. The argument order is Baud, Parity, StopBit, BitLength,
                // which differs from the field order used elsewhere.
                cmd = ObjRunner.RunSetFlashSerialIF(obj.Baud - 1, obj.Parity - 1, obj.StopBit - 1, obj.BitLength - 1);
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }
            if ((update_flg & UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL) == UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL)
            {
                // The two length arguments are half the lengths of the start and stop strings, so
                // a four-character StartChar sends 2. They accompany the converted byte arrays
                // from above.
                cmd = ObjRunner.RunSetFlashSerialProtocol(
                    obj.ProtocolType,
                    obj.IsMaster,
                    obj.SilentTimeout,
                    obj.SilentTimeoutUnit,
                    obj.Offset,
                    obj.StartChar.Length / 2,
                    obj.StopChar.Length / 2,
                    obj.RS485Priority,
                    tmpstartChar,
                    tmpstopChar,
                    obj.PostMacAddr,
                    obj.EthMacAddr
                    );
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {
                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            if ((update_flg & UPDATE_FLG_PERSONAL_ANALYSIS) == UPDATE_FLG_PERSONAL_ANALYSIS)
            {
                cmd = ObjRunner.RunSetFlashSerialAddrAnalysis(
                    obj.EnableAnalysis,
                    obj.SrcAddrOfst,
                    obj.SrcAddrLen,
                    obj.DstAddrOfst
                    );
                if (cmd.IsValidFirmVersion() && cmd.IsValid())
                {

                    ObjRunner.UnpackReadData(cmd, 0);
                }
                else
                {
                    ret = -1;
                }
            }

            return ret;
        }
        
        //------ パフォーマンス改善を行う関数
        public int[] SetPersonalInfoPara(List<String> maclist, HDPLCMngPLCTerminal obj, uint update_flg = 0xFFFFFFFF)
        {
            // Batched form of SetPersonalInfo. It returns one entry per MAC in maclist order, 0
            // when all flagged groups succeeded and FAILED otherwise. All values and build info
            // come from obj, which UpdatePersonalInfoPara supplies as the first MAC's merged
            // terminal.
            AbstractHDPLCCmd cmd;
            String target_mac = obj.Mac;
            int[] rslt_list = new int[maclist.Count];
            byte[] tmpstartChar;
            byte[] tmpstopChar;

            tmpstartChar = Utility.Str2HexByte(obj.StartChar);
            tmpstopChar = Utility.Str2HexByte(obj.StopChar);

            // As in the common batch sender, entries start at 0, and only setFailed may change
            // them to FAILED.
            for (int m = 0; m < maclist.Count; m++)
            {
                rslt_list[m] = 0;
            }

            ObjRunner.SetSendParam(maclist);
            ObjRunner.SetBuildInfo(obj.GetBuildInfo());

            if ((update_flg & UPDATE_FLG_PERSONAL_GROUP_ID) == UPDATE_FLG_PERSONAL_GROUP_ID)
            {
                cmd = ObjRunner.RunSetFlashGroupID(obj.GroupID);
                setFailed(cmd, maclist, rslt_list);
            }
            if ((update_flg & UPDATE_FLG_PERSONAL_SERIALIF) == UPDATE_FLG_PERSONAL_SERIALIF)
            {
                // Same one-lower adjustment and argument order as the single-terminal sender. Both
                // must stay in step for batched and single updates to write the same device
                // values.
                cmd = ObjRunner.RunSetFlashSerialIF(obj.Baud - 1, obj.Parity - 1, obj.StopBit - 1, obj.BitLength - 1);
                setFailed(cmd, maclist, rslt_list);
            }
            if ((update_flg & UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL) == UPDATE_FLG_PERSONAL_SERIAL_PROTOCOL)
            {
                cmd = ObjRunner.RunSetFlashSerialProtocol(
                    obj.ProtocolType,
                    obj.IsMaster,
                    obj.SilentTimeout,
                    obj.SilentTimeoutUnit,
                    obj.Offset,
                    obj.StartChar.Length / 2,
                    obj.StopChar.Length / 2,
                    obj.RS485Priority,
                    tmpstartChar,
                    tmpstopChar,
                    obj.PostMacAddr,
                    obj.EthMacAddr
                    );
                setFailed(cmd, maclist, rslt_list);
            }

            if ((update_flg & UPDATE_FLG_PERSONAL_ANALYSIS) == UPDATE_FLG_PERSONAL_ANALYSIS)
            {
                cmd = ObjRunner.RunSetFlashSerialAddrAnalysis(
                    obj.EnableAnalysis,
                    obj.SrcAddrOfst,
                    obj.SrcAddrLen,
                    obj.DstAddrOfst
                    );
                setFailed(cmd, maclist, rslt_list);
            }

            return rslt_list;
        }

        /// <summary>
        /// Renames one terminal. It returns HDPLCAccess.FAILED if the MAC is unknown, the command's
        /// SendResult if the connection check or the send fails, and otherwise the database result.
        /// MachineName is changed on the stored object only after the device has accepted the name.
        /// </summary>
        public int SetMachineName(String target_mac, String machine_name)
        {
            HDPLCMngPLCTerminal terminal;
            AbstractHDPLCCmd cmd;

            int wait = HDPLCAccess.GetWaitTime();
            int ret = 0;

            terminal = ObjList.GetTerminalInfo(target_mac);
            if (terminal == null)
            {
                return HDPLCAccess.FAILED;
            }

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }

            ObjRunner.SetSendParam(target_mac);
            ObjRunner.SetBuildInfo(terminal.GetBuildInfo());

            cmd = ObjRunner.RunSetFlashParamName(machine_name);
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }
            terminal.MachineName = machine_name;
            ret = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, terminal);
            if (ret != 0)
            {
                Utility.ShowDebugMsg("SQLite Update error(" + ret.ToString() + ")");
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Renames several terminals, matching names to MACs by position. It stops at the first
        /// unknown MAC or failed send and returns at once. The database write happens once, after
        /// the loop, for all collected terminals, so any early return skips it for the terminals
        /// already renamed.
        /// </summary>
        public int SetMachineName(List<String> target_maclist, List<String> machine_namelist)
        {
            int wait = HDPLCAccess.GetWaitTime();
            HDPLCMngPLCTerminal terminal = null;
            AbstractHDPLCCmd cmd = null;
            int ret = 0;
            int i = 0;

            List<SQLiteDataItem> list = new List<SQLiteDataItem>();

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }
            
            foreach (String target_mac in target_maclist)
            {
                terminal = ObjList.GetTerminalInfo(target_mac);
                if (terminal == null)
                {
                    return HDPLCAccess.FAILED;
                }

                ObjRunner.SetSendParam(target_mac);
                ObjRunner.SetBuildInfo(terminal.GetBuildInfo());
                // Names are taken by the same index as the MAC, so machine_namelist needs at least
                // as many entries as target_maclist.
                cmd = ObjRunner.RunSetFlashParamName(machine_namelist[i]);
                if (!cmd.IsValid())
                {
                    return cmd.SendResult;
                }
                terminal.MachineName = machine_namelist[i];
                list.Add(terminal);
                i++;
            }

            // A single UpdateData call with the whole list stores every renamed terminal together.
            ret = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, list);
            if (ret != 0)
            {
                Utility.ShowDebugMsg("SQLite Update error(" + ret.ToString() + ")");
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Sends one combined IPv4 command: DHCP flag, address, mask, gateway and both DNS servers.
        /// The six stored fields are updated and saved only after the device accepts it. Return
        /// values follow SetMachineName: FAILED for an unknown MAC, SendResult on a failed check or
        /// send, else the database result.
        /// </summary>
        public int SetIPv4param(string target_mac, int dhcp, string IPAddress, string SubNetMask, string DefaultGW, string PrimaryDNS, string SecondaryDNS)
        {
            HDPLCMngPLCTerminal terminal;
            AbstractHDPLCCmd cmd;

            int wait = HDPLCAccess.GetWaitTime();
            int ret = 0;

            terminal = ObjList.GetTerminalInfo(target_mac);
            if (terminal == null)
            {
                return HDPLCAccess.FAILED;
            }

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }


            ObjRunner.SetSendParam(target_mac);
            ObjRunner.SetBuildInfo(terminal.GetBuildInfo());

            cmd = ObjRunner.RunSetFlashParamIPv4(dhcp,IPAddress,SubNetMask,DefaultGW,PrimaryDNS ,SecondaryDNS);
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }
            terminal.EnableIPv4_DHCP = dhcp;
            terminal.IPv4_IPAddress = IPAddress;
            terminal.IPv4_SubNetMask = SubNetMask;
            terminal.IPv4_DefaultGW = DefaultGW;
            terminal.IPv4_PrimaryDNS = PrimaryDNS;
            terminal.IPv4_SecondaryDNS = SecondaryDNS;

            ret = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, terminal);
            if (ret != 0)
            {
                Utility.ShowDebugMsg("SQLite Update error(" + ret.ToString() + ")");
                return ret;
            }
            return ret;
        }


        /// <summary>
        /// Resets the iterator and hands the event to the worker through StartThread. It always
        /// returns true. Results arrive later through the event's callback, from AnsFirmwareUpdate.
        /// </summary>
        public bool FirmUp(ReqFirmUpEvent ev)
        {
            ObjListIter.Reset();

            StartThread(ev);

            return true;
        }

        /// <summary>
        /// Sends RunResetSys to each MAC in turn. MACs unknown to ObjList are skipped without being
        /// marked failed. The result is true only when FaildMacList ends empty, and false also when
        /// the connection check fails.
        /// </summary>
        virtual public bool ResetSys(List<String> mac_list, ProgressBar pBar)
        {
            AbstractHDPLCCmd cmd;
            HDPLCMngPLCTerminal term;
            bool ret = true;

            FaildMacList.Clear();

            if (!ObjRunner.RequestGetConnectedMac().IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }
            foreach (String mac in mac_list)
            {
                // ret is reset for every MAC so a previous terminal's failure does not mark this
                // one.
                ret = true;

                if (pBar != null)
                {
                    pBar.Value++;
                    pBar.Update();
                }

                term = ObjList.GetTerminalInfo(mac);
                if (term == null)
                {
                    continue;
                }


                ObjRunner.SetSendParam(mac);
                ObjRunner.SetBuildInfo(term.GetBuildInfo());
                cmd = ObjRunner.RunResetSys();
                if (!cmd.IsValid())
                {
                    ret = false;
                }
                if (!ret)
                {
                    FaildMacList.Add((String)mac.Clone());
                }
            }
            if (FaildMacList.Count == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restores defaults one MAC at a time. With with_reset, the requested reset mode is used,
        /// adjusted per terminal. Without it, the plain initialisation is sent. Unknown MACs are
        /// skipped silently. The result is true only if no MAC failed.
        /// </summary>
        virtual public bool InitialDefault(List<String> mac_list, HDPLCCmdInitialDefaultWithReset.INITALMODE resetmode, bool with_reset, ProgressBar pBar)
        {
            AbstractHDPLCCmd cmd;

            FaildMacList.Clear();
            HDPLCMngPLCTerminal obj;

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }
            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }
            foreach (String mac in mac_list)
            {
                if (pBar != null)
                {
                    pBar.Value++;
                    pBar.Update();
                }
                obj = ObjList.GetTerminalInfo(mac);
                if(obj == null)
                {
                    continue;
                }
                ObjRunner.SetSendParam(mac);
                ObjRunner.SetBuildInfo(obj.GetBuildInfo());
                if (with_reset)
                {
                    // A terminal with MultihopFunction 0 cannot take E4, so COMPLETE is sent
                    // instead. The change applies to this terminal only.
                    HDPLCCmdInitialDefaultWithReset.INITALMODE termmode = resetmode;
                    if(obj.MultihopFunction==0 && termmode == HDPLCCmdInitialDefaultWithReset.INITALMODE.E4)
                    {
                        termmode = HDPLCCmdInitialDefaultWithReset.INITALMODE.COMPLETE;
                    }
                    cmd = ObjRunner.RunInitialDefaultWithReset(termmode);
                    // When the with-reset command fails the firmware version check, the plain
                    // RunInitialDefault is sent instead, and its result decides success for this
                    // MAC.
                    if (!cmd.IsValidFirmVersion())
                    {
                        cmd = ObjRunner.RunInitialDefault();
                    }
                }
                else
                {
                    cmd = ObjRunner.RunInitialDefault();
                }
                if (!cmd.IsValid())
                {
                    FaildMacList.Add(mac);
                }
            }
            if (FaildMacList.Count == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the extended initialisation, with the with_reset flag and the init_areaInfo mask,
        /// to each known MAC in turn. Unknown MACs are skipped. The result is true only when no MAC
        /// failed.
        /// </summary>
        virtual public bool InitialDefaultExt(List<String> mac_list, UInt32 init_areaInfo, bool with_reset, ProgressBar pBar)
        {
            AbstractHDPLCCmd cmd;
            
            FaildMacList.Clear();
            HDPLCMngPLCTerminal obj;
            
            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }
            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }
            foreach (String mac in mac_list)
            {
                if (pBar != null)
                {
                    pBar.Value++;
                    pBar.Update();
                }
                obj = ObjList.GetTerminalInfo(mac);
                if(obj == null)
                {
                    continue;
                }
                ObjRunner.SetSendParam(mac);
                ObjRunner.SetBuildInfo(obj.GetBuildInfo());
                cmd = ObjRunner.RunInitialDefaultExt(with_reset, init_areaInfo);
                if (!cmd.IsValid())
                {
                    FaildMacList.Add(mac);
                }
            }
            if (FaildMacList.Count == 0)
            {
                return true;
            }
            return false;
        }

        //------ パフォーマンス改善を行う関数
        virtual public bool InitialDefaultPara(List<String> mac_list, HDPLCCmdInitialDefaultWithReset.INITALMODE resetmode, bool with_reset, ProgressBar pBar)
        {
            // Batched form of InitialDefault. One command covers each batch, using the first
            // terminal's build info. The E4 adjustment and the fallback to plain initialisation
            // both apply to the whole batch at once. Replies are then checked per index.
            HDPLCMngPLCTerminal term;
            AbstractHDPLCCmd cmd;

            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> targetmaclist = new List<String>();

            FaildMacList.Clear();

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }
            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }

            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(mac_list);

            while (true)
            {
                term_list = ObjListIter.MacListOrderTerminalList(maxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }

                targetmaclist = ObjList.ToMacList(term_list);

                term = term_list[0];
                ObjRunner.SetSendParam(targetmaclist);
                ObjRunner.SetBuildInfo(term_list[0].GetBuildInfo());

                if (with_reset)
                {
                    // The E4-to-COMPLETE decision is made from the first terminal of the batch
                    // only, and applies to this batch only.
                    HDPLCCmdInitialDefaultWithReset.INITALMODE batchmode = resetmode;
                    if (term.MultihopFunction == 0 && batchmode ==  HDPLCCmdInitialDefaultWithReset.INITALMODE.E4)
                    {
                        batchmode = HDPLCCmdInitialDefaultWithReset.INITALMODE.COMPLETE;
                    }

                    cmd = ObjRunner.RunInitialDefaultWithReset(batchmode);
                    // A firmware version rejection leads to plain initialisation for the entire
                    // batch, not just for the terminals that rejected it.
                    if (!cmd.IsValidFirmVersion())
                    {
                        cmd = ObjRunner.RunInitialDefault();
                    }
                }
                else
                {
                    cmd = ObjRunner.RunInitialDefault();
                }


                 // Each reply is unpacked by index into the same cmd object before IsValid is
                 // read, and targetmaclist[i] names the matching terminal.
                 for (int i = 0; i < term_list.Count; i++)
                 {
                     ObjRunner.UnpackReadData(cmd, i);
                     if (!cmd.IsValid())
                     {
                         FaildMacList.Add((String)targetmaclist[i].Clone());
                     }
                 }

                if (pBar != null)
                {
                    pBar.Value += targetmaclist.Count;
                    pBar.Update();
                }
            }
            
            if (FaildMacList.Count == 0)
            {
                return true;
            }
            return false;
        }

        //------ パフォーマンス改善を行う関数
        virtual public bool InitialDefaultParaExt(List<String> mac_list, UInt32 init_areaInfo, bool with_reset, ProgressBar pBar)
        {
            // Batched form of InitialDefaultExt. One extended initialisation command is sent per
            // batch with the first terminal's build info, and failures are collected per index.
            // The result is true only if no MAC failed.
            HDPLCMngPLCTerminal term;
            AbstractHDPLCCmd cmd;

            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> targetmaclist = new List<String>();

            FaildMacList.Clear();

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return false;
            }
            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }

            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(mac_list);

            while (true)
            {
                term_list = ObjListIter.MacListOrderTerminalList(maxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }

                targetmaclist = ObjList.ToMacList(term_list);

                term = term_list[0];
                ObjRunner.SetSendParam(targetmaclist);
                ObjRunner.SetBuildInfo(term_list[0].GetBuildInfo());

                cmd = ObjRunner.RunInitialDefaultExt(with_reset, init_areaInfo);

                 for (int i = 0; i < term_list.Count; i++)
                 {
                     ObjRunner.UnpackReadData(cmd, i);
                     if (!cmd.IsValid())
                     {
                         FaildMacList.Add((String)targetmaclist[i].Clone());
                     }
                 }

                if (pBar != null)
                {
                    pBar.Value += targetmaclist.Count;
                    pBar.Update();
                }
            }

            if (FaildMacList.Count == 0)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Sends three clear commands to each known MAC in turn. All three are sent even after one
        /// fails, and the MAC is marked failed if any of them fails. It returns HDPLCAccess.FAILED
        /// if any MAC failed or the connection check failed, otherwise 0. Unknown MACs are skipped
        /// without being marked.
        /// </summary>
        virtual public int ClearMhpSetting(List<String> mac_list, ProgressBar pBar)
        {
            AbstractHDPLCCmd cmd;
            HDPLCMngPLCTerminal term;
            bool ret = true;

            FaildMacList.Clear();

            if (!ObjRunner.RequestGetConnectedMac().IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return HDPLCAccess.FAILED;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }
            foreach (String mac in mac_list)
            {
                // Reset per MAC so failures do not carry over between terminals.
                ret = true;

                if (pBar != null)
                {
                    pBar.Value++;
                    pBar.Update();
                }

                term = ObjList.GetTerminalInfo(mac);
                if (term == null)
                {
                    continue;
                }


                ObjRunner.SetSendParam(mac);
                ObjRunner.SetBuildInfo(term.GetBuildInfo());
                cmd = ObjRunner.RunClrMHPParam();
                if (!cmd.IsValid())
                {
                    ret = false;
                }
                cmd = ObjRunner.RunClrMHPAuthParam();
                if (!cmd.IsValid())
                {
                    ret = false;
                }
                cmd = ObjRunner.RunClrCONAPPParam();
                if (!cmd.IsValid())
                {
                    ret = false;
                }

                if (!ret)
                {
                    FaildMacList.Add((String)mac.Clone());
                }
            }
            if (FaildMacList.Count != 0)
            {
                return HDPLCAccess.FAILED;
            }
            return 0;
        }

        //------ パフォーマンス改善を行う関数
        virtual public int ClearMhpSettingPara(List<String> mac_list, ProgressBar pBar)
        {
            // Batched form of ClearMhpSetting. The same three clear commands go to each batch.
            // Per-index flags record whether each terminal passed all three before its failure is
            // recorded.
            HDPLCMngPLCTerminal term;
            AbstractHDPLCCmd cmd;
            // Sized to maxparallel, the same limit passed to the iterator, so every batch index
            // fits. The array is reused across batches, which is why each batch sets its used
            // entries back to true first.
            bool[] result = new bool[maxparallel];

            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> targetmaclist = new List<String>();

            FaildMacList.Clear();

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return HDPLCAccess.FAILED;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }

            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(mac_list);

            while (true)
            {
                term_list = ObjListIter.MacListOrderTerminalList(maxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < term_list.Count; i++)
                {
                    result[i] = true;
                }

                targetmaclist = ObjList.ToMacList(term_list);

                term = term_list[0];
                ObjRunner.SetSendParam(targetmaclist);
                ObjRunner.SetBuildInfo(term_list[0].GetBuildInfo());

                // Each of the three commands is unpacked per index. A false from any of them
                // sticks for that terminal until the next batch resets the flags.
                cmd = ObjRunner.RunClrMHPParam();
                for (int i = 0; i < term_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(cmd, i);
                    if (!cmd.IsValid())
                    {
                        result[i] = false;
                    }
                }

                cmd = ObjRunner.RunClrMHPAuthParam();
                for (int i = 0; i < term_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(cmd, i);
                    if (!cmd.IsValid())
                    {
                        result[i] = false;
                    }
                }

                cmd = ObjRunner.RunClrCONAPPParam();
                for (int i = 0; i < term_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(cmd, i);
                    if (!cmd.IsValid())
                    {
                        result[i] = false;
                    }
                }

                for (int i = 0; i < term_list.Count; i++)
                {

                    if (!result[i])
                    {
                        FaildMacList.Add((String)targetmaclist[i].Clone());
                    }
                }


                if (pBar != null)
                {
                    pBar.Value += targetmaclist.Count;
                    pBar.Update();
                }
            }


            if (FaildMacList.Count != 0)
            {
                return HDPLCAccess.FAILED;
            }
            return 0;
        }


        /// <summary>
        /// Sends RunClearExttuneInfo to each known MAC in turn. When the firmware version check
        /// fails, the same command is sent once more and the second result decides. Failures are
        /// reported only through the return value, FAILED or 0. FaildMacList gets entries only when
        /// the connection check fails.
        /// </summary>
        virtual public int ClearExtendedTuningSetting(List<String> mac_list, ProgressBar pBar)
        {
            HDPLCMngPLCTerminal term;
            HDPLCCmdClrExttuneInfo cmd = null;

            FaildMacList.Clear();

            if (!ObjRunner.RequestGetConnectedMac().IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return HDPLCAccess.FAILED;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }
            // Set once before the loop and only ever turned false, so a single failed terminal
            // anywhere makes the whole call return FAILED.
            bool ret = true;
            foreach (String mac in mac_list)
            {
                if (pBar != null)
                {
                    pBar.Value++;
                    pBar.Update();
                }

                term = ObjList.GetTerminalInfo(mac);
                if (term == null)
                {
                    continue;
                }


                ObjRunner.SetSendParam(mac);
                ObjRunner.SetBuildInfo(term.GetBuildInfo());
                cmd = ObjRunner.RunClearExttuneInfo();
                if (!cmd.IsValidFirmVersion())
                {
                    cmd = ObjRunner.RunClearExttuneInfo();
                }
                if (!cmd.IsValid())
                {
                    ret = false;
                }
            }

            if (!ret)
            {
                return HDPLCAccess.FAILED;
            }

            return 0;
        }

        //------ パフォーマンス改善を行う関数
        virtual public int ClearExtendedTuningSettingPara(List<String> mac_list, ProgressBar pBar)
        {
            // Batched form of ClearExtendedTuningSetting, with the same second attempt after a
            // version rejection. Unlike the single form, it records each failed MAC in
            // FaildMacList. It returns FAILED if any MAC failed.
            HDPLCMngPLCTerminal term;
            AbstractHDPLCCmd cmd;
            // Sized to the batch limit and reset to true at the start of each batch, as in
            // ClearMhpSettingPara.
            bool[] result = new bool[maxparallel];

            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> targetmaclist = new List<String>();

            FaildMacList.Clear();

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                FaildMacList = new List<String>(mac_list);
                return HDPLCAccess.FAILED;
            }

            if (pBar != null)
            {
                pBar.Maximum = mac_list.Count;
                pBar.Value = 0;
            }

            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(mac_list);

            while (true)
            {
                term_list = ObjListIter.MacListOrderTerminalList(maxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < term_list.Count; i++)
                {
                    result[i] = true;
                }

                targetmaclist = ObjList.ToMacList(term_list);

                term = term_list[0];
                ObjRunner.SetSendParam(targetmaclist);
                ObjRunner.SetBuildInfo(term_list[0].GetBuildInfo());

                cmd = ObjRunner.RunClearExttuneInfo();
                if (!cmd.IsValidFirmVersion())
                {
                    cmd = ObjRunner.RunClearExttuneInfo();
                }

                for (int i = 0; i < term_list.Count; i++)
                {
                    ObjRunner.UnpackReadData(cmd, i);
                    if (!cmd.IsValid())
                    {
                        result[i] = false;
                    }
                }

                for (int i = 0; i < term_list.Count; i++)
                {

                    if (!result[i])
                    {
                        FaildMacList.Add((String)targetmaclist[i].Clone());
                    }
                }


                if (pBar != null)
                {
                    pBar.Value += targetmaclist.Count;
                    pBar.Update();
                }
            }


            if (FaildMacList.Count != 0)
            {
                return HDPLCAccess.FAILED;
            }
            return 0;
        }

        /// <summary>
        /// Starts easy setup on one terminal. It returns SendResult when the connection check or
        /// the send fails, FAILED when the MAC is unknown, and 0 on success. The calling thread
        /// then blocks for 3000 ms before the method returns.
        /// </summary>
        virtual public int StartEasySetup(String mac)
        {
            HDPLCMngPLCTerminal term;
            AbstractHDPLCCmd cmd;

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }
            term = ObjList.GetTerminalInfo(mac);
            if (term == null)
            {
                return HDPLCAccess.FAILED;
            }

            ObjRunner.SetSendParam(mac);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());
            cmd = ObjRunner.RunStartEasySetup();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }
            Thread.Sleep(3000);
            return 0;
        }
        /// <summary>
        /// Removes a terminal from its master's registration in four steps, each stopping the
        /// sequence on failure and returning that command's SendResult. First it reads the
        /// terminal's individual key hash. It then has the master delete the entry for this MAC and
        /// hash, restores the terminal to defaults, and finally resets the master. A failure
        /// partway leaves the later steps undone.
        /// </summary>
        virtual public int RemoveTerminal(String mac)
        {
            HDPLCMngPLCTerminal term;
            HDPLCMngPLCTerminal master;
            AbstractHDPLCCmd cmd;
            UInt32 hash = 0;

            cmd = ObjRunner.RequestGetConnectedMac();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }

            term = ObjList.GetTerminalInfo(mac);
            if (term == null)
            {
                return HDPLCAccess.FAILED;
            }
            // The master is found through the terminal's MasterMac, so both the terminal and its
            // master must be present in ObjList or FAILED is returned before anything is sent.
            master = ObjList.GetTerminalInfo(term.MasterMac);
            if (master == null)
            {
                return HDPLCAccess.FAILED;
            }

            ObjRunner.SetSendParam(mac);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());
            // The hash is read from the terminal itself and then passed to the master's delete
            // command, which is sent to a different target after the runner is repointed below.
            HDPLCCmdGetFlashIndividualKey cmd1 = ObjRunner.RunGetFlashIndividualKey();
            if (!cmd1.IsValid())
            {
                return cmd1.SendResult;
            }
            hash = cmd1.Hash;
            
            ObjRunner.SetSendParam(term.MasterMac);
            ObjRunner.SetBuildInfo(master.GetBuildInfo());
            cmd = ObjRunner.RunDelFlashTermInfo(mac, hash);
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }

            ObjRunner.SetSendParam(mac);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());
            cmd = ObjRunner.RunInitialDefault();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }

            ObjRunner.SetSendParam(term.MasterMac);
            ObjRunner.SetBuildInfo(master.GetBuildInfo());
            cmd = ObjRunner.RunResetSys();
            if (!cmd.IsValid())
            {
                return cmd.SendResult;
            }

            // After the master reset command succeeds, the calling thread blocks for 3000 ms
            // before 0 is returned.
            Thread.Sleep(3000);
            return 0;
        }

        /// <summary>
        /// Replaces the terminal list and builds a new iterator over it. It must precede
        /// GET_MAX_ITEM and every batched, firmware or lookup call.
        /// </summary>
        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            ObjList = obj;
            ObjListIter = new HDPLCMngPLCTerminalListIterator(obj);
        }



        /// <summary>
        /// Stores the shared runner that every command goes through. Nothing can be sent before
        /// this call.
        /// </summary>
        public void NotifyRunner(HDPLCCommandRunner obj)
        {
            ObjRunner = obj;
        }

        public int GetFaildMacListCount()
        {
            return FaildMacList.Count;
        }
        /// <summary>
        /// Returns a copy, so callers cannot change the internal list through it.
        /// </summary>
        public List<String> GetFaildMacList()
        {
            return new List<String>(FaildMacList);
        }
        /// <summary>
        /// Stores the caller's list object itself, not a copy. The next bulk call's Clear therefore
        /// empties that same list, and later failures are added to it.
        /// </summary>
        public void SetFaildMacList(List<String> failedmaclist)
        {
            this.FaildMacList = failedmaclist;
        }


        /// <summary>
        /// Sends a firmware image to the requested MACs batch by batch. The results are
        /// accumulated, and the callback is invoked after each batch with the accumulated results
        /// and a running percentage. A final call then passes 100 and fin true.
        /// </summary>
        private void RunFirmUpdate(AbstractEventArgs ev)
        {
            ReqFirmUpEvent rev = (ReqFirmUpEvent)ev;
            HDPLCMngPLCTerminal term = null;
            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> mac_list = new List<String>();
            List<int> rst_list = new List<int>();

            List<String> accum_mac_list = new List<String>();
            List<int> accum_rst_list = new List<int>();
            int fwupmaxparallel = maxparallel;

            SuccessRateNum = 0;

            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(rev.MacList);
            // Over Ether with remote targets, the batch is a quarter of maxparallel, so the
            // default of 20 gives 5. Over Ether with local-only commands it stays at maxparallel.
            // Every other send mode updates one terminal at a time.
            if (ObjRunner._SendMode == HDPLCAccess.SendMode.SendMode_Ether)
            {
                if (!ObjRunner.GetIsOnlyLocalCommand())
                {
                    fwupmaxparallel = maxparallel / 4;
                }
            }
            else
            {
                fwupmaxparallel = 1;
            }
            while (true)
            {
                term_list = ObjListIter.MacListOrderTerminalList(fwupmaxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }
                // The first terminal's ActiveFirmVer is passed as firm_version for the whole
                // batch.
                term = term_list[0];
                mac_list = ObjList.ToMacList(term_list);

                rst_list = SendFirmwareUpdate(rev.type, term_list, mac_list, term.ActiveFirmVer, rev.Buf);
                foreach (String mac in mac_list)
                {
                    accum_mac_list.Add(mac);
                }
                foreach (int rst in rst_list)
                {
                    accum_rst_list.Add(rst);
                }
                // Each batch adds its share in whole percent, with integer division. For 3 MACs in
                // batches of 1, each adds 100/3 = 33, so the running value ends at 99 and the
                // final call below passes 100.
                SuccessRateNum += term_list.Count * 100 / rev.MacList.Count;

                // The callback receives the accumulated MACs and results so far, not only the
                // latest batch's.
                AnsFirmwareUpdate(rev, accum_mac_list, accum_rst_list, SuccessRateNum, false);
            }

            // Sent even when no batch ran, for example with an empty MAC list, and then carries no
            // results.
            AnsFirmwareUpdate(rev, accum_mac_list, accum_rst_list, 100, true);
        }

        /// <summary>
        /// Bootloader counterpart of RunFirmUpdate, with the same batch sizing, accumulation and
        /// callbacks. Each batch is written first and then checked by reading the version back from
        /// flash.
        /// </summary>
        private void RunBootloader(AbstractEventArgs ev)
        {
            ReqFirmUpEvent rev = (ReqFirmUpEvent)ev;
            HDPLCMngPLCTerminal term = null;
            List<HDPLCMngPLCTerminal> term_list = new List<HDPLCMngPLCTerminal>();
            List<String> mac_list = new List<String>();
            List<int> rst_list = new List<int>();

            List<String> accum_mac_list = new List<String>();
            List<int> accum_rst_list = new List<int>();
            int fwupmaxparallel = maxparallel;


            SuccessRateNum = 0;

            ObjListIter.Reset();
            ObjListIter.SetTergetMacList(rev.MacList);
            if (ObjRunner._SendMode == HDPLCAccess.SendMode.SendMode_Ether)
            {
                if (!ObjRunner.GetIsOnlyLocalCommand())
                {
                    fwupmaxparallel = maxparallel / 4;
                }
            }
            else
            {
                fwupmaxparallel = 1;
            }
            while (true)
            {
                term_list = ObjListIter.MacListOrderTerminalList(fwupmaxparallel);
                if (term_list.Count == 0)
                {
                    break;
                }
                term = term_list[0];
                mac_list = ObjList.ToMacList(term_list);

                // The write results and the verification results are both one entry per terminal
                // of term_list, so they can be merged index by index below.
                List<int> rst_list_tmp = SendBootloaderUpdate(rev.type, term_list, mac_list, term.ActiveFirmVer, rev.Buf);
                rst_list = SendBootloaderUpdateVerification(term_list, mac_list, term.ActiveFirmVer, rev.Buf);


                foreach (String mac in mac_list)
                {
                    accum_mac_list.Add(mac);
                }
                for (int i=0;i<rst_list.Count;i++)
                {
                    // The two results are combined with OR, so the entry is 0 only when both the
                    // write and the verification returned 0.
                    accum_rst_list.Add(rst_list[i] | rst_list_tmp[i]);
                }
                SuccessRateNum += term_list.Count * 100 / rev.MacList.Count;
                
                AnsFirmwareUpdate(rev, accum_mac_list, accum_rst_list, SuccessRateNum, false);
            }
            AnsFirmwareUpdate(rev, accum_mac_list, accum_rst_list, 100, true);

        }

        /// <summary>
        /// The job type chooses the path. FIRMWARE_BCP, FIRMWARE_EXT, FIRMWARE_TH and
        /// FIRMWARE_SIGNATURE go to the firmware update, and every other type goes to the
        /// bootloader update.
        /// </summary>
        protected override void Run(AbstractEventArgs ev)
        {
            ReqFirmUpEvent rev = (ReqFirmUpEvent)ev;

            if (rev.type == FIRMTYPE.FIRMWARE_BCP || rev.type == FIRMTYPE.FIRMWARE_EXT || rev.type == FIRMTYPE.FIRMWARE_TH || rev.type == FIRMTYPE.FIRMWARE_SIGNATURE)
            {
                RunFirmUpdate(ev);
            }
            else
            {
                RunBootloader(ev);
            }

            return;
        }

        /// <summary>
        /// Sends one firmware command to the batch and records 0 or FAILED per terminal from the
        /// write replies. It then reads image versions from the batch, saves each terminal's new
        /// version data, and compares it with the version text embedded in the image. The result
        /// list matches term_list by index.
        /// </summary>
        protected List<int> SendFirmwareUpdate(FIRMTYPE type, List<HDPLCMngPLCTerminal> term_list, List<String> mac_list, String firm_version, byte[] data)
        {
            HDPLCMngPLCTerminal term = null;
            AbstractHDPLCCmd cmd;
            List<int> rst_list = new List<int>();

            int ret;
            int i;
            int errcnt;

            String imginfo_str = String.Empty;
            // Only data longer than 112 bytes whose first byte is not 0x02 yields the expected
            // version text, taken from bytes 48 to 79, 80 to 91 and 92 to 99. Otherwise the text
            // stays empty and the comparison further down is skipped.
            if(data!=null && data.Length > 112 && data[0]!=0x02)
            {
                imginfo_str = Utility.Byte2Str(data, 48, 32);
                imginfo_str += Utility.Byte2Str(data, 80, 12);
                imginfo_str += Utility.Byte2Str(data, 92, 8);
            }

            cmd = ObjRunner.RequestGetConnectedMac();
            term = term_list[0];
            ObjRunner.SetSendParam(mac_list);
            ObjRunner.SetBuildInfo(term_list[0].GetBuildInfo());

            // The command chosen follows the job type: TH, EXT and SIGNATURE each have their own
            // call, and every other firmware type uses RunUpdateFirmware.
            if (type == FIRMTYPE.FIRMWARE_TH)
            {
                cmd = ObjRunner.RunUpdateFirmwareTh(data);
            }
            else if (type == FIRMTYPE.FIRMWARE_EXT)
            {
                cmd = ObjRunner.RunUpdateFirmwareExt(data);
            }
            else if (type == FIRMTYPE.FIRMWARE_SIGNATURE)
            {
                cmd = ObjRunner.RunUpdateFirmwareSignature(data);
            }
            else
            {
                cmd = ObjRunner.RunUpdateFirmware(data, 1);
            }
            errcnt = 0;
            for (i = 0; i < term_list.Count; i++)
            {
                ObjRunner.UnpackReadData(cmd, i);
                if (cmd.IsValid())
                {
                    rst_list.Add(0);
                }
                else
                {
                    rst_list.Add(HDPLCAccess.FAILED);
                    errcnt++;
                }
            }

            // If the version query fails as a whole, the write results are returned as they stand,
            // with no version check or database update for any terminal.
            cmd = ObjRunner.RunGetImgversionPara();
            if (!cmd.IsValid())
            {
                return rst_list;
            }
            for (i = 0; i < term_list.Count; i++)
            {
                ObjRunner.UnpackReadData(cmd, i);
                if (!cmd.IsValid())
                {
                    // A terminal whose version reply is invalid is marked failed even if its write
                    // succeeded, and its stored data is not refreshed.
                    rst_list[i] = rst_list[i] | HDPLCAccess.FAILED;
                    continue;
                }

                term = term_list[i];
                // The terminal object is refreshed from the version reply and saved. A database
                // error is only logged and does not count as an update failure.
                term.SetObj((HDPLCCmdGetImgversion)cmd);
                ret = ObjDB.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term);
                if (ret != 0)
                {
                    Utility.ShowDebugMsg("SQLite Update error(" + ret.ToString() + ")");
                }

                if(imginfo_str != string.Empty)
                {
                    // The reply's version, date and time strings are joined and must equal the
                    // text taken from the image for the terminal to keep a 0 result.
                    String imgverstr = ((HDPLCCmdGetImgversion)cmd).PrimaryFirmVersion.ToString() + ((HDPLCCmdGetImgversion)cmd).PrimaryFirmDate.ToString() + ((HDPLCCmdGetImgversion)cmd).PrimaryFirmTime.ToString();
                    if(imginfo_str == imgverstr)
                    {
                        // An OR with 0 leaves the entry as it was, so a write failure already
                        // recorded still stands.
                        rst_list[i] = rst_list[i] | 0;
                    }
                    else
                    {
                        rst_list[i] = rst_list[i] | HDPLCAccess.FAILED;
                    }
                }
            }

            return rst_list;
        }

        /// <summary>
        /// Sends one bootloader command, the signature variant for BOOTLOADER_SIGNATURE and the
        /// plain one otherwise, to the whole batch. It returns 0 or FAILED per terminal from the
        /// unpacked replies, in term_list order.
        /// </summary>
        protected List<int> SendBootloaderUpdate(FIRMTYPE type, List<HDPLCMngPLCTerminal> term_list, List<String> mac_list, String firm_version, byte[] data)
        {
            AbstractHDPLCCmd cmd;
            List<int> rst_list = new List<int>();
              
            cmd = ObjRunner.RequestGetConnectedMac();
            ObjRunner.SetSendParam(mac_list);
            ObjRunner.SetBuildInfo(term_list[0].GetBuildInfo());
            if (type == FIRMTYPE.BOOTLOADER_SIGNATURE)
            {
                cmd = ObjRunner.RunUpdateBootloaderSignature(data);
            }
            else
            {
                cmd = ObjRunner.RunUpdateBootloader(data);
            }
            for (int i = 0; i < term_list.Count; i++)
            {
                ObjRunner.UnpackReadData(cmd, i);
                if (cmd.IsValid())
                {
                    rst_list.Add(0);
                }
                else
                {
                    rst_list.Add(HDPLCAccess.FAILED);
                }
            }                        
            return rst_list;
        }

        /// <summary>
        /// Every terminal starts as FAILED. In up to three passes, 100 ms apart, each still-failed
        /// terminal has 32 bytes read from flash at address and compared with the image's 32 bytes
        /// at the same offset. A match sets the entry to 0. errcnt counts comparisons, matched or
        /// not, and ends the passes once it reaches the batch size. For 3 readable terminals, one
        /// pass is enough even if none match.
        /// </summary>
        protected List<int> SendBootloaderUpdateVerification(List<HDPLCMngPLCTerminal> term_list, List<String> mac_list, String firm_version, byte[] data)
        {
            List<int> rst_list = new List<int>();
            int i;
            int j;
            int errcnt = 0;
            String rcv_ver_str = String.Empty;
            String ver_str = "";
            // The read offset is 0x0e20, or 0x30 when the batch's first terminal reports IsBCP2.
            // The same offset is used both in the image and on the devices.
            int address = 0x0e20;
            if (term_list[0].IsBCP2())
            {
                address = 0x30;
            }

            // When the data is null or not longer than the offset, the expected text stays empty.
            // No comparison is then made, and every entry stays FAILED after all three passes.
            if (data != null && data.Length > address)
            {
                rcv_ver_str = Utility.Byte2Str(data, address, 32);
            }

            for (i = 0; i < term_list.Count; i++)
            {
                rst_list.Add(HDPLCAccess.FAILED);
            }

            for (j = 0; j < 3; j++)
            {
                for (i = 0; i < term_list.Count; i++)
                {
                    if (rst_list[i] == HDPLCAccess.FAILED)
                    {
                        if (term_list[i].IsBCP2())
                        {
                            ver_str = GetVersionFromFlash(mac_list[i], address);
                        }
                        else
                        {
                            ver_str = GetVersionFromFlash(mac_list[i], address);
                        }
                        if (ver_str != "" && rcv_ver_str != String.Empty)
                        {
                            if (rcv_ver_str == ver_str)
                            {
                                rst_list[i] = 0;
                            }
                            errcnt++;
                        }
                    }
                }
                if (errcnt >= mac_list.Count)
                {
                    break;
                }
                Thread.Sleep(100);
            }

            return rst_list;
        }

        /// <summary>
        /// Reads memory at addr from one terminal and returns its first 32 bytes as text. It
        /// returns an empty string when the reply has no valid data or fewer than 32 bytes. The MAC
        /// must be in ObjList because its build info is dereferenced.
        /// </summary>
        protected String GetVersionFromFlash(String mac, int addr)
        {
            HDPLCMngPLCTerminal term;
            HDPLCCmdReadMem cmd;
            String ret = "";


            term = ObjList.GetTerminalInfo(mac);
            ObjRunner.SetSendParam(mac);
            ObjRunner.SetBuildInfo(term.GetBuildInfo());

            cmd = ObjRunner.RunReadMem(addr);
            ObjRunner.UnpackReadData(cmd, 0);

            if (!cmd.HasValidData())
            {
                return "";
            }
            if (cmd.data.Length >= 32)
            {
                ret = Utility.Byte2Str(cmd.data, 0, 32);
            }

            return ret;
        }

        /// <summary>
        /// Builds the answer event sent to the requester. MacList is the full requested list, and
        /// RstList follows the requested order, using the accumulated results matched by MAC.
        /// </summary>
        protected void AnsFirmwareUpdate(ReqFirmUpEvent req_ev, List<String> mac_list, List<int> rslt_list, int success_rate_num, bool fin)
        {
            AnsFirmUpEvent ev = new AnsFirmUpEvent();

            int i;

            int cnt = 0;


            ev.MacList = req_ev.MacList;
            ev.RstList = new List<int>();
            ev.SuccessRateNum = success_rate_num;
            ev.Fin = fin;

            foreach (String mac in req_ev.MacList)
            {
                for (i = 0; i < mac_list.Count; i++)
                {
                    // Setting i to -1 marks the MAC as found, so the check below does not add the
                    // -1 placeholder. The break ends the search before the loop would increment i.
                    if (mac_list[i] == mac)
                    {
                        ev.RstList.Add(rslt_list[i]);
                        i = -1;
                        cnt++;
                        break;
                    }
                }
                // Once every accumulated result has been placed, the walk stops, so requested MACs
                // after that point get no entry. With A, B, C requested and only B done so far,
                // RstList becomes -1 for A and B's result, and C is left out.
                if (cnt >= mac_list.Count)
                {
                    break;
                }
                if (i != -1)
                {
                    // A requested MAC with no accumulated result yet, met before the walk stops,
                    // gets -1 in its position.
                    ev.RstList.Add(-1);
                }
            }


            // The callback is called directly from this method. Without one, the answer event is
            // built and then dropped.
            if (req_ev.CallBack != null)
            {
                req_ev.CallBack(ev);
            }

        }
    }
}
