using System;

using System.Runtime.InteropServices;

namespace HDPLC_ACCESS
{
	/// <summary>
	/// Managed facade over hdplclib.dll. Every wrapper forwards its pointers unchanged, so the
	/// caller must allocate, fill and later free each native structure (see HDPLCSendParam).
	/// </summary>
	public class HDPLCAccessAPI
	{
		/// <summary>
		/// Result codes the native library returns. The int-returning wrappers pass these through
		/// unchanged, and SUCCESS is 0.
		/// </summary>
		protected const int SUCCESS = 0;						// 正常応答
		/// <summary>
		/// FAILED is protected, so code outside this class hierarchy cannot test for it by name.
		/// </summary>
		protected const int FAILED = 8000;					// コマンド異常応答
		/// <summary>
		/// The receive-data codes are 8xxxx and the parameter and transport codes are 9xxxx.
		/// Callers can tell the two groups apart by range.
		/// </summary>
		public const int ERR_RECEIVE_DATA = 80001;			// 受信データ異常
		public const int ERR_RECEIVE_RESULT = 80002;			// コマンド結果応答データ異常
		/// <summary>
		/// 9000x codes report a send parameter that was rejected before anything was transmitted.
		/// </summary>
		public const int ERR_SEND_VCID = 90001;				// 送信パラメータ異常(VCID)
		public const int ERR_SEND_CMD_LEN = 90002;			// 送信パラメータ異常(送信コマンドデータ長)
		public const int ERR_SEND_DAT_LEN = 90003;			// 送信パラメータ異常(送信コマンドデータ長)
		public const int ERR_RECV_DAT_LEN = 90011;			// 受信データ異常(受信データ長)
		public const int ERR_RECV_BOD_LEN = 90012;			// 受信データ異常(受信ボディ長)
		public const int ERR_RECV_SER_LEN = 90013;			// 受信データ異常(受信セレクタ長)
		public const int ERR_RECV_CHKSUM = 90014;			// 受信データ異常(受信チェックサム)
		public const int ERR_RECV_DECERR = 90015;			// 受信データ異常(コマンドデコードエラー)
		/// <summary>
		/// 9001x codes cover checks on a received frame: length, body, selector, checksum, decoding
		/// and timing.
		/// </summary>
		public const int ERR_RECV_TIMEOUT = 90016;			// 受信データ異常(受信タイムアウト)
		/// <summary>
		/// The comment gives a 65 ms window for this no-response code.
		/// </summary>
		public const int ERR_RECV_NORES = 90017;			// 受信データ異常(65ms以内の応答無し)
		/// <summary>
		/// 9002x and 9003x codes come from opening and configuring the COM port and from transfers
		/// on it.
		/// </summary>
		public const int ERR_COM_PORT_OPEN = 90021;			// COMポートエラー(COMポートOpenエラー)
		public const int ERR_COM_PORT_CLOSE = 90022;			// COMポートエラー(COMポートClose失敗)
		public const int ERR_COM_PORT_SEL = 90023;			// COMポートエラー(COMポート未Open)
		public const int ERR_COM_SEND_DAT = 90024;			// COMポートエラー(送信パラメータ異常)
		public const int ERR_COM_SEND_LEN = 90025;			// COMポートエラー(送信失敗(blocking==FALSE))
		public const int ERR_COM_NO_TE = 90026;		    	// COMポートエラー(TE端子無し)
		public const int ERR_COM_RECV_DAT = 90027;			// COMポートエラー(受信パラメータ異常)
		public const int ERR_COM_RECV_LEN = 90028;			// COMポートエラー(受信失敗(blocking==FALSE))
		public const int ERR_COM_BAUDRATE = 90031;			// COMポートエラー(通信速度設定エラー)
		public const int ERR_COM_BYTESIZE = 90032;			// COMポートエラー(データビット数設定エラー)
		public const int ERR_COM_PARITY = 90033;			// COMポートエラー(パリティ設定エラー)
		public const int ERR_COM_STOPBITS = 90034;			// COMポートエラー(ストップビット設定エラー)
		public const int ERR_COM_INITDEV = 90035;			// COMポートエラー(デバイスコンテキスト初期化失敗)
		/// <summary>
		/// 9004x and 9005x codes come from socket setup, binding, connecting and transfers over
		/// Ethernet.
		/// </summary>
		public const int ERR_ETH_SOCK_OPEN = 90041; 		// Ethernetエラー(Socket Open失敗)
		public const int ERR_ETH_SOCK_CLOSE = 90042;		// Ethernetエラー(Socket Close失敗)
		public const int ERR_ETH_SOCK_SEL = 90043;			// Ethernetエラー(Open前にSocket使用)
		public const int ERR_ETH_SEND_DAT = 90044;			// Ethernetエラー(送信パラメータ異常)
		public const int ERR_ETH_SEND_LEN = 90045;			// Ethernetエラー(送信失敗)
		public const int ERR_ETH_BUF_FUL = 90046;			// Ethernetエラー(受信バッファ不足)
		public const int ERR_ETH_RECV_DAT = 90047;			// Ethernetエラー(受信パラメータ異常)
		public const int ERR_ETH_RECV_LEN = 90048;			// Ethernetエラー(受信失敗)
		public const int ERR_ETH_LOC_IP = 90051;			// Ethernetエラー(Local IPが指定されていない)
		public const int ERR_ETH_SOCKOPT = 90052;			// Ethernetエラー(Socketオプション設定失敗)
		public const int ERR_ETH_BIND = 90053;				// Ethernetエラー(Bind失敗)
		public const int ERR_ETH_REM_IP = 90054;			// Ethernetエラー(Remote IPが指定されていない)
		public const int ERR_ETH_CONNECT = 90055;			// Ethernetエラー(Connect失敗)
		public const int ERR_ETH_NO_ADAPT = 90056;			// Ethernetエラー(通信インターフェースが見つからない)
		public const int ERR_ETH_MEM = 90057;				// Ethernetエラー(メモリー確保失敗)
		public const int ERR_ETH_MAC = 90058;				// Ethernetエラー(MACアドレス設定失敗)
		/// <summary>
		/// Firmware codes are returned only by the FirmUp family of calls.
		/// </summary>
		public const int ERR_FIRM_SIZE = 90061;				// ファームウェア更新エラー(サイズ異常)
		public const int ERR_FIRM_ACK = 90062;				// ファームウェア更新エラー(全体Ackエラー)
		/// <summary>
		/// Remote codes come from building the relay command, in both the serial and the Ethernet
		/// remote paths.
		/// </summary>
		public const int ERR_RMTE_CMD_LEN = 90071;			// リモートコマンドエラー(コマンド長異常)
		public const int ERR_RMTE_CMD_ERR = 90072;			// リモートコマンドエラー(コマンドコードエラー)

