/*
 * Holds an ordered list of relay parameters as number and value pairs and converts it to and from
 * a byte stream. In that stream each entry is a one-byte number followed by a value whose width
 * comes from ParamSizeDic. A subclass fills ParamSizeDic through CreateParamSizeDictionary, which
 * must run before Set, Add, GetParam() or GetDicLength, because the constructor leaves the
 * dictionary null. Set parses received bytes through ConvertParam, Add and GetParam build the
 * outgoing form, and CalcParamSize sizes the buffer. Values are little-endian except parameter 39,
 * which is big-endian in both directions.
 */
using System;
using System.Collections.Generic;

namespace HDPLC_CMD
{
    /// <summary>
    /// 中継器パラメータクラス
    /// </summary>
    public class MHPParam
	{
		// パラメータデータ
		public struct Parametor
		{
			public int ParamNo;		// パラメータ番号
			public long Value;		// 値
            public Parametor(int param_no, int value)
            {
                ParamNo = param_no;
                Value = value;
            }

			/// <summary>
			/// True only for parameter 39. This selects most-significant-byte-first order in
			/// ConvertParam and GetParam().
			/// </summary>
			public bool IsSame()
			{
				return (ParamNo == 39) ? true : false;
			}
		}
			
		protected int Offset;					// コマンド先頭から読んだ時のパラメータ開始位置
		/// <summary>
		/// DataSize only feeds the record-count check in Set.
		/// </summary>
		protected int DataSize;					// 値サイズ
        protected Dictionary<int, int> ParamSizeDic;           // key:パラメータ番号 value:サイズ
		protected List<Parametor> ParamArray;   // パラメータリスト

		public MHPParam(hdplcmnt.BuildInfo build, int offset, int data_size)
		{
			Offset = offset;
			DataSize = data_size;
            ParamArray = new List<Parametor>();
		}

		/// <summary>
		/// 受信データからパラメータを設定
		/// </summary>
		public bool Set(byte[] array)
		{
			Parametor param;

			// A coarse guard. With the CMSR defaults (offset 8, size 7), a 16-byte array gives (16
			// - 8) / 8 = 1, while 15 bytes give 0, and Set returns false with the list already
			// cleared.
			int plen = (array.Length - this.Offset) / (this.DataSize + 1);
            this.ParamArray.Clear();
			if (plen <= 0)
			{
				return false;
			}
			int dataofs = this.Offset;
			// Walks the records until ConvertParam returns -1: at the end of the data, on an
			// unknown number, or on a truncated value. An unknown number ends the walk, so any
			// records after it are dropped.
			while (dataofs != -1)
			{
				dataofs = ConvertParam(array, dataofs, out param);
				if (param.ParamNo != -1)
				{
					this.ParamArray.Add(param);
				}
			}
            return true;
		}

		/// <summary>
		/// パラメータを配列に追加
		/// ※商品依存の項目数単位で実行しています。
		///   商品固有の辞書作成関数は  CreateParamSizeDictionary(BuildInfo build) で行ってください
		/// </summary>
		public bool Add(int no, long val)
		{
			Parametor param;
            param = new Parametor(); 
		
			int psize;
            // Numbers missing from the dictionary are refused. A number already in the list is
            // appended again, not replaced.
            if (this.ParamSizeDic.TryGetValue(no, out psize) == false)
            {
				return false;
			}
            param.ParamNo = no;
            param.Value = val;
            this.ParamArray.Add(param);
            return true;
        }

		/// <summary>
		/// パラメータ配列のサイズを返す
		/// </summary>
		public int GetLength()
		{
			return this.ParamArray.Count;
		}

		/// <summary>
		/// パラメータ辞書のサイズを返す
		/// </summary>
		public int GetDicLength()
		{
			return this.ParamSizeDic.Count;
		}

		/// <summary>
		/// パラメータを取得
		/// </summary>
		/// <param name="idx">ゲットしたいパラメータ配列の位置</param>
		public bool GetParam(int idx, out int no, out long val)
		{
			no = -1;
			val = -1;
			// idx must not be negative. A negative index passes this check, and then the list
			// indexer throws.
			if (this.ParamArray.Count <= idx)
			{
				return false;
			}
			no = this.ParamArray[idx].ParamNo;
			val = this.ParamArray[idx].Value;

			return true;
		}

