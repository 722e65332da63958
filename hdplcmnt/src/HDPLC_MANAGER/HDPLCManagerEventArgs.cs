using System;
using System.Collections.Generic;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// Result data passed with HDPLCManager events.
    /// </summary>
    public class HDPLCManagerEventArgs : EventArgs
    {
        /// <summary>
        /// HDPLCManagerの実行結果
        /// </summary>
        public int Result;

        /// <summary>
        /// 個別の戻り値型が必要になる場合の汎用汎用プロパティ
        /// </summary>
        public List<string> MacList;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public HDPLCManagerEventArgs() { }
    }
}