		/// <summary>
		/// シリアル経由の制御コマンドのチェック
		/// </summary>
		public static int ChkSerial(IntPtr pCom)
		{
			// pCom must point to a marshalled COM_PARA. The documented results include a
			// TE-not-present state, so check this before CmdSerial.
			return NativeMethods.ChkSerial(pCom);
		}

		/// <summary>
		/// シリアル経由の制御コマンド発行
		/// </summary>
		public static int CmdSerial(IntPtr pRwData, IntPtr pSerPara)
		{
			// pRwData is an RW_DATA built by CreateRW_DATA. The reply is written into its read
			// buffer, and ReadLen is updated for the caller to read back.
			return NativeMethods.CmdSerial(pRwData, pSerPara);
		}

		/// <summary>
		/// リモート先へシリアル経由の制御コマンド発行
		/// </summary>
		public static int RemoteSerial(IntPtr pRwData, IntPtr pSerPara, IntPtr pRmtPara)
		{
			// pRmtPara adds the relay's MAC address and wait time, which come from
			// CreateREMOTE_PARA, on top of the plain serial call.
			return NativeMethods.RemoteSerial(pRwData, pSerPara, pRmtPara);
		}

		/// <summary>
		/// ARPキャッシュを削除
		/// </summary>
		public static bool ClrARP(IntPtr pIPAddr)
		{
			// This returns bool, not a result code. GetErr is the only place that gives more
			// detail on a failure.
			return NativeMethods.ClrARP(pIPAddr);
		}

		/// <summary>
		/// ARPキャッシュを設定
		/// </summary>
		public static bool SetARP(IntPtr pIPAddr, IntPtr pMacAddr)
		{
			// Both pIPAddr and pMacAddr are native pointers. This wrapper does not convert them.
			return NativeMethods.SetARP(pIPAddr, pMacAddr);
		}

		/// <summary>
		/// Ethernetの制御コマンド発行
		/// </summary>
		public static int CmdEther(IntPtr pRwData, IntPtr pEthPara)
		{
			// Single-target Ethernet command. pEthPara comes from CreateETHER_PARA, which marshals
			// the current local and remote addresses and ports.
			return NativeMethods.CmdEther(pRwData, pEthPara);
		}

