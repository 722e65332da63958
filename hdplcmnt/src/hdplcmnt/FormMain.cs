/*
 * Main window of a tool that finds networked terminals and manages them. The constructor sets up a
 * database manager, a terminal manager, a grid renderer and a connection-settings helper, links
 * them to each other, and starts them. The connect button asks the terminal manager to build
 * terminal information. Its status callback and the manager's update events redraw the grid,
 * marshalled onto the UI thread first. Sort order and search filters live in the sort buttons'
 * text markers and in the tags of the paired combo boxes, and UpdateDrawGrid reads both.
 * ListView_Update recomputes which settings windows can open from the checked rows; each window is
 * kept as a single live instance.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SQLITE_MANAGER;
using HDPLC_MANAGER;
using HDPLC_ACCESS;

namespace hdplcmnt
{
    public partial class FormMain : Form {
        /// <summary>
        /// Window title with the version appended, captured in FormMain_Shown so UpdateLblUseMode
        /// can rebuild the title from it.
        /// </summary>
        private string app_title;
        /// <summary>
        /// Selects which firmware version column is shown and sorted; it is cast to
        /// DrawGridView.FIRM wherever it is used.
        /// </summary>
        protected int FirmVerKind;
        /// <summary>
        /// Bit flags; NONE is the zero value, so values can be combined with bitwise OR.
        /// </summary>
        protected DebugMode DebugFlags = DebugMode.NONE;
        /// <summary>
        /// Widths handed to the grid renderer in the constructor, in the same left-to-right order
        /// as the header row.
        /// </summary>
        private int[] controlWidths;
        public bool isRouteCost;
        public TopologyPosition ObjTopologyPosition;
        public bool TopologyAutoDispFlg = false;
        public int[] FIRMVER_OFFSET_OF_SQL = new int[]{0, 3, 5, 7};
        /// <summary>
        /// Marks DebugMode as a bit-flag enum.
        /// </summary>
        [Flags]
        public enum DebugMode { NONE = 0, CINR_DEBUG = 1 }
        /// <summary>
        /// ALL means every terminal in the grid; UPDATELIST means only the checked rows.
        /// </summary>
        public enum MACLISTTYPE { ALL, UPDATELIST }
        /// <summary>
        /// Used as button tags and as the selector for ShowDialog; only DETAIL builds a form there.
        /// </summary>
        public enum SHOW_DIALOG { REBOOT, INITIAL, DETAIL }
        /// <summary>
        /// Pairs a terminal's hop count with its MAC so SortedGetMacList can sort by hop and keep
        /// the MAC attached.
        /// </summary>
        public class HopMac {
            public int hop;
            public string mac;
            /// <summary>
            /// SortedGetMacList always sets this to false.
            /// </summary>
            public bool xfixed;
            public HopMac(int h, string m, bool f) {
                hop = h;
                mac = m;
                xfixed = f;
            }
        }

        /// <summary>
        /// P/Invoke declaration of the shell32 function that reports whether the current user is in
        /// the Administrators group.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern bool IsUserAnAdmin();

        // ほかフォームオブジェクト
        private FormTopology              ObjFormTopology = null;
        /// <summary>
        /// Each child-window field stays null until its button is first clicked. It is recreated
        /// only after that window has been disposed, so at most one instance of each is open.
        /// </summary>
        private FormRS485BasicSetting     ObjFormRS485BasicSetting = null;
        private FormRS485GroupIDSetting   ObjFormRS485GroupIDSetting = null;
        private FormConnectControlMaster  ObjFormConnectControlMaster = null;
        private FormConnectControlTerminal ObjFormConnectControlTerminal = null;
        private FormIPAddressSetting      ObjFormIPAddressSetting = null;
        private FormReboot                ObjFormReboot = null;
        private FormImportExport          ObjFormImportExport = null;
        private FormInitial               ObjFormInitial = null;
        /// <summary>
        /// Uses the same form class as ObjFormFirmwareUpdate; the two differ only in the flag
        /// passed to Notify.
        /// </summary>
        private FormFirmwareUpdate        ObjFormFirmwareUpdatePLC2 = null;
        private FormFirmwareUpdateDCRW    ObjFormFirmwareUpdateDCRW = null;
        private FormFirmwareUpdate        ObjFormFirmwareUpdate = null;
        private FormEtherSpeedTest        ObjFormEtherSpeedTest = null;
        private FormModeSetting           ObjFormModeSettingDC = null;
        private FormModeSetting           ObjFormModeSettingAC = null;
        private FormSecondaryMaster ObjFormSecondaryMaster = null;

        // 制御用プロパティ
        protected SQLiteManager ObjSQLiteManager   = new SQLiteManager();
        /// <summary>
        /// Field initializers run before the constructor body, so this manager already exists when
        /// MoveDBFile calls SetSaveFolderPath, which uses it.
        /// </summary>
        protected HDPLCManager  ObjHDPLCManager    = new HDPLCManager();
        protected DrawGridView  ObjDrawGridView    = new DrawGridView();
        protected DrawPageConnectSetting ObjDrawPageCSet = new DrawPageConnectSetting();

        // プロパティ
        protected ArrayList SortButtonArray        = new ArrayList();
        /// <summary>
        /// Parallel to SortButtonArray: index i of both lists describes the same column, and Start
        /// and UpdateDrawGrid rely on that pairing.
        /// </summary>
        protected ArrayList SearchCBoxArray        = new ArrayList();

        /// <summary>
        /// Host IPv4 address picked by getLocalIP; it stays empty until a matching interface is
        /// found.
        /// </summary>
        private string localIP = "";
        private string localNetmask = "";

        // データベース保存パスの格納用
        protected string SavePath = "";

        /// <summary>
        /// The database file is moved into the save folder first, so the managers are later
        /// initialized against the folder that holds it.
        /// </summary>
        public FormMain() {
            MoveDBFile();
            // The designer controls must exist before Init and the width table read them.
            InitializeComponent();

            // 初期化
            Init();

            // 設定されたパスに基づいてデータベースの検索
            UpdateDBFolderPath();

            // コントロールの横幅サイズ格納
            controlWidths = new int[] {
                checkBoxAll.Width, 40,
                buttonSortSimpleName.Width,
                buttonSortMac.Width,
                buttonSortMachineName.Width,
                buttonSortGroupID.Width,
                buttonSortMode.Width,
                buttonSortTxSpeed.Width,
                buttonSortRxSpeed.Width,
                buttonSortFirmVer.Width,
                buttonSortHop.Width,
                buttonSortType.Width,
                54,
            };

            // The grid renderer reads rows through the shared SQLite manager and draws into
            // dataGridView.
            ObjDrawGridView.NotifySQLiteManager(this.ObjSQLiteManager);
            ObjDrawGridView.NotifyDrawObject(this.dataGridView, controlWidths);

            ObjDrawPageCSet.NotifyHDPLCManager(this.ObjHDPLCManager);

            // All three terminal-manager events end in OnUpdateForm, which redraws the grid on the
            // UI thread.
            ObjHDPLCManager.NotifySQLiteManager(this.ObjSQLiteManager);
            ObjHDPLCManager.CallBackUpdateCommonInfo  += this.OnUpdateForm;
            ObjHDPLCManager.CallBackUpdatePersonalInfo += this.OnUpdateForm;
            ObjHDPLCManager.CallBackUpdateMachineName += this.OnUpdateForm;

            ObjSQLiteManager.Start();
            ObjHDPLCManager.Start();
            ObjDrawGridView.Start();

            // The form's own Start runs last; it asks the grid renderer to convert button labels
            // into tags.
            Start();
        }

        /// <summary>
        /// Fills the two parallel lists in the same column order, from simple name to type.
        /// </summary>
        protected void Init() {
            // formオブジェクトのリスト追加
            SortButtonArray.Add(buttonSortSimpleName);
            SortButtonArray.Add(buttonSortMac);
            SortButtonArray.Add(buttonSortMachineName);
            SortButtonArray.Add(buttonSortGroupID);
            SortButtonArray.Add(buttonSortMode);
            SortButtonArray.Add(buttonSortTxSpeed);
            SortButtonArray.Add(buttonSortRxSpeed);
            SortButtonArray.Add(buttonSortFirmVer);
            SortButtonArray.Add(buttonSortHop);
            SortButtonArray.Add(buttonSortType);

            SearchCBoxArray.Add(cBoxSearchSimpleName);
            SearchCBoxArray.Add(cBoxSearchMac);
            SearchCBoxArray.Add(cBoxSearchMachineName);
            SearchCBoxArray.Add(cBoxSearchGroupID);
            SearchCBoxArray.Add(cBoxSearchMode);
            SearchCBoxArray.Add(cBoxSearchTxSpeed);
            SearchCBoxArray.Add(cBoxSearchRxSpeed);
            SearchCBoxArray.Add(cBoxSearchFirmVer);
            SearchCBoxArray.Add(cBoxSearchHop);
            SearchCBoxArray.Add(cBoxSearchType);

            // 各ボタンのTag設定
            buttonReboot.Tag   = SHOW_DIALOG.REBOOT;
            // Start later overwrites only the sort buttons' tags, so these dialog tags survive.
            buttonInitial.Tag  = SHOW_DIALOG.INITIAL;
            // Docking fills the filter split panel, replacing the fixed designer size.
            dataGridView.Dock  = DockStyle.Fill;
        }

        /// <summary>
        /// Gives each sort button and its paired combo box the same tag, derived from the
        /// unprefixed label. The label is then prefixed with an ideographic space that later holds
        /// the ▲ or ▼ marker at index 0.
        /// </summary>
        protected void Start() {
            // ソートボタンの初期化
            foreach (Button button in SortButtonArray) {
                // The combo box at the same index as the button is its pair.
                ComboBox combobox = (ComboBox)SearchCBoxArray[SortButtonArray.IndexOf(button)];

                // The tag must be computed before the label gets its prefix, because ConvertTagIdx
                // works from the text.
                button.Tag   = ObjDrawGridView.ConvertTagIdx(button.Text);
                combobox.Tag = ObjDrawGridView.ConvertTagIdx(button.Text);

                button.Text = "\u3000" + button.Text;
            }

            // SimpleName初期ソート順
            Button FocusButton = (Button)SortButtonArray[0];
            // Ascending by simple name is the initial sort. Only the ideographic space is
            // replaced, so labels that use ASCII spaces, such as "Simple name", keep them.
            FocusButton.Text = FocusButton.Text.Replace(@"　",@"▲");
        }

        // ピクトグラムリセット
        public void SortButtonReset() {
            // ソートボタンの表示を戻す
            foreach (Button button in SortButtonArray) {
                // Both markers are turned back into the ideographic space before ascending order
                // is restored on the first button.
                button.Text = button.Text.Replace(@"▼",@"　");
                button.Text = button.Text.Replace(@"▲",@"　");
            }

            // SimpleName初期ソート順
            Button FocusButton = (Button)SortButtonArray[0];
            FocusButton.Text = FocusButton.Text.Replace(@"　",@"▲");
        }

        /// <summary>
        /// Scans Ethernet interfaces that are up and looks for an IPv4 address on the same network
        /// as the address in IPAddrPLC, using that interface's mask. The first match wins.
        /// Otherwise localIP and localNetmask end up holding the last IPv4 address examined. With
        /// no IPv4 address at all they keep their previous values.
        /// </summary>
        protected void getLocalIP() {
            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces()) {
                if (n.NetworkInterfaceType == NetworkInterfaceType.Ethernet && n.OperationalStatus == OperationalStatus.Up) {
                    foreach (UnicastIPAddressInformation ip in n.GetIPProperties().UnicastAddresses) {
                        if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                            if (GetNetworkAddress(IPAddress.Parse(IPAddrPLC.Text), ip.IPv4Mask).Equals(GetNetworkAddress(ip.Address, ip.IPv4Mask))) {
                                // 隣接するIPアドレスが見つかればここでループ抜ける
                                localIP        = ip.Address.ToString();
                                localNetmask   = ip.IPv4Mask.ToString();
                                return;
                            }
                            // 見つからないかった場合は最後の値をセット
                            localIP        = ip.Address.ToString();
                            localNetmask   = ip.IPv4Mask.ToString();
                        }
                    }
                }
            }
        }

        protected IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask) {
            byte[] addressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            // An IPv6 address paired with an IPv4 mask fails here, because the byte counts are 16
            // and 4.
            if (addressBytes.Length != subnetMaskBytes.Length) {
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
            }

            byte[] broadcastAddress = new byte[addressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++) {
                broadcastAddress[i] = (byte)(addressBytes[i] & (subnetMaskBytes[i]));
            }
            return new IPAddress(broadcastAddress);
        }

        /// <summary>
        /// Redetects the host address, shows it in IPAddrHost, and pushes both host and device
        /// addresses to the connection helper.
        /// </summary>
        protected void updateLocalIP() {
            getLocalIP();
            IPAddrHost.Text = localIP;
            UpdateConnection();
        }

        /// <summary>
        /// Rebuilds the grid from the current sort marker and search texts. It keeps the checked
        /// rows across the redraw by capturing their MACs first and re-checking them afterwards,
        /// then refreshes the button states.
        /// </summary>
        public void UpdateDrawGrid() {
            int i;
            int[] srch_colum   = new int[SearchCBoxArray.Count];
            string[] srch_text = new string[SearchCBoxArray.Count];
            int sort_colum = (int)buttonSortSimpleName.Tag;
            bool sort_up   = true;

            Button button;
            ComboBox cBox;

            // Captured before SearchAndSort and Draw rebuild the rows, so the selection can be
            // restored by MAC.
            List<string> checked_list = ObjDrawGridView.GetCheckedMacList();
            bool isChecked = false;

            // ソート順条件取得
            button = buttonSortSimpleName;
            // The first button whose label starts with a marker decides the column and direction.
            // If no button carries a marker, the loop leaves the last button, the type column,
            // selected with ascending order.
            foreach (Button tmp in SortButtonArray) {
                button = tmp;
                if (button.Text.IndexOf("▼") == 0) {
                    sort_up = false;
                    break;
                } else if (button.Text.IndexOf("▲") == 0) {
                    sort_up = true;
                    break;
                }
            }
            sort_colum = TabToIndex((int)button.Tag);

            // 検索条件取得
            i = 0;
            foreach (ComboBox tmp in SearchCBoxArray) {
                cBox = tmp;
                // Each box's tag is converted to the database column index it filters.
                srch_colum[i] = TabToIndex((int)cBox.Tag);
                // Boxes tagged 4 and 9 pass their displayed text through ConvertMode and
                // ConvertType before searching; the others search with their raw text.
                if ((int)(cBox.Tag) == 4) {
                    srch_text[i] = ObjDrawGridView.ConvertMode(cBox.Text);
                } else if ((int)(cBox.Tag) == 9) {
                    srch_text[i] = ObjDrawGridView.ConvertType(cBox.Text);
                } else {
                    srch_text[i] = cBox.Text;
                }

                // グループID検索が入力されている場合はチェックボックスを解除しない
                if ((int)(cBox.Tag) == (int)buttonSortGroupID.Tag && cBox.Text != "") {
                    isChecked = true;
                }
                i++;
            }

            ObjDrawGridView.SearchAndSort(srch_colum, srch_text, sort_colum, sort_up);
            ObjDrawGridView.Draw((DrawGridView.FIRM)FirmVerKind, DrawGridView.ID.GROUP_ID, isChecked);
            ObjDrawGridView.maclistCheck(checked_list);
            checked_list.Clear();
            ListView_Update();
        }

        /// <summary>
        /// Maps a column tag to its column name in the PLC_TERMINAL table and then to that column's
        /// index. Unknown tags and names the manager cannot find (a negative index) both give 0.
        /// </summary>
        protected int TabToIndex(int Tag) {
            int index = 0;
            string key = "";

            if (Tag == (int)buttonSortMac.Tag) {
                key = "mac";
            } else if (Tag == (int)buttonSortSimpleName.Tag) {
                key = "simple_name";
            } else if (Tag == (int)buttonSortMachineName.Tag) {
                key = "machine_name";
            } else if (Tag == (int)buttonSortGroupID.Tag) {
                key = "group_id";
            } else if (Tag == (int)buttonSortMode.Tag) {
                key = "mode";
            } else if (Tag == (int)buttonSortTxSpeed.Tag) {
                key = "tx_speed";
            } else if (Tag == (int)buttonSortRxSpeed.Tag) {
                key = "rx_speed";
            } else if (Tag == (int)buttonSortHop.Tag) {
                key = "Hop";
            } else if (Tag == (int)buttonSortType.Tag) {
                key = "multihop_func";
            } else if (Tag == (int)buttonSortFirmVer.Tag) {
                // The firmware column's name depends on FirmVerKind. A value outside these cases
                // leaves the key empty, and the lookup runs with it.
                switch((DrawGridView.FIRM)FirmVerKind) {
                case    DrawGridView.FIRM.ACTIVE_FIRM:
                    key = "activefirm_ver";
                    break;
                case    DrawGridView.FIRM.PRIMARY_FIRM:
                    key = "primaryfirm_ver";
                    break;
                case    DrawGridView.FIRM.SECONDARY_FIRM:
                    key = "secondaryfirm_ver";
                    break;
                case    DrawGridView.FIRM.ACTIVE_FIRM_PRODUCT:
                    key = "activefirmproduct_ver";
                    break;
                case    DrawGridView.FIRM.PRIMARY_FIRM_PRODUCT:
                    key = "primaryfirmproduct_ver";
                    break;
                case    DrawGridView.FIRM.SECONDARY_FIRM_PRODUCT:
                    key = "secondaryfirmproduct_ver";
                    break;
                case    DrawGridView.FIRM.BOOTLOADER:
                    key = "boot_ver";
                    break;
                }
            } else {
                return 0;
            }
            index = ObjSQLiteManager.GetkeyIndext(SQLITE_MANAGER.SQLiteManager.TABLE_TYPE.PLC_TERMINAL, key);
            if (index < 0) {
                return 0;
            }
            return index;
        }

        /// <summary>
        /// Only sequential access is shown in the title; parallel mode restores the plain title.
        /// </summary>
        protected void UpdateLblUseMode() {
            string strUseMode = string.Empty;

            // 使用モード文字列生成処理
            // パラレルは表示しない
            if (rbtnSequentialRequest.Checked) {
                strUseMode = "[Sequential access]";
            }

            // formのタイトル書き換え
            if (strUseMode != string.Empty) {
                this.Text = app_title + " - " + strUseMode;
            } else {
                this.Text = app_title;
            }
        }

        /// <summary>
        /// Enables each settings button from the checked rows. Everything stays disabled when
        /// nothing is checked. Most conditions test whether any one checked terminal qualifies, so
        /// a mixed selection can enable a button.
        /// </summary>
        protected void ListView_Update() {
            bool isChecked = false;

            // ボタンの状態更新
            if (ObjDrawGridView.GetCheckedMacList().Count == 0) {
                isChecked = false;
            } else {
                isChecked = true;
            }

            // Both flags come from FunctionValue, which reads the first terminal in the whole grid
            // list, not only the checked ones.
            bool multi = isMultiHopFunction();
            bool bc2 = isBCP2Function();

            buttonModeSettingOpen_DC.Enabled             = isChecked && CheckQuatroAC(false);
            buttonModeSettingOpen_AC.Enabled             = isChecked && CheckQuatroAC(true);
            buttonRS485BasicSettingOpen.Enabled          = isChecked;
            buttonRS485GroupIDSettingOpen.Enabled        = isChecked;
            // Needs a checked terminal in master mode and either the multihop or the BCP2 feature;
            // the secondary-master button below needs both features.
            buttonConnectControlMasterOpen.Enabled       = isChecked && CheckExist(0) && (multi | bc2);
            buttonConnectControlTerminalOpen.Enabled     = isChecked && CheckExist(1) && multi;
            buttonReboot.Enabled                         = isChecked;
            buttonIPAddressSettingOpen.Enabled           = isChecked;
            buttonSecondaryMasterOpen.Enabled = isChecked && (multi & bc2);
            buttonImportExportOpen.Enabled = isChecked;
            buttonFirmwareUpdateOpenPLC2.Enabled         = isChecked && CheckQuatro(true);
            buttonFirmwareUpdateOpenDCRW.Enabled         = isChecked && CheckDCRW(true);
            // The two checks run independently, so one checked terminal may satisfy the first and
            // a different one the second.
            buttonFirmwareUpdateOpen.Enabled             = isChecked && CheckDCRW(false) && CheckQuatro(false);
            buttonInitial.Enabled                        = isChecked;
        }

        /// <summary>
        /// Returns true as soon as any checked terminal that passes IsBCP2 has active firmware
        /// matching the AC or the DC rules below. Terminals that fail IsBCP2, and null terminals,
        /// are skipped, and an empty selection gives false.
        /// </summary>
        protected bool CheckQuatroAC(bool ACMode) {
            HDPLCMngPLCTerminal Terminal = null;

            // 判定模式
            // true:  AC機器判定
            // false: DC機器判定

            foreach (string mac in ObjDrawGridView.GetCheckedMacList()) {
                Terminal = ObjHDPLCManager.GetTerminalInfo(mac);
                if (Terminal != null && Terminal.IsBCP2()) {
                    if (ACMode == false) {
                        // DC match: the firmware lacks "THA" and contains "THW" or "THYG2729", or
                        // it contains "QM_SDK" without "MHPQMSDK" or "MHPQM_SDK".
                        if (!Terminal.ActiveFirmVer.Contains("THA")) {
                            if (Terminal.ActiveFirmVer.Contains("THW")) {
                                return true;
                            }
                            if (Terminal.ActiveFirmVer.Contains("THYG2729")) {
                                return true;
                            }
                            if (!Terminal.ActiveFirmVer.Contains("MHPQMSDK") && !Terminal.ActiveFirmVer.Contains("MHPQM_SDK") && Terminal.ActiveFirmVer.Contains("QM_SDK")) {
                                return true;
                            }
                        }
                    }
                    // AC match: the firmware ends with "_A.0000000" or contains "THA"; otherwise a
                    // "THW" firmware skips to the next terminal, and "MHPQMSDK" or "MHPQM_SDK"
                    // also matches.
                    if (ACMode == true) {
                        if (Terminal.ActiveFirmVer.Substring(Terminal.ActiveFirmVer.Length - 10, 10) == "_A.0000000") {
                            return true;
                        }
                        if (Terminal.ActiveFirmVer.Contains("THA")) {
                            return true;
                        }
                        if (Terminal.ActiveFirmVer.Contains("THW")) {
                            continue;
                        }
                        if (Terminal.ActiveFirmVer.Contains("MHPQMSDK") || Terminal.ActiveFirmVer.Contains("MHPQM_SDK")) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// With true, reports whether any checked terminal passes IsBCP2; with false, whether any
        /// fails it. Null terminals are ignored.
        /// </summary>
        protected bool CheckQuatro(bool quatro) {
            HDPLCMngPLCTerminal Terminal = null;

            foreach (string mac in ObjDrawGridView.GetCheckedMacList()) {
                Terminal = ObjHDPLCManager.GetTerminalInfo(mac);
                if (Terminal != null) {
                    if (Terminal.IsBCP2()) {
                        if (quatro) {
                            return true;
                        }
                    }
                    else {
                        if (!quatro) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Kind 0 asks whether any checked terminal is in master mode; any other value asks whether
        /// any is not.
        /// </summary>
        protected bool CheckExist(int kind) {
            HDPLCMngPLCTerminal Terminal = null;

            foreach (string mac in ObjDrawGridView.GetCheckedMacList()) {
                Terminal = ObjHDPLCManager.GetTerminalInfo(mac);
                if (Terminal != null) {
                    if (kind == 0) {
                        if (Terminal.IsMasterMode()) {
                            return true;
                        }
                    }
                    else {
                        if (!Terminal.IsMasterMode()) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When true, looks for any checked terminal whose active firmware contains "_DC" or
        /// "_ACRW". When false, looks for one whose firmware contains neither.
        /// </summary>
        protected bool CheckDCRW(bool DCRW_flg) {
            // Null terminals are skipped, and an empty selection returns false for either flag.
            HDPLCMngPLCTerminal Terminal = null;

            foreach (string mac in ObjDrawGridView.GetCheckedMacList()) {
                Terminal = ObjHDPLCManager.GetTerminalInfo(mac);
                if (Terminal != null) {
                    if (DCRW_flg) {
                        if (Terminal.ActiveFirmVer.Contains("_DC")) {
                            return true;
                        } else if (Terminal.ActiveFirmVer.Contains("_ACRW")) {
                            return true;
                        }
                    } else {
                        if (!Terminal.ActiveFirmVer.Contains("_DC") && !Terminal.ActiveFirmVer.Contains("_ACRW")) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the field value is exactly 1; the -1 "not found" result gives false.
        /// </summary>
        protected bool isMultiHopFunction() {
            return (FunctionValue("MultihopFunction") == 1);
        }

        /// <summary>
        /// A version above 1 counts; -1 for no terminal gives false.
        /// </summary>
        protected bool isBCP2Function() {
            return (FunctionValue("BCPversion") > 1);
        }

        /// <summary>
        /// 端末の機能値取得
        /// </summary>
        /// <returns>最初に見つかった端末のフィールド値
        /// 見つからない場合: -1</returns>
        protected int FunctionValue(string functionName) {
            // Uses reflection to read a public instance field by name from the first terminal in
            // the grid list that has it. The field must hold an int for the unboxing cast to work.
            HDPLCMngPLCTerminal Terminal = null;

            List<string> maclist = ObjDrawGridView.GetMacList();
            if (maclist.Count == 0) {
                return -1;
            }

            int ret = -1;
            FieldInfo val = null;

            foreach (string mac in maclist) {
                Terminal = ObjHDPLCManager.GetTerminalInfo(mac);
                if (Terminal != null) {
                    val = Terminal.GetType().GetField(functionName);
                    if (val != null) {
                        ret = (int)val.GetValue(Terminal);
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the MACs ordered by hop count, deepest first. When every terminal is at hop 0,
        /// the order comes from the terminal manager instead.
        /// </summary>
        protected List<string> SortedGetMacList(MACLISTTYPE type) {
            List<string> maclist = new List<string>();
            if (type == MACLISTTYPE.ALL) {
                maclist = ObjDrawGridView.GetMacList();
            } else {
                maclist = ObjDrawGridView.GetCheckedMacList();
            }

            // Returning early here means hop_list[0] below always exists, which matters because
            // the non-short-circuit & evaluates both sides.
            if (maclist.Count == 0) {
                return (new List<string>());
            }

            HDPLCMngPLCTerminal Terminal;
            List<HopMac> hop_list = new List<HopMac>();
            foreach (string tmp in maclist) {
                Terminal = ObjHDPLCManager.GetTerminalInfo(tmp);
                hop_list.Add(new HopMac(Terminal.Hop, tmp, false));
            }
            // Descending by hop: hops 0, 2, 1 become 2, 1, 0.
            hop_list.Sort((a, b) => b.hop - a.hop);

            List<string> list;
            // After a descending sort, a first entry of hop 0 means all entries are 0. With more
            // than one terminal, the manager's own SortMacList decides the order, and a wait
            // cursor shows during the call.
            if (hop_list.Count > 1 & hop_list[0].hop == 0) {
                this.Cursor = Cursors.WaitCursor;
                list = ObjHDPLCManager.SortMacList(maclist);
                this.Cursor = Cursors.Default;
            } else {
                list = new List<string>();
                foreach (HopMac tmp in hop_list) {
                    list.Add(tmp.mac);
                }
            }
            return list;
        }

        /// <summary>
        /// Only DETAIL builds a form: a modal detail window for the grid's current MAC, disposed
        /// once closed. REBOOT and INITIAL just refresh the buttons.
        /// </summary>
        protected void ShowDialog(SHOW_DIALOG dialog_type) {
            Form form = null;

            // form生成・index設定
            if (dialog_type == SHOW_DIALOG.DETAIL) {
                FormDetailInfo tmpform = new FormDetailInfo(ObjDrawGridView.GetCurrentMac());
                tmpform.NotifyDrawGridView(ObjDrawGridView);
                tmpform.NotifyHDPLCManager(ObjHDPLCManager);
                form = tmpform;
            }

            // form表示
            if (form != null) {
                form.ShowDialog();
                form.Dispose();
            }

            // ボタンの状況更新
            ListView_Update();
        }

        // ファイル位置を変更した場合、変更先のパスを考慮して各オブジェクトに通知
        protected void UpdateDBFolderPath() {
            // The folder is set before SQLiteManager.Init, and the other managers initialize after
            // it.
            ObjSQLiteManager.SetSaveFolderPath(GetSaveFolderPath());
            ObjSQLiteManager.Init();
            ObjHDPLCManager.Init();
            ObjDrawPageCSet.Init();
            ObjDrawGridView.Init();
        }

        // データベース保存フォルダパスの取得
        protected string GetSaveFolderPath() {
            // データベース保存フォルダパスの決定
            String path = "";
            // The empty string makes SetSaveFolderPath fall back to the default documents folder.
            return SetSaveFolderPath(path);
        }

        protected string GetDefaultPath() {
            // Personal resolves to the user's documents folder.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\hdplcmnt";
        }

        /// <summary>
        /// Normalizes the save folder so that it ends in a "hdplcmnt" segment, creates it if
        /// needed, and stores it in SavePath and in the terminal manager.
        /// </summary>
        protected string SetSaveFolderPath(string path) {
            if (path == "") {
                path = GetDefaultPath();
            }

            // 受け取ったpathのバイト数を数えてString型の長さと比べる
            byte[] byteStr = System.Text.Encoding.GetEncoding(932).GetBytes(path);
            if (path.Length != byteStr.Length) {
                path = "C:";
            }

            // path修正
            if (path.Split('\\').Last() != "hdplcmnt") {
                path += @"\hdplcmnt";
            }

            // 指定したディレクトリが存在しなければ作る
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }

            SavePath = path;
            ObjHDPLCManager.ChangePath(path);

            return path;
        }

        /// <summary>
        /// Copies the current host and device address texts into the connection helper; the connect
        /// button and startup call it before any request goes out.
        /// </summary>
        protected void UpdateConnection() {
            ObjDrawPageCSet.SetEtherLocalIP(IPAddrHost.Text);
            ObjDrawPageCSet.SetEtherRemoteIP(IPAddrPLC.Text);
        }

        // データベースファイルの移動
        protected void MoveDBFile() {
            // Moves hdplcmnt.db from the executable's folder into the save folder. It runs before
            // the managers open anything there.
            String beforePath = Application.StartupPath + @"\hdplcmnt.db";
            String afterPath = GetSaveFolderPath() + @"\hdplcmnt.db";

            // ファイルが存在する場合、移動する
            if (File.Exists(beforePath)) {
                // すでに移動先に古いファイルが存在する場合、上書きを許可する
                if (File.Exists(afterPath)) {
                    // File.Move fails when the destination exists, so an older copy at the
                    // destination is deleted first.
                    File.Delete(afterPath);
                }
                File.Move(beforePath, afterPath);
            }
        }

        /// <summary>
        /// Despite the name, ALL returns the whole grid list; otherwise only the checked MACs are
        /// returned. An empty result comes back as a fresh empty list.
        /// </summary>
        protected List<string> GetCheckedMacList(MACLISTTYPE type) {
            List<string> list;

            if (type == MACLISTTYPE.ALL) {
                list = ObjDrawGridView.GetMacList();
            } else {
                list = ObjDrawGridView.GetCheckedMacList();
            }

            // 0待ち防止
            if (list.Count == 0) {
                return (new List<string>());
            }

            return (list);
        }

        /// <summary>
        /// The manager events may be raised on another thread. BeginInvoke queues the same handler
        /// on the UI thread without making the caller wait, and the redraw runs only there.
        /// </summary>
        public void OnUpdateForm(object source, EventArgs args) {
            // if other thread. call Form.BeginInvoke

            if (InvokeRequired) {
                BeginInvoke(new _DelegateFormUpdate(OnUpdateForm), new object[] {source, args});
                return;
            }

            ObjDrawGridView.Update();
        }

        protected delegate void _DelegateFormUpdate(object sender, EventArgs e);

        protected delegate void DelegateFormUpdate(AbstractEventArgs e);

        /// <summary>
        /// Handles progress of the build started by buttonConnect_Click. When the build reports
        /// Complete, it shows a result message and re-enables the controls the connect click
        /// disabled.
        /// </summary>
        protected void OnNotifyBuildStatus(AbstractEventArgs e) {
            EventArgsNotifyBuildStatus eFull = (EventArgsNotifyBuildStatus)e;

            // The cast above happens on the calling thread; the rest runs on the UI thread.
            if (InvokeRequired) {
                BeginInvoke(new DelegateFormUpdate(OnNotifyBuildStatus), new object[] {e});
                return;
            }

            // 状態取得完了
            if (eFull.Complete) {
                // Draw returning 0 means no rows were drawn, which is reported as nothing found.
                if (ObjDrawGridView.Draw((DrawGridView.FIRM)FirmVerKind, DrawGridView.ID.GROUP_ID, false) != 0) {
                    if (eFull.Result == 0) {
                        // With Result 0, equal found and fetched counts mean success. The topology
                        // button is enabled whether or not the counts match.
                        if (eFull.FindNum == eFull.GetNum) {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("PLINE情報の更新が完了しました。");
                        } else {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("PLINE情報の更新が失敗しました。");
                        }
                        // 接続についての処理
                        buttonTopologyOpen.Enabled = true;
                    } else if (eFull.Result == 80001) {
                        Cursor = System.Windows.Forms.Cursors.Default;
                        MessageBox.Show("PLINEから受信したデータが不正です。\r\nファームウェアのバージョンが最新かご確認下さい。");
                    } else {
                        // データをうまく受け取ることが出来なかったときの分岐
                        if (eFull.FindNum == 0 && eFull.GetNum == 0) {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("PLINEが見つかりませんでした。\r\nケーブルが正しく接続されているかご確認下さい。");
                        } else if (eFull.FindNum > 0 || eFull.GetNum > 0) {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("PLINE情報の更新中にエラーが発生しました。\r\nケーブルが正しく接続されているかご確認下さい。");
                        } else {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("PLINE情報の更新中にエラーが発生しました。");
                        }
                    }
                } else {
                    Cursor = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("PLINEが見つかりませんでした。");
                }
                dataGridView.Enabled = true;
                ListView_Update();
                UpdateDrawGrid();
                checkBoxAll.Enabled = true;
                buttonConnect.Enabled = true;
                IPAddrPLC.Enabled = true;
            }
        }

        // 初回表示のイベント(表示が完了したとき)
        private void FormMain_Shown(object sender, EventArgs e) {
            // アプリケーション名表記にバージョン番号追加
            Text = string.Format(Text + " [Ver.{0}]", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            // Saved with the version included, so UpdateLblUseMode can rebuild the title from it.
            app_title = Text;

            // Shows the stored terminals before any connection is made; UpdateDrawGrid also
            // refreshes the button states.
            updateLocalIP();
            UpdateConnection();
            // DBに保存済みの端末を表示する(ボタン状態の更新を含む)
            UpdateDrawGrid();

            // Applies the initial radio-button state to the manager, since CheckedChanged has not
            // fired yet.
            ObjHDPLCManager.SetOnlyLocalCommand(rbtnParallelRequest.Checked);

            // フィルタを非表示
            splitContainerFilter.Panel1Collapsed = true;
        }

        /// <summary>
        /// Starts a terminal-information build. Inputs stay disabled and the wait cursor stays on
        /// until OnNotifyBuildStatus sees Complete.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e) {
            // ボタン不活性化
            buttonConnect.Enabled = false;
            IPAddrPLC.Enabled = false;
            checkBoxAll.Enabled = false;
            dataGridView.Enabled = false;

            // Clears all checks so no settings button stays enabled for rows about to be rebuilt.
            ObjDrawGridView.CellAllClick(false);
            ListView_Update();
            checkBoxAll.Checked = false;

            Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // 接続時にPC側のIPアドレスを選びなおす
            if (cBoxHostIPAutoSelect.Checked) {
                // Only automatic mode redetects the host address; a manually typed address is used
                // as is.
                updateLocalIP();
            }

            // 実施側のIPアドレスを変数に入れなおす
            UpdateConnection();
            // Clears the ARP entry for the device address before contacting it.
            ObjHDPLCManager.ClearEtherARP(IPAddrPLC.Text);
            // ソートを戻す
            SortButtonReset();

            // Parallel mode selects the parallel send type; sequential mode selects the remote
            // send type.
            if (rbtnParallelRequest.Checked) {
                ObjDrawPageCSet.EnableSendMode(ObjDrawPageCSet._SendMode, HDPLCAccess.SendType.SendType_Para);
            } else {
            ObjDrawPageCSet.EnableSendMode(ObjDrawPageCSet._SendMode, HDPLCAccess.SendType.SendType_Remote);
            }
            ObjHDPLCManager.SetAccessMethod(rbtnSequentialRequest.Checked);

            // OnNotifyBuildStatus receives the build progress through this callback.
            EventArgsRequestTerminalInfoBuild e2 = new EventArgsRequestTerminalInfoBuild();
            e2.CallBack = this.OnNotifyBuildStatus;
            ObjHDPLCManager.Request(e2);
            TopologyAutoDispFlg = true;
        }

        /// <summary>
        /// Shows the row of search boxes above the grid when checked and collapses it otherwise.
        /// </summary>
        private void checkBoxFilterDisplay_CheckedChanged(object sender, EventArgs e) {
            if (checkBoxFilterDisplay.Checked) {
                splitContainerFilter.Panel1Collapsed = false;
            } else {
                splitContainerFilter.Panel1Collapsed = true;
            }
        }

        /// <summary>
        /// Clicking the active sort button flips ▲ and ▼. Clicking another clears every marker and
        /// sets ascending on the clicked one. Example: simple name ▲, click MAC → MAC ▲; click MAC
        /// again → MAC ▼.
        /// </summary>
        private void buttonSortListClick(object sender, EventArgs e) {
            Button button = (Button)sender;
            if (button.Text.IndexOf("▼") == 0) {
                button.Text = button.Text.Replace(@"▼",@"▲");
            } else if (button.Text.IndexOf("▲") == 0) {
                button.Text = button.Text.Replace(@"▲",@"▼");
            } else {
                foreach (Button tmpbutton in SortButtonArray) {
                    tmpbutton.Text = tmpbutton.Text.Replace(@"▼",@"　");
                    tmpbutton.Text = tmpbutton.Text.Replace(@"▲",@"　");
                }
                button.Text = button.Text.Replace(@"　",@"▲");
            }
            UpdateDrawGrid();
        }

        /// <summary>
        /// Text search boxes apply their filter only on Enter; the mode and type lists apply on
        /// selection change.
        /// </summary>
        private void cBoxSearchKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Return) {
                UpdateDrawGrid();
                ListView_Update();
            }
        }

        private void checkBoxAll_CheckedChanged(object sender, EventArgs e) {
            ObjDrawGridView.CellAllClick(((CheckBox)sender).Checked);
            ListView_Update();
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e) {
            // Rows drawn with the ButtonFace back color ignore clicks.
            if (((DataGridView)sender).Rows[e.RowIndex].DefaultCellStyle.BackColor == SystemColors.ButtonFace) {
                return;
            }

            // A result of 0 means the check state changed, so the buttons are recomputed; 12 opens
            // the detail dialog for the current row.
            int ret = ObjDrawGridView.CellClick(e.ColumnIndex, e.RowIndex);
            if (ret == 0) {
                ListView_Update();
            } else if (ret == 12) {
                ShowDialog(SHOW_DIALOG.DETAIL);
            }
        }

        private void cBoxSearchMode_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateDrawGrid();
        }

        private void cBoxSearchType_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateDrawGrid();
        }

        /// <summary>
        /// The two radio buttons share a group, so this handler also fires when sequential is
        /// picked and parallel becomes unchecked.
        /// </summary>
        private void rbtnParallelRequest_CheckedChanged(object sender, EventArgs e) {
            ObjHDPLCManager.SetOnlyLocalCommand(rbtnParallelRequest.Checked);
            UpdateLblUseMode();
        }

        /// <summary>
        /// Checking locks the host address box and restores the detected address; unchecking lets
        /// the user type one, which UpdateConnection then uses.
        /// </summary>
        private void cBoxHostIPAutoSelect_CheckedChanged(object sender, EventArgs e) {
            if (((CheckBox)sender).Checked) {
                IPAddrHost.Enabled = false;
                IPAddrHost.Text = localIP;
            } else {
                IPAddrHost.Enabled = true;
            }
        }

        /// <summary>
        /// Creates the topology window only if none is open; clicking again while it is open does
        /// nothing. It receives the shared managers and the device address as they are at opening
        /// time.
        /// </summary>
        private void buttonTopologyOpen_Click(object sender, EventArgs e) {
            if (ObjFormTopology == null || ObjFormTopology.IsDisposed) {
                ObjFormTopology = new FormTopology();
                ObjFormTopology.NotifySQLiteManager(this.ObjSQLiteManager);
                ObjFormTopology.NotifyHDPLCManager(this.ObjHDPLCManager);
                ObjFormTopology.NotifyDrawGridView(this.ObjDrawGridView);
                ObjFormTopology.NotifyIPAddrPLC(IPAddrPLC.Text);
                ObjFormTopology.NotifyFormMain(this);
                ObjFormTopology.Show();
            }
        }

        private void buttonRS485BasicSettingOpen_Click(object sender, EventArgs e) {
            if (ObjFormRS485BasicSetting == null || ObjFormRS485BasicSetting.IsDisposed) {
                ObjFormRS485BasicSetting = new FormRS485BasicSetting();
                // Both lists are read when the window opens, so later selection changes do not
                // reach it.
                List<string> maclist = GetCheckedMacList(MACLISTTYPE.UPDATELIST);
                List<string> wholelist = GetCheckedMacList(MACLISTTYPE.ALL);
                Define.MIXED_BCP mixedbcp;
                Define.MIXED_BCP wholebcp;
                Define.MIXED_CMSR mixedcmsr;
                Define.MIXED_CMSR wholecmsr;
                // The BCP mix is computed for the checked terminals and for the whole grid; both
                // results are passed to the window.
                GetMixedStatus(maclist, out mixedbcp, out mixedcmsr);
                GetMixedStatus(wholelist, out wholebcp, out wholecmsr);
                ObjFormRS485BasicSetting.Notify(ObjHDPLCManager, ObjDrawGridView, maclist, mixedbcp, wholebcp);
                ObjFormRS485BasicSetting.Show();
            }
        }

        /// <summary>
        /// Counts terminals that pass or fail IsBCP2 and IsCMSRv2, skipping null ones, and reports
        /// whether each set has only one kind or a mix. An empty list yields BCP1_ONLY and
        /// VER1_ONLY. Example: two BCP2 terminals and one other give BCP1_BCP2_MIXED.
        /// </summary>
        protected void GetMixedStatus(List<string> maclist, out Define.MIXED_BCP mixedbcp, out Define.MIXED_CMSR mixedcmsr) {
            HDPLCMngPLCTerminal Terminal;
            int plc1Count = 0;      // PLC1のカウント
            int plc2Count = 0;      // PLC2のカウント
            int CMSRver1Count = 0;  // 時計機能Ver1のカウント
            int CMSRver2Count = 0;  // 時計機能Ver2のカウント
            foreach (string mac in maclist) {
                Terminal = ObjHDPLCManager.GetTerminalInfo(mac);

                if (Terminal == null) {
                    continue;
                }

                if (Terminal.IsBCP2()) {
                    plc2Count++;
                } else {
                    plc1Count++;
                }

                if (Terminal.IsCMSRv2()) {
                    CMSRver2Count++;
                } else {
                    CMSRver1Count++;
                }
            }

            mixedbcp = Define.MIXED_BCP.BCP1_ONLY;
            mixedcmsr = Define.MIXED_CMSR.VER1_ONLY;

            if (plc2Count > 0) {
                if (plc1Count == 0) {
                    mixedbcp = Define.MIXED_BCP.BCP2_ONLY;
                } else {
                    mixedbcp = Define.MIXED_BCP.BCP1_BCP2_MIXED;
                }
            }

            if (CMSRver2Count > 0) {
                if (CMSRver1Count > 0) {
                    mixedcmsr = Define.MIXED_CMSR.VER1_VER2_MIXED;
                } else {
                    mixedcmsr = Define.MIXED_CMSR.VER2_ONLY;
                }
            }
        }

        private void buttonRS485GroupIDSettingOpen_Click(object sender, EventArgs e) {
            if (ObjFormRS485GroupIDSetting == null || ObjFormRS485GroupIDSetting.IsDisposed) {
                ObjFormRS485GroupIDSetting = new FormRS485GroupIDSetting();
                ObjFormRS485GroupIDSetting.NotifyHDPLCManager(this.ObjHDPLCManager);
                // Windows that receive SortedGetMacList get the checked MACs deepest hop first, or
                // in the manager's order when all are at hop 0.
                ObjFormRS485GroupIDSetting.NotifyMacList(SortedGetMacList(MACLISTTYPE.UPDATELIST));
                ObjFormRS485GroupIDSetting.Show();
            }
        }

        private void buttonConnectControlMasterOpen_Click(object sender, EventArgs e) {
            if (ObjFormConnectControlMaster == null || ObjFormConnectControlMaster.IsDisposed) {
                ObjFormConnectControlMaster = new FormConnectControlMaster();
                ObjFormConnectControlMaster.Notify(this.ObjHDPLCManager, ObjDrawGridView);
                ObjFormConnectControlMaster.Show();
            }
        }

        private void buttonConnectControlTerminalOpen_Click(object sender, EventArgs e) {
            if (ObjFormConnectControlTerminal == null || ObjFormConnectControlTerminal.IsDisposed) {
                ObjFormConnectControlTerminal = new FormConnectControlTerminal();
                ObjFormConnectControlTerminal.Notify(this.ObjHDPLCManager, this.ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST));
                ObjFormConnectControlTerminal.Show();
            }
        }

        private void buttonIPAddressSettingOpen_Click(object sender, EventArgs e) {
            if (ObjFormIPAddressSetting == null || ObjFormIPAddressSetting.IsDisposed) {
                ObjFormIPAddressSetting = new FormIPAddressSetting();
                ObjFormIPAddressSetting.NotifyHDPLCManager(this.ObjHDPLCManager);
                ObjFormIPAddressSetting.NotifyMacList(SortedGetMacList(MACLISTTYPE.UPDATELIST));
                ObjFormIPAddressSetting.Show();
            }
        }

        private void buttonReboot_Click(object sender, EventArgs e) {
            if (ObjFormReboot == null || ObjFormReboot.IsDisposed) {
                ObjFormReboot = new FormReboot();
                ObjFormReboot.Notify(this.ObjHDPLCManager, this.ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST));
                ObjFormReboot.Show();
            }
        }

        private void buttonImportExportOpen_Click(object sender, EventArgs e) {
            if (ObjFormImportExport == null || ObjFormImportExport.IsDisposed) {
                ObjFormImportExport = new FormImportExport();
                ObjFormImportExport.NotifyHDPLCManager(this.ObjHDPLCManager);
                ObjFormImportExport.NotifyMacList(SortedGetMacList(MACLISTTYPE.UPDATELIST));
                ObjFormImportExport.Show();
            }
        }

        private void buttonInitial_Click(object sender, EventArgs e) {
            if (ObjFormInitial == null || ObjFormInitial.IsDisposed) {
                ObjFormInitial = new FormInitial();
                ObjFormInitial.Notify(this.ObjHDPLCManager, this.ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST));
                ObjFormInitial.Show();
            }
        }

        private void buttonFirmwareUpdateOpenPLC2_Click(object sender, EventArgs e) {
            if (ObjFormFirmwareUpdatePLC2 == null || ObjFormFirmwareUpdatePLC2.IsDisposed) {
                ObjFormFirmwareUpdatePLC2 = new FormFirmwareUpdate();
                // The true flag matches the CheckQuatro(true) condition that enables this button;
                // the general firmware window below passes false.
                ObjFormFirmwareUpdatePLC2.Notify(this, this.ObjHDPLCManager, ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST), true);
                ObjFormFirmwareUpdatePLC2.Show();
            }
        }

        private void buttonFirmwareUpdateOpenDCRW_Click(object sender, EventArgs e) {
            if (ObjFormFirmwareUpdateDCRW == null || ObjFormFirmwareUpdateDCRW.IsDisposed) {
                ObjFormFirmwareUpdateDCRW = new FormFirmwareUpdateDCRW();
                ObjFormFirmwareUpdateDCRW.NotifyHDPLCManager(this.ObjHDPLCManager);
                ObjFormFirmwareUpdateDCRW.NotifyMacList(SortedGetMacList(MACLISTTYPE.UPDATELIST));
                ObjFormFirmwareUpdateDCRW.Show();
            }
        }

        private void buttonFirmwareUpdateOpen_Click(object sender, EventArgs e) {
            if (ObjFormFirmwareUpdate == null || ObjFormFirmwareUpdate.IsDisposed) {
                ObjFormFirmwareUpdate = new FormFirmwareUpdate();
                ObjFormFirmwareUpdate.Notify(this, this.ObjHDPLCManager, ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST), false);
                ObjFormFirmwareUpdate.Show();
            }
        }

        private void buttonEtherSpeedTest_Click(object sender, EventArgs e) {
            if (ObjFormEtherSpeedTest == null || ObjFormEtherSpeedTest.IsDisposed) {
                ObjFormEtherSpeedTest = new FormEtherSpeedTest();
                ObjFormEtherSpeedTest.Show();
            }
        }

        private void buttonModeSettingOpen_DC_Click(object sender, EventArgs e) {
            if (ObjFormModeSettingDC == null || ObjFormModeSettingDC.IsDisposed) {
                ObjFormModeSettingDC = new FormModeSetting();
                // The last argument is false for DC and true for AC, matching the CheckQuatroAC
                // condition that enables each button.
                ObjFormModeSettingDC.Notify(ObjHDPLCManager, ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST), false);
                ObjFormModeSettingDC.Show();
            }
        }

        private void buttonModeSettingOpen_AC_Click(object sender, EventArgs e) {
            if (ObjFormModeSettingAC == null || ObjFormModeSettingAC.IsDisposed) {
                ObjFormModeSettingAC = new FormModeSetting();
                ObjFormModeSettingAC.Notify(ObjHDPLCManager, ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST), true);
                ObjFormModeSettingAC.Show();
            }
        }

        private void buttonSecondaryMasterOpen_Click(object sender, EventArgs e) {
            if (ObjFormSecondaryMaster == null || ObjFormSecondaryMaster.IsDisposed) {
                ObjFormSecondaryMaster = new FormSecondaryMaster();
                ObjFormSecondaryMaster.Notify(ObjHDPLCManager, ObjDrawGridView, GetCheckedMacList(MACLISTTYPE.UPDATELIST));
                ObjFormSecondaryMaster.Show();
            }
        }
    }
}
