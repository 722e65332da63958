using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using HDPLC_ACCESS;
using HDPLC_MANAGER;
using hdplcmnt;
using SQLITE_MANAGER;
using Xunit;

// The database connection and the adapter stand-in's port are shared by the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The adapter stand-in (stubs/plcadapter) on 127.0.0.1:49152, and the program's database and
    /// manager joined in a temporary save folder the way FormMain joins them.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        public const string MasterMac = "02:00:5E:10:00:01";
        public static readonly string[] TerminalMacs = { "02:00:5E:10:00:02", "02:00:5E:10:00:03", "02:00:5E:10:00:04" };

        public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "hdplcmnt_test_" + Guid.NewGuid().ToString("N"));
        public readonly SQLiteManager Db = new SQLiteManager();
        public readonly HDPLCManager Manager = new HDPLCManager();
        public readonly DrawPageConnectSetting ConnectSetting = new DrawPageConnectSetting();
        private Process Adapters;

        public ProgramFixture() : this(null) { }

        public ProgramFixture(string config)
        {
            StartAdapters(config);
            Directory.CreateDirectory(SaveFolder);
            Manager.ChangePath(SaveFolder);
            Db.SetSaveFolderPath(SaveFolder);
            Db.Init();
            Manager.Init();
            ConnectSetting.NotifyHDPLCManager(Manager);
            ConnectSetting.Init();
            Manager.NotifySQLiteManager(Db);
            Db.Start();
            Manager.Start();
            ConnectSetting.SetEtherRemoteIP("127.0.0.1");
            ConnectSetting.EnableSendMode(ConnectSetting._SendMode, HDPLCAccess.SendType.SendType_Para);
            Manager.SetOnlyLocalCommand(true);
        }

        /// <summary>Starts (or restarts) the adapter stand-in with a config of stubs/plcadapter.</summary>
        public void StartAdapters(string config)
        {
            StopAdapters();
            ProcessStartInfo psi = new ProcessStartInfo("python3", "-u stubs/plcadapter/plcadapter.py" + (config == null ? "" : " " + config))
            {
                WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true,
            };
            Adapters = Process.Start(psi);
            // The first line says it listens.
            Assert.StartsWith("plcadapter:", Adapters.StandardOutput.ReadLine());
            AdapterOutput = Adapters.StandardOutput.ReadToEndAsync();
        }

        public void StopAdapters()
        {
            if (Adapters != null && !Adapters.HasExited)
            {
                Adapters.Kill();
                Adapters.WaitForExit();
            }
            Adapters = null;
        }

        /// <summary>
        /// Sends a request through HDPLCManager.Request and collects its callbacks until done says
        /// the last one came.
        /// </summary>
        public List<AbstractEventArgs> Request(AbstractEventArgs req, Func<AbstractEventArgs, bool> done, int timeoutMs = 60000)
        {
            List<AbstractEventArgs> answers = new List<AbstractEventArgs>();
            ManualResetEvent finished = new ManualResetEvent(false);
            req.CallBack = ev =>
            {
                lock (answers) { answers.Add(ev); }
                if (done(ev)) finished.Set();
            };
            Manager.Request(req);
            Assert.True(finished.WaitOne(timeoutMs), "no final answer to " + req.GetType().Name);
            lock (answers) { return new List<AbstractEventArgs>(answers); }
        }

        /// <summary>接続確認: finds the adapters as FormMain's Connect button does.</summary>
        public EventArgsNotifyBuildStatus Connect()
        {
            Manager.ClearEtherARP("127.0.0.1");
            Manager.SetAccessMethod(false);
            List<AbstractEventArgs> answers = Request(new EventArgsRequestTerminalInfoBuild(), ev => ((EventArgsNotifyBuildStatus)ev).Complete);
            return (EventArgsNotifyBuildStatus)answers[answers.Count - 1];
        }

        public void Dispose()
        {
            StopAdapters();
            SQLITE_ACCESS.SQLiteAccess.Close();
            try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "plcadapter")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        /// <summary>The main window's grid (DrawGridView on view) over db's PLC_TERMINAL table, with FormMain's column widths.</summary>
        public static DrawGridView Grid(SQLiteManager db, System.Windows.Forms.DataGridView view)
        {
            view.AllowUserToAddRows = false;    // as FormMain.Designer sets it
            DrawGridView grid = new DrawGridView();
            grid.NotifySQLiteManager(db);
            grid.NotifyDrawObject(view, new int[] { 30, 40, 100, 150, 150, 70, 95, 75, 75, 170, 50, 80, 54 });
            return grid;
        }

        /// <summary>What the adapter stand-in printed, complete once it is stopped.</summary>
        public System.Threading.Tasks.Task<string> AdapterOutput;
    }
}
