/*
 * Supplies the CMSR parameter widths and the default layout for MHPParam. Received parameters
 * start at offset 8, and the record-count check uses a value size of 7. CreateParamSizeDictionary
 * builds 15 entries for every build, and 24 when build is null or IsCMSRv2() holds.
 */
using System;
using System.Collections.Generic;

namespace HDPLC_CMD
{
    /// <summary>
    /// 中継器パラメータクラス CMSR用
    /// </summary>
    public class MHPParamCMSR : MHPParam
	{
		// コンストラクタ (基底クラスのコンストラクタを呼び出し)
        public MHPParamCMSR(hdplcmnt.BuildInfo build, int offset = 8, int data_size = 7)
			: base(build, offset, data_size)
		{
            this.ParamArray = new List<Parametor>();
		}

		//-------------------

		/// <summary>
		/// パラメータサイズを辞書型で格納する
        /// 中継器パラメータ通信時に使用する
		/// CMSR固有の処理です。
        ///   商品固有の辞書作成関数は  CreateParamSizeDictionary(BuildInfo build) で行ってください
		/// </summary>
		/// <param name="build">Fw情報</param>
        public override void CreateParamSizeDictionary(hdplcmnt.BuildInfo build)
		{
            // A new dictionary is created on each call, so calling it again does not hit
            // duplicate-key errors from Dictionary.Add.
            ParamSizeDic = new Dictionary<int, int>();

            //  通信
			ParamSizeDic.Add(1, 2);
			ParamSizeDic.Add(2, 2);
			ParamSizeDic.Add(3, 1);
            ParamSizeDic.Add(4, 1);
            ParamSizeDic.Add(5, 1);
            ParamSizeDic.Add(32, 1);
            ParamSizeDic.Add(33, 1);
            ParamSizeDic.Add(34, 2);
            ParamSizeDic.Add(35, 2);
            ParamSizeDic.Add(36, 1);
            ParamSizeDic.Add(37, 1);
            ParamSizeDic.Add(38, 1);
            // Parameter 39 is the only 6-byte value, and it is the one MHPParam encodes
            // big-endian.
            ParamSizeDic.Add(39, 6);

            //CMSR共通機能
            ParamSizeDic.Add(16, 1);
            ParamSizeDic.Add(17, 1);

            // build == null または CMSRv2 → CMSRv2版使用
            if (build == null || build.IsCMSRv2())
            {
                // These nine extra one-byte entries are added only for a null build or a CMSRv2
                // build. Without them, Add refuses these numbers and Set stops at them.
                ParamSizeDic.Add(18, 1);
                ParamSizeDic.Add(19, 1);
                ParamSizeDic.Add(20, 1);
				ParamSizeDic.Add(40, 1);
			    ParamSizeDic.Add(41, 1);
                ParamSizeDic.Add(64, 1);
				ParamSizeDic.Add(65, 1);
				ParamSizeDic.Add(66, 1);
			    ParamSizeDic.Add(67, 1);
		    }
		}
	}

}  
