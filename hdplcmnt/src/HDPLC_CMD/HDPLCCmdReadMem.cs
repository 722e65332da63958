/*
 * Reads a block of device memory at a given address. The request carries a 32-bit address plus a
 * 16-bit size and alignment; the defaults are 1024 and 4. The reply echoes address, size and
 * alignment in an 8-byte header, followed by the data. UnpackReadData copies the data into the
 * preallocated data buffer. GetResult has no result byte to return: it reports success only when
 * the echoed address and size match the request.
 */
using hdplcmnt;


namespace HDPLC_CMD
{
    /// <summary>
    /// 端末動作解析用トレースメモリ読み出しコマンド
    /// </summary>
    public class HDPLCCmdReadMem : AbstractHDPLCCmd
    {

        /// <summary>
        /// 読み出し要求メモリアドレス
        /// </summary>
        public int ReqAddr;

        /// <summary>
        /// メモリアドレス
        /// </summary>
        public int ResAddr;

        /// <summary>
        /// 読み出しサイズ
        /// </summary>
        public ushort ResSize;

        /// <summary>
        /// アラインメント
        /// </summary>
        public ushort ResAlign;

        /// <summary>
        /// 読み出しデータ
        /// </summary>
        public byte[] data;

        /// <summary>
        /// 最大データ読み出しサイズ
        /// </summary>
        public ushort ReqSize = DATA_SIZE;

        /// <summary>
        /// 最大データ読み出しアライメント
        /// </summary>
        public ushort ReqAlign = DATA_ALIGN;

        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 1032;

        /// <summary>
        /// 読み出しデータサイズ
        /// </summary>
        protected const ushort DATA_SIZE = 1024;

        /// <summary>
        /// 読み出しデータアライメント
        /// </summary>
        protected const ushort DATA_ALIGN = 4;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdReadMem(string mac, BuildInfo build_info, int addr) : base(VCID_IDX.READ_MEM, mac, build_info)
        {
            // data is allocated once at 1024 bytes, and each unpack overwrites it in place.
            this.ReqAddr = addr;
            this.data = new byte[DATA_SIZE];
        }
        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            // The 8-byte request is little-endian: bytes 0–3 address, 4–5 size, 6–7 alignment.
            // Address 0x12345678 with the default size 1024 gives 78 56 34 12 00 04 04 00.
            byte[] ret = new byte[8];
            int idx = 0;

            ret[idx++] = (byte)(this.ReqAddr & 0xFF);
            ret[idx++] = (byte)((this.ReqAddr & 0xFF00) >> 8);
            ret[idx++] = (byte)((this.ReqAddr & 0xFF0000) >> 16);
            ret[idx++] = (byte)((this.ReqAddr & 0xFF000000) >> 24);
            ret[idx++] = (byte)(this.ReqSize & 0xFF);
            ret[idx++] = (byte)((this.ReqSize & 0xFF00) >> 8);
            ret[idx++] = (byte)(this.ReqAlign & 0xFF);
            ret[idx++] = (byte)((this.ReqAlign & 0xFF00) >> 8);
            return ret;
        }

        /// <summary>
        /// 応答結果取得
        /// </summary>
        /// <param name="read_data">応答データ</param>
        /// <returns>true 応答結果取得 false 応答結果取得 失敗</returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx = 0;
            // The reply must be exactly 1032 bytes, an 8-byte header plus 1024 data bytes,
            // whatever value ReqSize holds.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            idx = 0;
            // The echoed address is rebuilt little-endian. A top byte of 0x80 or more shifts into
            // the sign bit, giving a negative int. That matches how an int address with the same
            // bit pattern is held in ReqAddr.
            this.ResAddr = read_data[idx++];
            this.ResAddr += read_data[idx++] << 8;
            this.ResAddr += read_data[idx++] << 16;
            this.ResAddr += read_data[idx++] << 24;
            this.ResSize = (ushort)read_data[idx++];
            this.ResSize += (ushort)(read_data[idx++] << 8);
            this.ResAlign = (ushort)read_data[idx++];
            this.ResAlign += (ushort)(read_data[idx++] << 8);
            // Copies as many bytes as the reply's size field states, starting at reply offset 8.
            for (int i = 0; i < this.ResSize; i++)
            {
                this.data[i] = read_data[idx++];
            }
            return true;
        }

        /// <summary>
        /// 拡張コマンドが使用できるバイルドか
        /// </summary>
        /// <returns></returns>
        public override bool IsValidFirmVersion()
        {
            return Build.IsE4();
        }

        /// <summary>
        /// 正常にデータが読み出せているか確認する
        /// </summary>
        /// <returns></returns>
        public bool HasValidData()
        {
            // A reply counts as valid only when it echoes both the requested address and the
            // requested size; alignment is not compared.
            return this.ResAddr == this.ReqAddr && this.ResSize == this.ReqSize;
        }

        /// <summary>
        /// リターンコードを返す
        /// </summary>
        /// <returns></returns>
        public override int GetResult()
        {
            // The outcome comes entirely from the echo check: HDPLCAccess.FAILED on a mismatch, 0
            // otherwise, and FAILED before any reply is unpacked unless ReqAddr is 0.
            if (!this.HasValidData())
            {
                return HDPLC_ACCESS.HDPLCAccess.FAILED;
            }
            return 0;
        }
    }
}
