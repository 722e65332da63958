/*
 * Reads the serial interface settings stored in device flash on builds where Build.IsE4() holds.
 * It sends four zero bytes and decodes a result code plus four one-byte settings from an 8-byte
 * reply.
 */
namespace HDPLC_CMD
{
    public class HDPLCCmdGetFlashSerialIF : AbstractHDPLCCmd
    {
        protected const int CMD_LEN_8 = 8;

        public int Result = -1;
        public int Baudrate = -1;
        public int Parity = -1;
        public int StopBit = -1;
        public int DataBit = -1;

        public HDPLCCmdGetFlashSerialIF(string mac, hdplcmnt.BuildInfo build_info) : base(VCID_IDX.GET_FLASH_SERIALIF, mac, build_info)
        {

        }

        public override byte[] PackWriteData()
        {
            byte[] rand_data = new byte[4];
            rand_data[0] = 0;
            rand_data[1] = 0;
            rand_data[2] = 0;
            rand_data[3] = 0;

            return rand_data;
        }

        public override bool UnpackReadData(byte[] read_data)
        {
            // The accepted length comes from GetParamSize, so it is 8 here and would follow any
            // override in a derived class.
            int cmdLen = this.GetParamSize();

            if (read_data == null || read_data.Length != cmdLen)
            {
                return false;
            }

            int index = 0;

            Result = read_data[index++];
            // Baudrate is a single raw byte from 0 to 255, not a value in bits per second.
            Baudrate = read_data[index++];
            // On the wire, data bits are byte 2, parity byte 3 and stop bits byte 4, which differs
            // from the order the fields are declared in; bytes 5 to 7 are not read.
            DataBit = read_data[index++];
            Parity = read_data[index++];
            StopBit = read_data[index++];

            return true;
        }

        public override int GetResult()
        {
            return Result;
        }

        /// <summary>
        /// パラメータ書き込みでの戻り値を返す。
        /// パラメータ書き込みでは複数項目あるため、コマンド関数毎のサイズを返却する。
        /// </summary>
        /// <returns></returns>
        public override int GetParamSize(byte[] read_data = null)
        {
            return CMD_LEN_8;
        }

        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }

    }
}
