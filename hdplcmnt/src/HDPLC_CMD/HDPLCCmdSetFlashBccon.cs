/*
 * Sends broadcast-control settings to a BCPv2 build. The request length depends on the firmware
 * build: 8 bytes carry the flag, maximum count, priority and base wait limit; 12 bytes add the FL
 * wait limit; 16 bytes add the ENQ wait limit. The constructor stores all six values even if the
 * build's layout does not send them all. UnpackReadData reads a result byte from a 4-byte reply.
 */
using System;
using hdplcmnt;

namespace HDPLC_CMD
{
    /// <summary>
    /// BCCON制御設定コマンド
    /// </summary>
    public class HDPLCCmdSetFlashBccon : AbstractHDPLCCmd
    {
        /// <summary>
        /// 応答のパラメータ数
        /// </summary>
        protected const int CMD_LEN = 4;

        /// <summary>
        /// MACフィルタリング設定
        /// </summary>
        public int MacFiltering = -1;
        /// <summary>
        /// BCCON
        /// </summary>
        public int bcconFlag = -1;

        /// <summary>
        /// BCCON最大端末数
        /// </summary>
        public int bcconMaxNum = -1;

        /// <summary>
        /// BCCON優先度
        /// </summary>
        public int bcPriority = -1;

        /// <summary>
        /// bccon時のブロードキャスト送信要求待ち時間（us)
        /// </summary>
        public UInt32 bcconWaitLimit = 0xffffffff;

        /// <summary>
        /// bccon_FL時のブロードキャスト送信要求待ち時間（us)
        /// </summary>
        public UInt32 bcconFLWaitLimit = 0xffffffff;

        /// <summary>
        /// bccon_ENQ時のブロードキャスト送信要求待ち時間（us)
        /// </summary>
        public UInt32 bcconENQWaitLimit = 0xffffffff;


        /// <summary>
        /// 有効なリターンコード
        /// </summary>
        public int Result = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mac"></param>
        public HDPLCCmdSetFlashBccon(string mac, BuildInfo build_info, int bcconFlag, int bcconMaxNum, int bcPriority,
                                     UInt32 bcconWaitLimit, UInt32 bcconFLWaitLimit, UInt32 bcconENQWaitLimit)
            : base(VCID_IDX.SET_FLASH_BCCON, mac, build_info)
        {
            // All six settings are stored, but PackWriteData writes only as many wait limits as
            // the build's layout has room for.
            this.bcconFlag = bcconFlag;
            this.bcconMaxNum = bcconMaxNum;
            this.bcPriority = bcPriority;
            this.bcconWaitLimit = bcconWaitLimit;
            this.bcconFLWaitLimit = bcconFLWaitLimit;
            this.bcconENQWaitLimit = bcconENQWaitLimit;
        }

        /// <summary>
        /// データ書き込みパラメータ作成
        /// </summary>
        /// <returns></returns>
        public override byte[] PackWriteData()
        {
            byte[] data;

            // Build checks run in this order, so a build that passes the 100e check gets 16 bytes
            // even if it would also pass 100c. Builds passing neither get 8.
            if (Build.IsVer2_100e())
            {
                data = new byte[16];
            }
            else if (Build.IsVer2_100c())
            {
                data = new byte[12];
            }
            else
            {
                data = new byte[8];
            }
            int idx = 0;

            // Bytes 0–2 hold the flag, maximum count and priority cut to 8 bits, and byte 3 is
            // zero.
            data[idx++] = (byte)this.bcconFlag;
            data[idx++] = (byte)this.bcconMaxNum;
            data[idx++] = (byte)this.bcPriority;
            idx++;
            // The 32-bit wait limit is little-endian in bytes 4–7: 1000 (0x3E8) is sent as E8 03
            // 00 00.
            data[idx++] = (byte)this.bcconWaitLimit;
            data[idx++] = (byte)(this.bcconWaitLimit >> 8);
            data[idx++] = (byte)(this.bcconWaitLimit >> 16);
            data[idx++] = (byte)(this.bcconWaitLimit >> 24);

            // The FL wait limit goes into bytes 8–11 only in the 12- and 16-byte layouts.
            if (data.Length > 8)
            {
                data[idx++] = (byte)this.bcconFLWaitLimit;
                data[idx++] = (byte)(this.bcconFLWaitLimit >> 8);
                data[idx++] = (byte)(this.bcconFLWaitLimit >> 16);
                data[idx++] = (byte)(this.bcconFLWaitLimit >> 24);
            }

            // The ENQ wait limit goes into bytes 12–15 only in the 16-byte layout.
            if (data.Length > 12)
            {
                data[idx++] = (byte)this.bcconENQWaitLimit;
                data[idx++] = (byte)(this.bcconENQWaitLimit >> 8);
                data[idx++] = (byte)(this.bcconENQWaitLimit >> 16);
                data[idx++] = (byte)(this.bcconENQWaitLimit >> 24);
            }

            return data;
        }

        /// <summary>
        /// データ読み出しパラメータ取得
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
            // The command is allowed only on BCPv2 builds.
            return Build.IsBCPv2();
        }
    }
}
