/*
 * Sends a statistics-clear request of four zero bytes and keeps the first byte of the answer as
 * Result.
 */
using System;
using hdplcmnt;


namespace HDPLC_CMD
{
	//*
	//* 「統計量クリア」コマンドクラス
	//*
    public class HDPLCCmdClrEthStatics : AbstractHDPLCCmd
    {
        public int Result = -1;


        protected const int CMD_LEN = 4;


        //*
        //* コンストラクタ
        //*
        public HDPLCCmdClrEthStatics(
    		String mac,
    		BuildInfo build_info)
                : base(VCID_IDX.CLR_ETH_STATICS, mac,
    			   build_info)
        {

        }
        //*
        //* 送信データを作成
        //*
        public override byte[]
        PackWriteData()
        {
            // All four bytes stay zero; no command echo is placed in the request.
            return new byte[CMD_LEN];
        }


        //*
        //* 受信データを解析
        //*
        public override bool UnpackReadData(byte[] read_data)
        {

            GetParamSize(null);
            if (read_data == null)
            {
                return false;
            }

            int idx = 0;
            // Result is the reply's first byte; it stays -1 until a reply is accepted.
            Result = ((int)read_data[idx++]);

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

        //*
        //* パラメータサイズを返却する
        //*
        public override int GetParamSize(byte[] read_data = null)
        {
            // Reports the fixed 4-byte size whatever array is passed.
            return CMD_LEN;
        }
    }
}
