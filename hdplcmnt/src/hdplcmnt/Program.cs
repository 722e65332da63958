/*
 * Starts the application: enables visual styles, selects GDI text rendering, then runs FormMain
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace hdplcmnt {
    static class Program {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