		/// <summary>
		/// リモート経由でEthernetの制御コマンド発行
		/// </summary>
		public static int RemoteEther(IntPtr pRwData, IntPtr pEthPara, IntPtr pRmtPara)
		{
			// Same as CmdEther, but relayed through the device named in pRmtPara.
			return NativeMethods.RemoteEther(pRwData, pEthPara, pRmtPara);
		}

		/// <summary>
		/// Ethernetの制御コマンド発行(ブロードキャスト)
		/// </summary>
		public static int ParaCmdEther(IntPtr pRwData, IntPtr pEthPara)
		{
			// pRwData here must be a PARA_RW_DATA, not an RW_DATA. SUCCESS only means the send
			// completed, and the result for each device is in the ErrNum array.
			return NativeMethods.ParaCmdEther(pRwData, pEthPara);
		}

		/// <summary>
		/// Ethernetのファームウェア更新
		/// </summary>
		public static int FirmUp(IntPtr pRwData, IntPtr pEthPara)
		{
			// Per the native documentation this also takes PARA_RW_DATA. A SUCCESS result still
			// needs the error codes checked.
			return NativeMethods.FirmUp(pRwData, pEthPara);
		}

		/// <summary>
		/// リモート経由でEthernetのファームウェア更新
		/// </summary>
		public static int RemoteFirmUp(IntPtr pRwData, IntPtr pEthPara, IntPtr pRmtPara)
		{
			// Relayed firmware update. It can also return ERR_FIRM_SIZE and ERR_FIRM_ACK.
			return NativeMethods.RemoteFirmUp(pRwData, pEthPara, pRmtPara);
		}

		/// <summary>
		/// Ethernetのファームウェア更新(ブロードキャスト)
		/// </summary>
		public static int ParaFirmUp(IntPtr pRwData, IntPtr pEthPara)
		{
			// Broadcast firmware update. Read the per-device ErrNum array after it returns
			// SUCCESS.
			return NativeMethods.ParaFirmUp(pRwData, pEthPara);
		}

		/// <summary>
		/// シリアル経由のファームウェア更新
		/// </summary>
		public static int FirmUpSerial(IntPtr pRwData, IntPtr pSerPara)
		{
			// Serial firmware update takes a plain RW_DATA, not the per-device structure.
			return NativeMethods.FirmUpSerial(pRwData, pSerPara);
		}

		/// <summary>
		/// リモート先へシリアル経由のファームウェア更新
		/// </summary>
		public static int RemoteFirmUpSerial(IntPtr pRwData, IntPtr pSerPara, IntPtr pRmtPara)
		{
			// Relayed serial firmware update. It combines the remote-command codes with the
			// firmware codes.
			return NativeMethods.RemoteFirmUpSerial(pRwData, pSerPara, pRmtPara);
		}

		/// <summary>
		/// 発生したエラーを取得
		/// </summary>
		public static IntPtr GetErr()
		{
			// Returns a native char* owned by the library. The wrapper neither copies nor frees
			// it.
			return NativeMethods.GetErr();
		}

		/// <summary>
		/// サンプルマクロ用キャンセル
		/// </summary>
		public static void OperationCancel()
		{
			// Asks the native side to cancel the current operation. The native library controls
			// how soon that takes effect.
			NativeMethods.OperationCancel();
		}

		/// <summary>
		/// REMO-EL Modbusゲートウェイ機能設定（認証FA ID更新）
		/// </summary>
		public static void AccessIdSetup(IntPtr p_newid)
		{
			// p_newid must point to the new ID in the layout the native side expects. No result is
			// returned.
			NativeMethods.AccessIdSetup(p_newid);
		}

		/// <summary>
		/// P/Invoke declarations. All of them use Cdecl, so the caller pops the stack and the
		/// signatures must match the DLL's exports exactly.
		/// </summary>
		static class NativeMethods
		{
			/// <summary>
			/// シリアル経由 -> 計測器(AFE除く)
			///								制御コマンドのチェックを行います。
			/// </summary>
			/// <param name="pCom">通信に使用するCOM情報(COM_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常、
			///							ERR_COM_PORT_SEL:COMポートが未Open、
			///							ERR_COM_NO_TE:COMポートにTEが来ていない、
			///							ERR_COM_SEND_LEN:コマンドのチェックに失敗(MODEMがTEを解除した)、
			///							himself:自分自身の状態取得、
			///							other: ゲートウェイ機器の状態取得</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int ChkSerial(IntPtr pCom);