		/// <summary>
		/// パラメータを取得
		/// </summary>
		public byte[] GetParam()		
		{
			byte[] byte_array = null;
			int psize;

			if (this.ParamArray.Count <= 0)
			{
				return null;
			}
			// The size comes from CalcParamSize: one number byte plus the dictionary width for
			// each entry.
			byte_array = new byte [this.CalcParamSize()];
			int bidx = 0;
			foreach (Parametor param in this.ParamArray)
			{
				// パラメータ番号
				byte_array[bidx++] = (byte)param.ParamNo;
				// パラメータ値
				if (this.ParamSizeDic.TryGetValue(param.ParamNo, out psize) == false)
				{
					break;
				}
				for (int i = 0; i < psize; i++)
				{
					if (param.IsSame()) 
					{
						// Example: parameter 39 with value 0x001122334455 is written as 0x00,
						// 0x11, 0x22, 0x33, 0x44, 0x55. Parameter 34 (width 2) with value 0x0102
						// is written as 0x22, 0x02, 0x01, the number byte followed by the low byte
						// first.
						byte_array[bidx++] = (byte)((param.Value >> (psize - i - 1) * 8) & 0xff);
					}
					else 
					{
						byte_array[bidx++] = (byte)((param.Value >> i * 8) & 0xff);
					}
				}
			}
			return byte_array;
		}

		/// <summary>
		/// 辞書を作成する
		/// ※商品依存の項目数単位で実行しています。
		///   商品固有の辞書作成関数は  CreateParamSizeDictionary(BuildInfo build) で行ってください
		/// </summary>
        public virtual void CreateParamSizeDictionary(hdplcmnt.BuildInfo build)
		{
            this.ParamSizeDic = new Dictionary<int, int>();
		}
		//-------------------

		/// <summary>
		/// パラメータサイズの合計値を取得
		/// </summary>
		protected int CalcParamSize()
		{
			// パラメータリストのサイズ
			int param_len = 0;
			// パラメータ辞書から取得したサイズ
            int psize = 0;
			foreach (Parametor param in ParamArray)
			{
				if (this.ParamSizeDic.TryGetValue(param.ParamNo, out psize) == true)
				{
					param_len += psize + 1;
				}
			}
			return param_len;
		}

		/// <summary>
		/// Parametor構造体に変換する
		/// </summary>
		protected int ConvertParam(byte[] read_data, int ofst, out Parametor param)
		{
			int addr_idx = 0;
            int psize = 0;
			//##パラメータ開始位置
			addr_idx = ofst;
			//##パラメータ番号格納
			param = new Parametor(read_data[addr_idx], -1);
            
            //  対応してない番号だったら-1返却
            if (this.ParamSizeDic.TryGetValue(param.ParamNo, out psize) == false)
            {
				param.ParamNo = -1;
				param.Value = -1;
				return -1;
			}
			addr_idx++;
			//##  配信設定にパディングがあった場合不具合が起きるのでここに　
			if (psize > read_data.Length - addr_idx)
            {// 値のサイズが不足
				param.ParamNo = -1;
				param.Value = -1;
				return -1;
			}

			//##  配信設定の値格納
			param.Value = 0;
			for (int i = 0; i < psize; i++)
			{
				if (param.IsSame())     //例外処理
				{// 順番が逆
					param.Value = (param.Value << 8) + read_data[addr_idx++];
				}
				else
				{
					// The shift is done in long, so this path handles sizes up to 8 bytes; in the CMSR
					// dictionary, only parameter 39, which takes the other path, is larger than 4.
					param.Value += ((long)read_data[addr_idx++] << (i * 8));
				}
			}
			// Reaching or passing the end returns -1 so that Set stops. Otherwise the returned
			// offset points at the next record's number byte. Example: at offset 8, the bytes 1,
			// 0x34, 0x12 decode parameter 1 (width 2) as 0x1234 and return 11.
			if (read_data.Length <= addr_idx)
			{
				addr_idx = -1;
			}
            return addr_idx;
		}
	}
}
