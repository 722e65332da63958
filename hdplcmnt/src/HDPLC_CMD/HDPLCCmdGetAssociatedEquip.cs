/*
 * Fetches the MAC addresses of equipment associated with the device. When Build.IsMultiHop or
 * Build.IsMultiHopE4 holds, the request can be paged with a request type and start number, and the
 * reply reports its start and the total. On other builds the constructor forces a single request
 * from 0, and the reply has no paging fields. Each reply has an 8-byte header followed by 6-byte
 * entries, which become colon-separated hex strings in MacList.
 */
using System;
using System.Collections.Generic;
using hdplcmnt;

namespace HDPLC_CMD
{
    public class HDPLCCmdGetAssociatedEquip : AbstractHDPLCCmd
    {
        public int Result = -1;

        public int ReqType;
        public int StartNum;
        public int AssociateNum;
        public List<String> MacList;

        protected const int CMD_LEN = 8;

        /// <summary>
        /// Upper bound of 1440 reply bytes; with the 8-byte header, that admits at most 238
        /// entries.
        /// </summary>
        protected const int CMD_LEN_MAX = 6 * 240;

        protected const int MAC_LEN = 6;
        protected const int ASC_NUM_IDX = 4;

        public int AnsStartNum = -1;
        public int AnsTotalNum = -1;

        public const int REQ_TYPE_SINGLE = 0;
        public const int REQ_TYPE_MULTI_FIRST = 1;
        public const int REQ_TYPE_MULTI_NEXT = 2;

        public HDPLCCmdGetAssociatedEquip(String mac,
                                          BuildInfo build_info,
                                          int req_type,
                                          int start_num)
            : base(VCID_IDX.GET_ASSOCIATED_EQUIP, mac, build_info)
        {
            ReqType = REQ_TYPE_SINGLE;
            StartNum = 0;
            if (IsValidMultiRequest())
            {
                ReqType = req_type;
                StartNum = start_num;
            }
        }




        public override byte[] PackWriteData()
        {
            byte[] write_data;
            int idx = 0;
            write_data = new byte[4];
            // Byte 0 is the request type and byte 1 is zero. Bytes 2-3 hold the start number, low
            // byte first, so start 300 gives 2C 01.
            write_data[idx++] = (byte)(ReqType & 0xFF);
            write_data[idx++] = 0;
            write_data[idx++] = (byte)(StartNum & 0xFF);
            write_data[idx++] = (byte)((StartNum & 0xFF00) >> 8);
            return write_data;
        }


        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length < CMD_LEN) ||
                (read_data.Length > CMD_LEN_MAX))
            {
                return false;
            }
            // The count in byte 4 must fit in the reply: 3 entries need 8 + 18 = 26 bytes.
            if (CMD_LEN + read_data[ASC_NUM_IDX] * MAC_LEN > read_data.Length)
            {
                return false;
            }
            int idx = 0;
            String mac_str;
            // Reset so that a single-request reply leaves both at -1.
            AnsStartNum = -1;
            AnsTotalNum = -1;
            if (IsValidMultiRequest())
            {
                // Paged layout: byte 0 is the result, bytes 2-3 the start, byte 4 the count and
                // bytes 6-7 the total, each 16-bit value low byte first.
                Result = ((int)read_data[idx++]);
                idx++;
                AnsStartNum = ((int)read_data[idx++]);
                AnsStartNum += ((int)read_data[idx++]) << 8;
                AssociateNum = ((int)read_data[idx++]);
                idx++;
                AnsTotalNum = ((int)read_data[idx++]);
                AnsTotalNum += ((int)read_data[idx++]) << 8;
            }
            else
            {
                // Single layout: byte 0 is the result and byte 4 the count; bytes 1-3 and 5-7 are
                // skipped.
                Result = ((int)read_data[idx++]);
                idx += 3;
                AssociateNum = ((int)read_data[idx++]);
                idx += 3;

            }
            // Replaced on every accepted reply. Entries start at byte 8 in both layouts, and each
            // byte prints as two uppercase hex digits.
            this.MacList = new List<String>();
            for (int i = 0; i < AssociateNum; i++)
            {
                mac_str = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                                (int)(read_data[idx++]),
                                (int)(read_data[idx++]),
                                (int)(read_data[idx++]),
                                (int)(read_data[idx++]),
                                (int)(read_data[idx++]),
                                (int)(read_data[idx++]));
                MacList.Add(mac_str);
            }

            return true;
        }

        //*
        //* Result の値を返却
        //*
        public override int
        GetResult()
        {
            return Result;
        }

        public bool IsValidMultiRequest()
        {
            if (!(Build.IsMultiHop() || Build.IsMultiHopE4()))
            {
                return false;
            }
            return true;
        }
    }
}
