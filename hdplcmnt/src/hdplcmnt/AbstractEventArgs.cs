using System;

namespace hdplcmnt
{
    /// <summary>
    /// AbstractEventArgsの継承クラス
    /// </summary>
    public class AbstractEventArgs : EventArgs
    {
        public delegate void DelegateCallback(AbstractEventArgs ev);        //コールバック用のコールバック

        /// <summary>
        /// Only stored here; no use of it is shown.
        /// </summary>
        public int EventID;         //IDを何に使っているか不明
        public DelegateCallback CallBack;       //コールバック用のコールバック

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">ID:不明</param>
        public AbstractEventArgs(int id)
        {
            EventID = id;
            CallBack = null;
        }
    }
}