			/// <summary>
			/// シリアル経由 -> 計測器(AFE除く)
			///								シリアル通信経由の制御コマンドを発行します。
			/// </summary>
			/// <param name="pRwData">送受信データ情報(RW_DATA構造体へのポインタ)</param>
			/// <param name="pSerPara">通信に使用するCOM情報(COM_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常、
			///							ERR_COM_PORT_SEL:COMポート未OPEN、
			///							ERR_COM_NO_TE:COMポートにTEが来ていない</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int CmdSerial(IntPtr pRwData, IntPtr pSerPara);

			/// <summary>
			/// シリアル経由 -> 計測器(AFE除く)
			///								リモート先にシリアル通信経由の制御コマンドを発行します。
			/// </summary>
			/// <param name="pRwData">送受信データ情報(RW_DATA構造体へのポインタ)</param>
			/// <param name="pSerPara">通信に使用するCOM情報(COM_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常、
			///							ERR_COM_PORT_SEL:COMポート未OPEN、
			///							ERR_COM_NO_TE:COMポートにTEが来ていない、
			///							ERR_RMTE_CMD_LEN:リモートコマンド生成時のコマンド長異常、
			///							ERR_RMTE_CMD_ERR:リモートコマンド生成時にコマンド未設定、
			///							ERR_COM_SEND_DAT:リモートコマンド送信時のパラメータ異常、
			///							ERR_COM_SEND_LEN:リモートコマンド送信失敗、
			///							ERR_COM_RECV_DAT:リモートコマンド受信時のパラメータ異常、
			///							ERR_COM_RECV_LEN:リモートコマンド受信失敗</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int RemoteSerial(IntPtr pRwData, IntPtr pSerPara, IntPtr pRmtPara);

			/// <summary>
			/// ネットワーク(UDP) -> DC計測器
			///								ARPキャッシュを削除
			/// </summary>
			/// <param name="pIPAddr">削除するARPキャッシュのIPアドレス</param>
			/// <returns int型><para>削除に成功:正常、
			///							削除に失敗:異常</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern bool ClrARP(IntPtr pIPAddr);

			/// <summary>
			/// ネットワーク(UDP) -> DC計測器
			///								ARPキャッシュを設定
			/// </summary>
			/// <param name="pIPAddr">設定するARPキャッシュのIPアドレス</param>
			/// <param name="pMacAddr">設定するARPキャッシュのMacアドレス</param>
			/// <returns int型><para>設定に成功:正常、
			///							設定に失敗:異常</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern bool SetARP(IntPtr pIPAddr, IntPtr pMacAddr);

			/// <summary>
			/// ネットワーク(UDP) -> DC計測器
			///								Ethernetの制御コマンドを発行する
			///								(RX53、VM系、遅延計測器のみ対象)
			/// </summary>
			/// <param name="pRwData">送受信データ情報(RW_DATA構造体へのポインタ)</param>
			/// <param name="pEthPara">Ethernete通信情報(ETHER_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常、
			///							ERR_ETH_LOC_IP:Local IP設定エラー、
			///							ERR_ETH_SOCK_OPEN:ソケット生成エラー、
			///							ERR_ETH_SOCKOPT:ソケットオプション設定エラー、
			///							ERR_ETH_BIND:ソケットへのIPアドレス設定エラー、
			///							ERR_ETH_REM_IP:Remote IP設定エラー、
			///							ERR_ETH_SOCK_SEL:Open前にソケット送信、
			///							ERR_ETH_SEND_DAT:送信コマンド-内部エラー、
			///							ERR_ETH_SEND_LEN:コマンド送信失敗、
			///							ERR_ETH_RECV_DAT:受信バッファ-内部エラー、
			///							ERR_ETH_RECV_LEN:応答受信失敗</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int CmdEther(IntPtr pRwData, IntPtr pEthPara);

