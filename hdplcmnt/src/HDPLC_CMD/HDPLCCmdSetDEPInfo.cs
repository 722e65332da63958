/*
 * Sends retry-count and packet-lifetime settings to an E4 build. The constructor stores three
 * retry counts and three microsecond times. PackWriteData packs them into a 16-byte request: one
 * byte per count and four bytes per time. UnpackReadData stores the first byte of a 4-byte reply
 * as the result, which has a protected setter, so only this class and its subclasses can change
 * it.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// 再送・ライフタイムパラメータ設定コマンド
    /// </summary>
    public class HDPLCCmdSetDEPInfo : AbstractHDPLCCmd
    {

        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// 最大制御再送回数
        /// </summary>
        public int CtrlRetry;
        /// <summary>
        /// 最大データ送信回数
        /// </summary>
        public int DataRetry;
        /// <summary>
        /// 最大DoF/QoF送信回数
        /// </summary>
        public int DofRetry;
        /// <summary>
        /// 制御パケットライフタイム(us)
        /// </summary>
        public ulong CtrlLifetime;
        /// <summary>
        /// データパケットライフタイム(us)
        /// </summary>
        public ulong DataLifetime;
        /// <summary>
        /// データパケット滞在時間(us)
        /// </summary>
        public ulong DataKeeptime;


        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result
        {
            get;
            protected set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetDEPInfo(string mac, BuildInfo buid_info, int ctrl_retry, int data_retry, int dof_retry, ulong ctrl_lifetime, ulong data_lifetime, ulong data_keeptime)
            : base(VCID_IDX.SET_DEP_INFO, mac, buid_info)
        {
            // -1 marks "no reply yet" until UnpackReadData succeeds.
            this.Result = -1;
            this.CtrlRetry = ctrl_retry;
            this.DataRetry = data_retry;
            this.DofRetry = dof_retry;
            this.CtrlLifetime = ctrl_lifetime;
            this.DataLifetime = data_lifetime;
            this.DataKeeptime = data_keeptime;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            // Layout: bytes 0–2 hold the retry counts cut to 8 bits, byte 3 is zero, and the three
            // times sit at offsets 4, 8 and 12.
            byte[] data = new byte[16];
            int idx = 0;
            data[idx++] = (byte)this.CtrlRetry;
            data[idx++] = (byte)this.DataRetry;
            data[idx++] = (byte)this.DofRetry;
            idx++;
            // Only the first 4 of the ulong's 8 bytes are sent. On a little-endian host that is
            // the low 32 bits, so 100000 µs goes out as A0 86 01 00.
            Array.Copy(BitConverter.GetBytes(this.CtrlLifetime), 0, data, idx, 4);
            idx += 4;
            Array.Copy(BitConverter.GetBytes(this.DataLifetime), 0, data, idx, 4);
            idx += 4;
            Array.Copy(BitConverter.GetBytes(this.DataKeeptime), 0, data, idx, 4);

            return data;
        }

        /// <summary>
        /// リターンコードだけなので何もしない
        /// </summary>
        /// <param name="read_data"></param>
        /// <returns></returns>
        public override bool UnpackReadData(byte[] read_data)
        {
            int idx = 0;
            // Only an exactly 4-byte reply is accepted.
            if (read_data == null || read_data.Length != CMD_LEN)
            {
                return false;
            }
            idx = 0;

            this.Result = read_data[idx++];
            return true;
        }

        /// <summary>
        /// リターンコードを返す
        /// </summary>
        /// <returns></returns>
        public override int GetResult()
        {
            return this.Result;
        }

        /// <summary>
        /// 拡張コマンドが使用できるバイルドか
        /// </summary>
        /// <returns></returns>
        public override bool IsValidFirmVersion()
        {
            // The command is allowed only on E4 builds.
            return Build.IsE4();
        }
    }
}
