using System;

namespace hdplcmnt
{
    /// <summary>
    /// 別スレッドを立てて別の処理を利用するための処理
    /// </summary>
    public class AbstractThread
    {
        protected delegate void EventDelegate(AbstractEventArgs ev);        //処理実行用Delegate

        protected bool Alive;      //生存状況を確認：true...生存、false...死亡

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AbstractThread() 
        {
            Alive = false;
        }

        /// <summary>
        /// Thread（別のスレッド）を開始する
        /// </summary>
        /// <param name="ev">実行する処理のコールバック用引数（処理指定のみだから使用しない？）</param>
        public virtual void StartThread(AbstractEventArgs ev)
        {
            EventDelegate de = new EventDelegate(this.Run);     //仮引数

            // Alive is set before BeginInvoke, so a very short Run that clears it is not undone.
            Alive = true;

            // Run is executed on a thread-pool thread through the delegate's BeginInvoke. Callback
            // gets the delegate back as AsyncState.
            de.BeginInvoke(ev, new AsyncCallback(this.Callback), de);
        }

        /// <summary>
        /// 生存状況の確認
        /// </summary>
        /// <returns>true...生存、false...死亡</returns>
        public bool IsAlive()
        {
            return Alive;
        }


        /// <summary>
        /// Thread（別のスレッド）で実行こちらを【動的】に作成する
        /// </summary>
        /// <param name="ev">実行する処理のコールバック用引数（処理指定のみだから使用しない？）</param>
        protected virtual void Run(AbstractEventArgs ev)
        {
        }

        /// <summary>
        /// 別のスレッド終了後（完全終了はEndInvokeで行われる）に【生存状況】を終了する（デストラクションを意味するらしい）
        /// </summary>
        /// <param name="iar">状況</param>
        protected virtual void Callback(IAsyncResult iar)
        {
            // Alive is cleared before EndInvoke, which rethrows any exception that Run threw. That
            // exception ends this run only: on this thread-pool thread it would end the process.
            Alive = false;
            try
            {
                ((EventDelegate)iar.AsyncState).EndInvoke(iar);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }
    }
}