			/// <summary>
			/// ネットワーク(UDP) -> DC計測器
			///								リモート経由でEthernetの制御コマンドを発行する
			///								(RX53、VM系、遅延計測器のみ対象)
			/// </summary>
			/// <param name="pRwData">送受信データ情報(RW_DATA構造体へのポインタ)</param>
			/// <param name="pEthPara">Ethernete通信情報(ETHER_PARA構造体へのポインタ)</param>
			/// <param name="pRmtPara">リモート用情報(REMOTE_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常、
			///							ERR_ETH_LOC_IP:Local IP設定エラー、
			///							ERR_ETH_SOCK_OPEN:ソケット生成エラー、
			///							ERR_ETH_SOCKOPT:ソケットオプション設定エラー、
			///							ERR_ETH_BIND:ソケットへのIPアドレス設定エラー、
			///							ERR_ETH_REM_IP:Remote IP設定エラー、
			///							ERR_ETH_SOCK_SEL:Open前にソケット送信、
			///							ERR_ETH_SEND_DAT:送信コマンド-内部エラー、
			///							ERR_ETH_SEND_LEN:コマンド送信失敗、
			///							ERR_ETH_RECV_DAT:受信バッファ-内部エラー、
			///							ERR_ETH_RECV_LEN:応答受信失敗</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int RemoteEther(IntPtr pRwData, IntPtr pEthPara, IntPtr pRmtPara);

			/// <summary>
			/// ネットワーク(UDP) -> DC計測器
			///								Ethernetの制御コマンドを発行する(ブロードキャスト)
			///								(RX53、VM系、遅延計測器のみ対象)
			/// </summary>
			/// <param name="pRwData">送受信データ情報(PARA_RW_DATA構造体へのポインタ)</param>
			/// <param name="pEthPara">Ethernete通信情報(ETHER_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常(エラーコードを確認)、
			///							ERR_ETH_LOC_IP:Local IP設定エラー、
			///							ERR_ETH_SOCK_OPEN:ソケット生成エラー、
			///							ERR_ETH_SOCKOPT:ソケットオプション設定エラー、
			///							ERR_ETH_BIND:ソケットへのIPアドレス設定エラー、
			///							ERR_ETH_REM_IP:Remote IP設定エラー、
			///							ERR_ETH_SOCK_SEL:Open前にソケット送信、
			///							ERR_ETH_SEND_DAT:送信コマンド-内部エラー、
			///							ERR_ETH_SEND_LEN:コマンド送信失敗、
			///							ERR_ETH_RECV_DAT:受信バッファ-内部エラー</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int ParaCmdEther(IntPtr pRwData, IntPtr pEthPara);
			
			/// <summary>
			/// ネットワーク(UDP) -> DC計測器
			///								Ethernetのファームウェア更新を行う
			///								(RX53、VM系、遅延計測器のみ対象)
			/// </summary>
			/// <param name="pRwData">送受信データ情報(PARA_RW_DATA構造体へのポインタ)</param>
			/// <param name="pEthPara">Ethernete通信情報(ETHER_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常(エラーコードを確認)、
			///							ERR_ETH_LOC_IP:Local IP設定エラー、
			///							ERR_ETH_SOCK_OPEN:ソケット生成エラー、
			///							ERR_ETH_SOCKOPT:ソケットオプション設定エラー、
			///							ERR_ETH_BIND:ソケットへのIPアドレス設定エラー、
			///							ERR_ETH_REM_IP:Remote IP設定エラー、
			///							ERR_ETH_SOCK_SEL:Open前にソケット送信、
			///							ERR_ETH_SEND_DAT:送信コマンド-内部エラー、
			///							ERR_ETH_SEND_LEN:コマンド送信失敗、
			///							ERR_ETH_RECV_DAT:受信バッファ-内部エラー、
			///							ERR_FIRM_SIZE:ファイル-サイズ不正、
			///							ERR_FIRM_ACK:本体ACK取得不正</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int FirmUp(IntPtr pRwData, IntPtr pEthPara);

			/// <summary>
			/// ネットワーク(UDP) -> シリアル経由 -> 計測器(AFE除く)
			///								リモートに対して、Etherの制御コマンドを発行する
			///								(RX53、VM系、遅延計測器のみ対象)
			/// </summary>
			/// <param name="pRwData">送受信データ情報(PARA_RW_DATA構造体へのポインタ)</param>
			/// <param name="pEthPara">Ethernete通信情報(ETHER_PARA構造体へのポインタ)</param>
			/// <param name="pRmtPara">リモート用情報(REMOTE_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常(エラーコードを確認)、
			///							ERR_ETH_LOC_IP:Local IP設定エラー、
			///							ERR_ETH_SOCK_OPEN:ソケット生成エラー、
			///							ERR_ETH_SOCKOPT:ソケットオプション設定エラー、
			///							ERR_ETH_BIND:ソケットへのIPアドレス設定エラー、
			///							ERR_ETH_REM_IP:Remote IP設定エラー、
			///							ERR_ETH_SOCK_SEL:Open前にソケット送信、
			///							ERR_ETH_SEND_DAT:送信コマンド-内部エラー、
			///							ERR_ETH_SEND_LEN:コマンド送信失敗、
			///							ERR_ETH_RECV_DAT:受信バッファ-内部エラー、
			///							ERR_FIRM_SIZE:ファイル-サイズ不正、
			///							ERR_FIRM_ACK:本体ACK取得不正</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int RemoteFirmUp(IntPtr pRwData, IntPtr pEthPara, IntPtr pRmtPara);

