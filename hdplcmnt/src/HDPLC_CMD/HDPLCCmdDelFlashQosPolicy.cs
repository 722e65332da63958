/*
 * Deletes a QoS policy stored in flash by sending its ID as four little-endian bytes. The first
 * byte of an exactly 4-byte reply is taken as Result, and any firmware is accepted.
 */
using System;
using hdplcmnt;


namespace HDPLC_CMD
{
    public class HDPLCCmdDelFlashQosPolicy : AbstractHDPLCCmd
    {
        public int Result = -1;

        /// <summary>
        /// Set by the constructor and read only when the request is packed.
        /// </summary>
        public int QosPolicyID;
        protected const int CMD_LEN = 4;
        //*
        //* コンストラクタ
        //*
        public HDPLCCmdDelFlashQosPolicy(
        String mac, BuildInfo build_info, int policyID)
                : base(VCID_IDX.DEL_FLASH_QOS_POLICY, mac, build_info)
        {
            QosPolicyID = policyID;
        }


        public override byte[] PackWriteData()
        {
            int value;

            value = QosPolicyID;

            // The lowest byte goes first. ID 258 becomes 02 01 00 00, and -1 becomes FF FF FF FF
            // because the shifts work on the two's-complement value.
            byte[] wdata = {(byte)((value & 0xFF)),
                            (byte)((value >> 8) & 0xFF),
                            (byte)((value >> 16) & 0xFF),
                            (byte)((value >> 24) & 0xFF)
                            };
            byte[] write_data = new byte[wdata.Length];
            Array.Copy(wdata, write_data, wdata.Length);

            return write_data;
        }


        public override bool UnpackReadData(byte[] read_data)
        {
            if (read_data == null || (read_data.Length != CMD_LEN))
            {
                return false;
            }

            int idx = 0;
            Result = ((int)read_data[idx++]);

            return true;
        }
        //*
        //* Resultの値を返却
        //*
        public override int
        GetResult()
        {
            return Result;
        }
        public override bool IsValidFirmVersion()
        {
            return true;
        }

        //*
        //* パラメータサイズを返却する
        //*
        public override int GetParamSize(byte[] read_data = null)
        {
            // Fixed at 4, the same as the accepted reply length, whatever array is passed.
            return CMD_LEN;
        }
    }
}