			/// <summary>
			/// ネットワーク(UDP) -> DC計測器
			///								Ethernetの制御コマンドを発行する(ブロードキャスト)
			///								(RX53、VM系、遅延計測器のみ対象)
			/// </summary>
			/// <param name="pRwData">送受信データ情報(PARA_RW_DATA構造体へのポインタ)</param>
			/// <param name="pEthPara">Ethernete通信情報(ETHER_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常(エラーコードを確認)、
			///							ERR_ETH_LOC_IP:Local IP設定エラー、
			///							ERR_ETH_SOCK_OPEN:ソケット生成エラー、
			///							ERR_ETH_SOCKOPT:ソケットオプション設定エラー、
			///							ERR_ETH_BIND:ソケットへのIPアドレス設定エラー、
			///							ERR_ETH_REM_IP:Remote IP設定エラー、
			///							ERR_ETH_SOCK_SEL:Open前にソケット送信、
			///							ERR_ETH_SEND_DAT:送信コマンド-内部エラー、
			///							ERR_ETH_SEND_LEN:コマンド送信失敗、
			///							ERR_ETH_RECV_DAT:受信バッファ-内部エラー</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int ParaFirmUp(IntPtr pRwData, IntPtr pEthPara);

			/// <summary>
			/// シリアル経由 -> 計測器(AFE除く)
			///								シリアル通信経由でファームウェア更新を行います。
			/// </summary>
			/// <param name="pRwData">送受信データ情報(RW_DATA構造体へのポインタ)</param>
			/// <param name="pSerPara">通信に使用するCOM情報(COM_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常(エラーコードを確認)、
			///							ERR_COM_NO_TE:COMポートにTEが来ていない、
			///							ERR_FIRM_SIZE:ファイル-サイズ不正、
			///							ERR_FIRM_ACK:本体ACK取得不正</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int FirmUpSerial(IntPtr pRwData, IntPtr pSerPara);

			/// <summary>
			/// シリアル経由 -> 計測器(AFE除く)
			///								リモート先にシリアル通信経由のファームウェア更新を行います。
			/// </summary>
			/// <param name="pRwData">送受信データ情報(RW_DATA構造体へのポインタ)</param>
			/// <param name="pSerPara">通信に使用するCOM情報(COM_PARA構造体へのポインタ)</param>
			/// <param name="pRmtPara">リモート用情報(REMOTE_PARA構造体へのポインタ)</param>
			/// <returns int型><para>SUCCESS:正常(エラーコードを確認)、
			///							ERR_COM_NO_TE:COMポートにTEが来ていない、
			///							ERR_RMTE_CMD_LEN:リモートコマンド生成時のコマンド長異常、
			///							ERR_RMTE_CMD_ERR:リモートコマンド生成時にコマンド未設定、
			///							ERR_FIRM_SIZE:ファイル-サイズ不正、
			///							ERR_FIRM_ACK:本体ACK取得不正、
			///							ERR_COM_SEND_DAT:リモートコマンド送信時のパラメータ異常、
			///							ERR_COM_SEND_LEN:リモートコマンド送信失敗、
			///							ERR_COM_RECV_DAT:リモートコマンド受信時のパラメータ異常、
			///							ERR_COM_RECV_LEN:リモートコマンド受信失敗</para></returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern int RemoteFirmUpSerial(IntPtr pRwData, IntPtr pSerPara, IntPtr pRmtPara);

			/// <summary>
			/// Ethernet、シリアル通信で発生したエラーを取得する
			/// </summary>
			/// <returns char*型>エラー情報</returns>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern IntPtr GetErr();

			/// <summary>
			/// サンプルマクロ用キャンセル
			/// </summary>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern void OperationCancel();

			/// <summary>
			/// REMO-EL Modbusゲートウェイ機能設定（認証FA ID更新）
			/// </summary>
			/// <param name="p_newid">認証FA ID</param>
			[DllImport("hdplclib.dll", CallingConvention = CallingConvention.Cdecl)]
			internal static extern void AccessIdSetup(IntPtr p_newid);
		}
	}
}
