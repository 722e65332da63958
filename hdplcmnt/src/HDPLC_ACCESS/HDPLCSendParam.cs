/*
 * Holds the serial and Ethernet settings plus per-mode, per-command timing tables, and turns them
 * into unmanaged blocks for the native calls in HDPLCAccessAPI. A caller picks a RW_PARA with
 * GetRW_PARA and a wait with GetRemoteWait, then builds pointers with the Create methods, passes
 * them to a native call, and reads replies with GetReadDataFromRW_DATA,
 * GetReadDataFromPARA_RW_DATA or GetErrNumFromPARA_RW_DATA. Every Create pointer must later go to
 * its matching Release method, which frees the nested buffers as well as the struct. Release must
 * come after the reads, since the reads follow the same pointers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using hdplcmnt;

namespace HDPLC_ACCESS
{
	/// <summary>
	/// HDPLCAccessAPIアクセス安全リスト(開発者様での管理推奨)
	/// </summary>
	public class HDPLCAccessSafelist
	{
		/// <summary>
		/// HDPLCAccessAPIアクセス安全リスト
		/// [アクセス安全Mac数、2]：[自身，Block方向2方向分]
		///  1列目：アクセス安全リストを格納
		///  2行目：WHITE Mac～BLACK MacでAFEの届くMac(min/min/min,max/max/max,FFFFFF/FFFFFF/FFFFFF)
		/// </summary>
		public string[,] AccessibleMacList = {
					{ "00:00:00:00:00:00","FF:FF:FF:FF:FF:FF"},				// アクセス制御対象外設定
					{ "02:00:00:00:00:01","02:00:00:00:00:02"},				// 安全機能DCM ID0.0.0～0.FF.FFのBlock対象
					{ "FF:FF:FF:FF:FF:FF","FF:FF:FF:FF:FF:FF"	} };		// 全対象（診断目的で使用）

		/// <summary>
		/// REMO-EL Modbusゲートウェイ 認証FA ID
		/// </summary>
		public uint Vender_identifier = 0x0B4E7E67;
	};

	/// <summary>
	/// 送信条件パラメータ
	/// </summary>
	public class HDPLCSendParam
	{
		/// <summary>
		/// SEND_MODE_SERILAL and SEND_MODE_SERILAL_LOCAL are both 0, so they name the same row;
		/// these constants index the first dimension of ObjRW_PARA and RemoteWait, sized by
		/// SEND_MODE_MAX.
		/// </summary>
		public const int SEND_MODE_SERILAL = 0;
		public const int SEND_MODE_SERILAL_LOCAL = 0;
		public const int SEND_MODE_SERILAL_REMOTE = 1;
		public const int SEND_MODE_ETHER_LOCAL = 2;
		public const int SEND_MODE_ETHER_REMOTE = 3;
		public const int SEND_MODE_ETHER_PARA = 4;
		public const int SEND_MODE_ETHER_SEQUENTIAL = 5;
		public const int SEND_MODE_MAX = 6;

		/// <summary>
		/// These constants index the second dimension of both tables, sized by CMD_TYPE_MAX.
		/// </summary>
		public const int CMD_TYPE_GET = 0;
		public const int CMD_TYPE_SET = 1;
		public const int CMD_TYPE_FIRMUP = 2;
		public const int CMD_TYPE_MAX = 3;

		/// <summary>
		/// StructureToPtr copies these values only when CreateSERIAL_PARA or CreateETHER_PARA runs,
		/// so later setter calls do not reach a pointer that already exists.
		/// </summary>
		protected SERIAL_PARA SerialPara;
		protected ETHER_PARA EtherPara;
		/// <summary>
		/// Filled by Init and read only through GetRW_PARA, which may scale the timeout and replace
		/// the retry count.
		/// </summary>
		protected RW_PARA[,] ObjRW_PARA;
		/// <summary>
		/// Wait times in ms per mode and command, read through GetRemoteWait.
		/// </summary>
		protected ushort[,] RemoteWait;
		/// <summary>
		/// ExtendTimeout multiplies timeouts and waits, and ExtendRetry replaces the retry count;
		/// both start at 1, which changes nothing.
		/// </summary>
		protected int ExtendTimeout;
		protected int ExtendRetry;

		/// <summary>
		/// Holds the adjusted entry that GetRW_PARA returns when an extension applies.
		/// </summary>
		protected RW_PARA TimeoutMltiple_RARA;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCSendParam()
		{
			SerialPara = new SERIAL_PARA();
			EtherPara = new ETHER_PARA();
			ObjRW_PARA = new RW_PARA[SEND_MODE_MAX, CMD_TYPE_MAX];
			// Init replaces this array with its own literal table straight away.
			RemoteWait = new ushort[SEND_MODE_MAX, CMD_TYPE_MAX];
			ExtendTimeout = 1;
			ExtendRetry = 1;

			// Init needs the arrays above to exist already; calling it again later resets the
			// tables and links but leaves ExtendTimeout and ExtendRetry alone.
			Init();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init()
		{
			// 初期通信パラメータ
			SerialPara.Com = "";
			// Default is 9600 baud, 8 data bits, no parity, one stop bit; SetSerialParam with an
			// empty baud picks 115200 instead.
			SerialPara.BaudRate = 9600;
			SerialPara.ByteSize = 8;
			SerialPara.Parity = "NO";
			SerialPara.StopBits = "ONE";
			EtherPara.LocalAddr = "";
			EtherPara.LocalPort = 0;
			// Used unless SetEtherRemoteIP or SetEtherParam changes it; the local address starts
			// empty.
			EtherPara.RemoteAddr = "192.168.0.249";
			EtherPara.RemotePort = 49152;

			// 初期送受信/リモートリトライ回数パラメータ
			ObjRW_PARA[SEND_MODE_SERILAL,CMD_TYPE_GET] = new RW_PARA(2500, -1, 0);
			// GET entries get shorter first values on Ethernet (1500) than SET and FIRMUP. Only
			// the local and broadcast Ethernet GET entries have a second value other than -1
			// (200).
			ObjRW_PARA[SEND_MODE_SERILAL, CMD_TYPE_SET] = new RW_PARA(2500, -1, 2);
			ObjRW_PARA[SEND_MODE_SERILAL, CMD_TYPE_FIRMUP] = new RW_PARA(2500, -1, 2);
			ObjRW_PARA[SEND_MODE_SERILAL_REMOTE, CMD_TYPE_GET] = new RW_PARA(3000, -1, 0);
			ObjRW_PARA[SEND_MODE_SERILAL_REMOTE, CMD_TYPE_SET] = new RW_PARA(3000, -1, 2);
			ObjRW_PARA[SEND_MODE_SERILAL_REMOTE, CMD_TYPE_FIRMUP] = new RW_PARA(3000, -1, 2);
			ObjRW_PARA[SEND_MODE_ETHER_LOCAL, CMD_TYPE_GET] = new RW_PARA(1500, 200, 0);
			ObjRW_PARA[SEND_MODE_ETHER_LOCAL, CMD_TYPE_SET] = new RW_PARA(2500, -1, 2);
			ObjRW_PARA[SEND_MODE_ETHER_LOCAL, CMD_TYPE_FIRMUP] = new RW_PARA(3000, -1, 2);
			ObjRW_PARA[SEND_MODE_ETHER_REMOTE, CMD_TYPE_GET] = new RW_PARA(1500, -1, 0);
			ObjRW_PARA[SEND_MODE_ETHER_REMOTE, CMD_TYPE_SET] = new RW_PARA(2500, -1, 2);
			ObjRW_PARA[SEND_MODE_ETHER_REMOTE, CMD_TYPE_FIRMUP] = new RW_PARA(3000, -1, 2);
			ObjRW_PARA[SEND_MODE_ETHER_PARA, CMD_TYPE_GET] = new RW_PARA(1500, 200, 0);
			ObjRW_PARA[SEND_MODE_ETHER_PARA, CMD_TYPE_SET] = new RW_PARA(2500, -1, 2);
			ObjRW_PARA[SEND_MODE_ETHER_PARA, CMD_TYPE_FIRMUP] = new RW_PARA(3000, -1, 2);

			// 初期リモートパラメータ１：応答同期時間 *単位[ms]
			RemoteWait = new ushort[SEND_MODE_MAX, CMD_TYPE_MAX]{
				{0, 0, 0},							// Get/Set/FirmUp
				{30, 30, 150},						// Get/Set/FirmUp
				{0, 0, 0},							// Get/Set/FirmUp
				{10, 20, 150},						// Get/Set/FirmUp
				{0, 0, 0},
				{0, 0, 0}
			};
		}

		/// <summary>
		/// シリアル通信パラメータを設定
		/// </summary>
		/// <param name="com_port">COM番号</param>
		/// <param name="baud">ボーレート</param>
		/// <param name="bit_length">ビット長</param>
		/// <param name="parity">パリティ</param>
		/// <param name="stop_bit">ストップビット</param>
		public void SetSerialParam(string com_port, string baud, string bit_length, string parity, string stop_bit) 
		{ 
			// COM番号
			if(com_port == "")
			{
				// An empty COM name becomes "0".
				SerialPara.Com = "0";
			}
			else
			{
				SerialPara.Com = com_port;
			}

			// ボーレート
			if (baud == "")
			{
				// An empty baud selects 115200, not Init's 9600.
				SerialPara.BaudRate = 115200;
			}
			else
			{
				// The " bps" suffix is removed, so "38400 bps" gives 38400; text that fails to
				// parse sets BaudRate to 0, because TryParse writes 0 on failure and its result is
				// not checked.
				int.TryParse(baud.Replace(" bps", ""), out this.SerialPara.BaudRate);
			}

			// ビット長
			if(bit_length == "")
			{
				SerialPara.ByteSize = 8;
			}
			else
			{
				// "7 bit" gives 7; a parse failure likewise leaves 0.
				int.TryParse(bit_length.Replace(" bit", ""), out this.SerialPara.ByteSize);
			}

			// パリティ
			switch (parity)
			{
				// Maps the UI labels to the strings sent to the native side: "1 Fixed" becomes
				// MARK and "0 Fixed" becomes SPACE; any other value, null included, falls to NO.
				case "None":
					SerialPara.Parity = "NO";
					break;
				case "Odd":
					SerialPara.Parity = "ODD";
					break;
				case "Even":
					SerialPara.Parity = "EVEN";
					break;
				case "1 Fixed":
					SerialPara.Parity = "MARK";
					break;
				case "0 Fixed":
					SerialPara.Parity = "SPACE";
					break;
				default:
					SerialPara.Parity = "NO";
					break;
			}

			// ストップビット
			switch (stop_bit)
			{
				// Only "2 bit" selects TWO; everything else is ONE.
				case "1 bit":
					SerialPara.StopBits = "ONE";
					break;
				case "2 bit":
					SerialPara.StopBits = "TWO";
					break;
				default:
					SerialPara.StopBits = "ONE";
					break;
			}
		}

		/// <summary>
		/// 送受信/リモートリトライ回数用パラメータ、送信モード/送信コマンド設定
		/// リモート先送受信、送受信回りの拡張(2および3のみ有効)
		/// </summary>
		/// <param name="row">送信モード／リモート経由</param>
		/// <param name="col">送信コマンド</param>
		/// <returns>送受信/リモートリトライ回数用パラメータ、送信モード/送信コマンド情報</returns>
		public RW_PARA GetRW_PARA(int row, int col)
		{
			// With the defaults (1, 1) this branch is still taken, but neither adjustment below
			// applies, so the entry comes back unchanged.
			if(ExtendTimeout != 1 || ExtendRetry > 0)
			{
				TimeoutMltiple_RARA = ObjRW_PARA[row, col];

				if (ExtendTimeout != 1)
				{
					// Example: Ethernet local GET at 1500 with ExtendTimeout 3 returns 4500;
					// ExtendTimeout 0 returns 0.
					TimeoutMltiple_RARA.Timeout = TimeoutMltiple_RARA.Timeout * ExtendTimeout;
				}
				if (ExtendRetry > 1)
				{
					// The retry count is replaced, not added to; ExtendRetry of 1 or less keeps
					// the table's value.
					TimeoutMltiple_RARA.Retry = ExtendRetry;
				}
				// 複数台指定の場合、Get取れない端末も発生するためタイマー値は変更しない

				return TimeoutMltiple_RARA;
			}
			else
			{
				// Reached only when ExtendTimeout is 1 and ExtendRetry is 0 or less.
				return ObjRW_PARA[row, col];
			}
		}

		/// <summary>
		/// リモート先送受信、リモート先 Wait Time用情報の取得(拡張無し)
		/// </summary>
		/// <param name="row">送信モード／リモート経由</param>
		/// <param name="col">送信コマンド</param>
		/// <returns>リモート先 Wait Time用情報</returns>
		public ushort GetRemoteWait(int row, int col)
		{
			// Only multipliers above 1 scale the wait. Example: remote serial FIRMUP 150 × 4 = 600
			// ms. In the default unchecked context the ushort cast wraps: 150 × 500 = 75000
			// becomes 9464.
			if (ExtendTimeout > 1)
			{
				return (ushort)(RemoteWait[row, col] * ExtendTimeout);
			}
			else
			{
				return RemoteWait[row, col];
			}
		}

		/// <summary>
		/// 送信するシリアル情報用のポインタを生成
		/// </summary>
		/// <returns>シリアル情報用のポインタ</returns>
		public IntPtr CreateSERIAL_PARA()
		{
			// Must be freed with ReleaseSERIAL_PARA.
			IntPtr ptr_Serial_para = Marshal.AllocCoTaskMem(Marshal.SizeOf(SerialPara));
			// fDeleteOld is false because the block is fresh and holds no earlier structure to
			// destroy.
			Marshal.StructureToPtr(SerialPara, ptr_Serial_para, false);
			return ptr_Serial_para;
		}

		/// <summary>
		/// 送信するイーサ情報用のポインタを生成
		/// </summary>
		/// <returns>イーサ情報用のポインタ</returns>
		public IntPtr CreateETHER_PARA()
		{
			// Must be freed with ReleaseETHER_PARA.
			IntPtr ptr_Ether_para = Marshal.AllocCoTaskMem(Marshal.SizeOf(EtherPara));
			Marshal.StructureToPtr(EtherPara, ptr_Ether_para, false);
			return ptr_Ether_para;
		}

		/// <summary>
		/// 送信・受信用バッファを持つ通信情報を生成
		/// </summary>
		/// <param name="vcid">VCF ID</param>
		/// <param name="send_data">送信バッファ</param>
		/// <param name="rw_para">送受信リトライ回数用パラメータ</param>
		/// <returns>通信情報のポインタ</returns>
		public IntPtr CreateRW_DATA(int vcid, byte[] send_data, RW_PARA rw_para)
		{
			// The RW_PARA passed in usually comes from GetRW_PARA, so any extended timeout and
			// retry are carried here.
			RW_DATA rw_data = new RW_DATA();

			rw_data.Vcid = vcid;
			rw_data.Retry = rw_para.Retry;
			rw_data.Timeout = rw_para.Timeout;
			rw_data.AfterFirstReceivedTimeout = rw_para.AfterFirstReceivedTimeout;

			// 送信バッファ(送信データの一時格納用)
			rw_data.pWriteBuf = Marshal.AllocHGlobal(send_data.Length);
			// WriteLen equals the data length exactly; an empty array gives a zero-length buffer.
			rw_data.WriteLen = send_data.Length;

			// 受信バッファ(受信データ一時格納用)
			rw_data.pReadBuf = Marshal.AllocHGlobal(8192);
			// ReadLen starts as the buffer capacity. GetReadDataFromRW_DATA copies whatever
			// ReadLen holds after the call, which is 8192 bytes if it was not changed.
			rw_data.ReadLen = 8192;

			// 送信データをバッファにセット
			Marshal.Copy(send_data, 0, rw_data.pWriteBuf, send_data.Length);

			// 送信・受信用バッファを持つ通信情報ポインタを生成
			IntPtr ptr_rw_data = Marshal.AllocCoTaskMem(Marshal.SizeOf(rw_data));
			// The struct holds raw pointers to the two HGlobal buffers, so freeing it alone would
			// leave them allocated; ReleaseRW_DATA frees all three.
			Marshal.StructureToPtr(rw_data, ptr_rw_data, false);

			return ptr_rw_data;
		}

		/// <summary>
		/// 送受信用バッファを持ち、Broadcast送信・複数毎Mac経由データポインタを生成(複数台、直列/ブロードキャスト/シーケンシャル専用)
		/// </summary>
		/// <param name="vcid">VCF ID</param>
		/// <param name="send_data">送信データ</param>
		/// <param name="rw_para">送受信リトライ回数用パラメータ</param>
		/// <param name="mac_list">MacAddrリスト</param>
		/// <returns>ブロードキャスト送信・複数機のポインタ</returns>
		public IntPtr CreatePARA_RW_DATA(int vcid, byte[] send_data, RW_PARA rw_para, List<string> mac_list)
		{
			// 送信・受信用バッファを持ち、Broadcast送信・複数機のポインタ
			PARA_RW_DATA ptr_para_rw_data = new PARA_RW_DATA();

			// 共通情報
			ptr_para_rw_data.Vcid = vcid;
			ptr_para_rw_data.Retry = rw_para.Retry;
			ptr_para_rw_data.Timeout = rw_para.Timeout;
			ptr_para_rw_data.AfterFirstReceivedTimeout = rw_para.AfterFirstReceivedTimeout;
			// MacNum sizes every per-device table; ReleasePARA_RW_DATA and both getters rely on it
			// matching mac_list.Count.
			ptr_para_rw_data.MacNum = mac_list.Count;

			// 送信用バッファ(送信データの一時格納用)
			ptr_para_rw_data.pWriteBuf = Marshal.AllocHGlobal(send_data.Length);
			ptr_para_rw_data.WriteLen = send_data.Length;

			// 受信用バッファ格納ポインタ
			// ポインタポインタは、Get/SetするMac数分必要
			// Get/Setする最大端末数分(ポインタはIntPtr.Sizeバイト)

			ptr_para_rw_data.ppReadBuf = Marshal.AllocHGlobal(mac_list.Count * IntPtr.Size);
			// The two pointer tables take IntPtr.Size bytes per device; the length and error
			// tables hold one 32-bit int per device.
			ptr_para_rw_data.pReadLen = Marshal.AllocHGlobal(mac_list.Count * 4);
			// A table of pointers, one per device, each to a 6-byte MAC buffer built in the loop.
			ptr_para_rw_data.ppMacList = Marshal.AllocHGlobal(mac_list.Count * IntPtr.Size);
			ptr_para_rw_data.pErrNum = Marshal.AllocHGlobal(mac_list.Count * 4);

			// 送信用の受信バッファ準備
			IntPtr[] backup_buff = new IntPtr[mac_list.Count];
			int[] backup_read_size = new int[mac_list.Count];
			IntPtr[] backup_mac_list = new IntPtr[mac_list.Count];
			int[] backup_err_cd = new int[mac_list.Count];

			// 送信用変数の用意および各Adrへのポインタをポインタポインタに詰める処理
			for(int i = 0 ; i < mac_list.Count ; i++)
			{
				// 送信用の受信バッファ
				backup_buff[i] = Marshal.AllocHGlobal(2000);
				// Each device gets a 2000-byte reply buffer, smaller than the single-target 8192.
				backup_read_size[i] = 2000;

				// Get/SetするMac Addrをポインタポインタに詰める処理
				IntPtr work_ptr;
				byte[] single_mac_addr;
				work_ptr = Marshal.AllocHGlobal(6);
				if(mac_list[i] != "")
				{
					// Parsed by Utility.Str2Byte with ':' as separator, 16 and 6 as passed.
					single_mac_addr = Utility.Str2Byte(mac_list[i], ":", 16, 6);
				}
				else
				{
					// An empty entry still gets an allocated buffer of six zero bytes, so the
					// table has no null slots and the release loop frees each one the same way.
					single_mac_addr = new byte[6];
				}
				Marshal.Copy(single_mac_addr, 0, work_ptr, 6);
				backup_mac_list[i] = work_ptr;

				// 空のMacは汎用APIで応答エラーとするため、エラーコードを設定する
				if (mac_list[i] == "")
				{
					// Preset error 91001 marks the empty entry, and GetErrNumFromPARA_RW_DATA
					// returns it at that index.
					backup_err_cd[i] = 91001;

				}
				else
				{
					backup_err_cd[i] = 0;
				}
			}

			// 送信データをバッファにセット
			Marshal.Copy(send_data, 0, ptr_para_rw_data.pWriteBuf, send_data.Length);

			// 受信用バッファ格納ポインタ・・・上記変数の値を格納
			Marshal.Copy(backup_buff, 0, ptr_para_rw_data.ppReadBuf, backup_buff.Length);
			// Copying an int array writes 4 bytes per entry, matching the Count * 4 allocations.
			// Example: 3 devices on 64-bit give 24-byte pointer tables and 12-byte int tables.
			Marshal.Copy(backup_read_size, 0, ptr_para_rw_data.pReadLen, backup_read_size.Length);
			Marshal.Copy(backup_mac_list, 0, ptr_para_rw_data.ppMacList, backup_mac_list.Length);
			Marshal.Copy(backup_err_cd, 0, ptr_para_rw_data.pErrNum, backup_err_cd.Length);

			// 送信・受信用バッファを持ち、Broadcast送信・複数機のポインタを生成
			IntPtr ptr_rw_data_ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(ptr_para_rw_data));
			// Read results before calling ReleasePARA_RW_DATA, which frees every table and buffer
			// reached from this block.
			Marshal.StructureToPtr(ptr_para_rw_data, ptr_rw_data_ptr, false);

			return ptr_rw_data_ptr;
		}

		/// <summary>
		/// リモート先情報用のポインタを生成
		/// </summary>
		/// <param name="mac">リモート先のMacアドレス</param>
		/// <param name="wait_time">リモート先 Wait Time</param>
		/// <returns>リモート先情報用のポインタ</returns>
		public IntPtr CreateREMOTE_PARA(string mac, ushort wait_time)
		{
			REMOTE_PARA ptr_remote_para = new REMOTE_PARA();
			// Indexes 0 to 5 are read below; a shorter result throws IndexOutOfRangeException
			// before any unmanaged memory is allocated.
			byte[] macaddr = Utility.Str2Byte(mac, ":", 16, 6);

			ptr_remote_para.MacAddr1 = macaddr[0];
			ptr_remote_para.MacAddr2 = macaddr[1];
			ptr_remote_para.MacAddr3 = macaddr[2];
			ptr_remote_para.MacAddr4 = macaddr[3];
			ptr_remote_para.MacAddr5 = macaddr[4];
			ptr_remote_para.MacAddr6 = macaddr[5];
			// Usually the value from GetRemoteWait for the same mode and command.
			ptr_remote_para.WaitTime = wait_time;
			// Result starts at 0 before the native call.
			ptr_remote_para.Result = 0;
			IntPtr ptr_remote_para_ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(ptr_remote_para));
			Marshal.StructureToPtr(ptr_remote_para, ptr_remote_para_ptr, false);

			return ptr_remote_para_ptr;
		}

		/// <summary>
		/// シリアル情報用のポインタを解放
		/// </summary>
		/// <param name="p_serial_para">シリアル情報用のポインタ</param>
		public void ReleaseSERIAL_PARA(IntPtr p_serial_para)
		{
			// 取得したシリアル情報用のポインタを解放
			Marshal.DestroyStructure(p_serial_para, typeof(SERIAL_PARA));
			// DestroyStructure frees memory the marshaler allocated for fields, so it must run
			// while the block is still valid, before FreeCoTaskMem.
			Marshal.FreeCoTaskMem(p_serial_para);
		}

		/// <summary>
		/// イーサ情報用のポインタを解放
		/// </summary>
		/// <param name="p_ether_para">イーサ情報用のポインタ</param>
		public void ReleaseETHER_PARA(IntPtr p_ether_para)
		{
			Marshal.DestroyStructure(p_ether_para, typeof(ETHER_PARA));
			Marshal.FreeCoTaskMem(p_ether_para);
		}

		/// <summary>
		/// 送信・受信用通信情報用のポインタを解放
		/// </summary>
		/// <param name="p_rw_data">通信情報用のポインタ</param>
		public void ReleaseRW_DATA(IntPtr p_rw_data)
		{
			// 送信・受信バッファのポインタを取得
			IntPtr work_ptr_write;
			IntPtr work_ptr_read;
			// The buffer pointers are read through the RW_DATA layout, so they keep their full
			// size on 32-bit and 64-bit processes.
			RW_DATA rw_data = (RW_DATA)Marshal.PtrToStructure(p_rw_data, typeof(RW_DATA));
			// Buffer pointers are taken before the struct block is freed, since they cannot be
			// read afterwards.
			work_ptr_write = rw_data.pWriteBuf;
			work_ptr_read = rw_data.pReadBuf;

			// 取得したポインタおよび送受信用通信情報用のポインタを開放
			Marshal.DestroyStructure(p_rw_data, typeof(RW_DATA));
			Marshal.FreeHGlobal(work_ptr_write);
			Marshal.FreeHGlobal(work_ptr_read);
			// The struct block is freed last, with the allocator that created it.
			Marshal.FreeCoTaskMem(p_rw_data);
		}

		/// <summary>
		/// 送信・受信用通信情報用のポインタを解放　/　Broadcast送信・複数機のポインタを解放
		/// </summary>
		/// <param name="p_para_rw_data">送受信用通信情報用のポインタ</param>
		public void ReleasePARA_RW_DATA(IntPtr p_para_rw_data)
		{
			// MacNum read here must still equal the count used at creation, or the loop frees the
			// wrong number of buffers.
			PARA_RW_DATA rw_data = (PARA_RW_DATA)Marshal.PtrToStructure(p_para_rw_data, typeof(PARA_RW_DATA));

			// Get & Run用に保持していたポインタ代入
			IntPtr work_ptr_write;
			IntPtr work_ptr_read_buf_ptr;
			IntPtr work_ptr_mac_list;
			IntPtr work_ptr_read_buf_size_ptr;
			int work_mac_num;
			// Fields are read through the PARA_RW_DATA layout, so pointers keep their full size.
			work_ptr_write = rw_data.pWriteBuf;
			work_ptr_read_buf_ptr = rw_data.ppReadBuf;
			work_ptr_mac_list = rw_data.ppMacList;
			work_mac_num = rw_data.MacNum;
			work_ptr_read_buf_size_ptr = rw_data.pReadLen;
			IntPtr work_ptr_err_num = rw_data.pErrNum;

			// 受信バッファ格納ポインタのポインタ解放

			IntPtr[] wk_ptr_1 = new IntPtr[work_mac_num];
			// Copies MacNum entries from the reply and MAC pointer tables. If MacNum is 0, both
			// arrays are empty.
			IntPtr[] wk_ptr_2 = new IntPtr[work_mac_num];
			Marshal.Copy(work_ptr_read_buf_ptr, wk_ptr_1, 0, wk_ptr_1.Length);
			Marshal.Copy(work_ptr_mac_list, wk_ptr_2, 0, wk_ptr_2.Length);
			for (int i = 0 ; i < work_mac_num ; i++)
			{
				// Per-device reply and MAC buffers are freed before the tables holding their
				// pointers.
				Marshal.FreeHGlobal(wk_ptr_1[i]);
				Marshal.FreeHGlobal(wk_ptr_2[i]);
			}

			// 取得したポインタおよび送受信用通信情報用のポインタを開放
			Marshal.DestroyStructure(p_para_rw_data, typeof(PARA_RW_DATA));
			Marshal.FreeHGlobal(work_ptr_write);
			Marshal.FreeHGlobal(work_ptr_read_buf_ptr);
			Marshal.FreeHGlobal(work_ptr_mac_list);
			Marshal.FreeHGlobal(work_ptr_read_buf_size_ptr);
			Marshal.FreeHGlobal(work_ptr_err_num);
			// The struct itself came from AllocCoTaskMem, unlike the HGlobal tables freed above.
			Marshal.FreeCoTaskMem(p_para_rw_data);
		}

		/// <summary>
		/// リモート先情報用のポインタを解放
		/// </summary>
		/// <param name="p_remote_para">リモート先情報用のポインタ</param>
		public void ReleaseREMOTE_PARA(IntPtr p_remote_para)
		{
			Marshal.DestroyStructure(p_remote_para, typeof(REMOTE_PARA));
			Marshal.FreeCoTaskMem(p_remote_para);
		}

		/// <summary>
		/// 受信値を取得
		/// </summary>
		/// <param name="p_rw_data">通信情報が格納されたポインタ</param>
		/// <returns>受信した応答電文を格納したList<byte[]></returns>
		public List<byte[]> GetReadDataFromRW_DATA(IntPtr p_rw_data)
		{
			List<byte[]> result_list = new List<byte[]>();

			// 汎用API応答取得
			RW_DATA rw_data = (RW_DATA)Marshal.PtrToStructure(p_rw_data, typeof(RW_DATA));
			// The array is sized from ReadLen as it stands after the native call.
			byte[] rec_buff = new byte[rw_data.ReadLen];

			// 汎用APIから受信した応答を取得後、リストに格納
			Marshal.Copy(rw_data.pReadBuf, rec_buff, 0, (int)rw_data.ReadLen);
			// The list always holds exactly one element.
			result_list.Add(rec_buff);				// 受信応答の格納

			return result_list;
		}

		/// <summary>
		/// 受信値を取得
		/// </summary>
		/// <param name="p_para_rw_data">通信情報が格納されたポインタ</param>
		/// <returns>汎用APIは生byte配列で返すList<byte[]>で応答を返す</returns>
		public List<byte[]> GetReadDataFromPARA_RW_DATA(IntPtr p_para_rw_data)
		{
			// 汎用API応答取得
			PARA_RW_DATA rw_data = (PARA_RW_DATA)Marshal.PtrToStructure(p_para_rw_data, typeof(PARA_RW_DATA));

			// Macリストに追記されていない場合、戻る
			List<byte[]> result_list = new List<byte[]>();
			// A zero device count gives an empty list.
			if (rw_data.MacNum == 0)
			{
				return result_list;
			}

			// 汎用APIへポインタで渡した情報を引く
			int[] work_copy_mac_readlen = new int[rw_data.MacNum];
			Marshal.Copy(rw_data.pReadLen, work_copy_mac_readlen, 0, work_copy_mac_readlen.Length);

			// 汎用API応答取得したポインタの保存先
			IntPtr[] ptr_copy_mac_list = new IntPtr[rw_data.MacNum];
			Marshal.Copy(rw_data.ppReadBuf, ptr_copy_mac_list, 0, ptr_copy_mac_list.Length);
			for (int i = 0 ; i < rw_data.MacNum ; i++)
			{
				// 汎用APIから受信した応答を取得後、リストに格納
				byte[] rec_buff = new byte[work_copy_mac_readlen[i]];
				// Each copy uses that device's own length entry; list order matches the mac_list
				// given at creation.
				Marshal.Copy(ptr_copy_mac_list[i], rec_buff, 0, work_copy_mac_readlen[i]);
				result_list.Add(rec_buff);				// 受信応答の格納
			}
			return result_list;
		}

		/// <summary>
		/// ブロードキャストの場合、エラー取得
		/// </summary>
		/// <param name="p_para_rw_data">通信情報が格納されたポインタ</param>
		/// <returns>int配列</returns>
		public int [] GetErrNumFromPARA_RW_DATA(IntPtr p_para_rw_data)
		{
			// 汎用API応答取得
			PARA_RW_DATA rw_data = (PARA_RW_DATA)Marshal.PtrToStructure(p_para_rw_data, typeof(PARA_RW_DATA));

			// Macリストに追記されていない場合、戻る
			int [] result_list = null;
			// A zero device count returns null, not an empty array, so callers must check for
			// null.
			if (rw_data.MacNum == 0)
			{
				return result_list;
			}
			result_list = new int[rw_data.MacNum];

			// Entries hold 0 or the preset 91001 unless the native call overwrote them.
			Marshal.Copy(rw_data.pErrNum, result_list, 0, rw_data.MacNum);
			return result_list;
		}

		/// <summary>
		/// シリアルポートのパラメータを設定
		/// </summary>
		/// <param name="set_param">設定値</param>
		public void SetSerialPortParam(SERIAL_PARA set_param)
		{
			// Replaces the whole struct; it takes effect at the next CreateSERIAL_PARA.
			this.SerialPara = set_param;
		}

		/// <summary>
		/// シリアルポートのパラメータを取得
		/// </summary>
		/// <returns>設定値</returns>
		public SERIAL_PARA GetSerialPortParam()
		{
			return this.SerialPara;
		}

		/// <summary>
		/// イーサネットのパラメータを設定
		/// </summary>
		/// <param name="set_param">設定値</param>
		public void SetEtherParam(ETHER_PARA set_param)
		{
			this.EtherPara = set_param;
		}

		/// <summary>
		/// イーサネットのパラメータを取得
		/// </summary>
		/// <returns>設定値</returns>
		public ETHER_PARA GetEtherParam()
		{
			return this.EtherPara;
		}

		/// <summary>
		/// ローカルIPを取得
		/// </summary>
		/// <returns>ローカルIP</returns>
		public string GetEtherLocalIP()
		{
			return this.EtherPara.LocalAddr;
		}

		/// <summary>
		/// ローカルIPを設定
		/// </summary>
		/// <param name="ip">ローカルIP</param>
		public void SetEtherLocalIP(string ip)
		{
			// Affects only ETHER_PARA pointers created after this call.
			this.EtherPara.LocalAddr = ip;
		}

		/// <summary>
		/// リモートIPを取得
		/// </summary>
		/// <returns>リモートIP</returns>
		public string GetEtherRemoteIP()
		{
			return this.EtherPara.RemoteAddr;
		}

		/// <summary>
		/// リモートIPを設定
		/// </summary>
		/// <param name="ip">リモートIP</param>
		public void SetEtherRemoteIP(string ip)
		{
			this.EtherPara.RemoteAddr = ip;
		}

		/// <summary>
		/// 送受信時間、リトライ回数を拡張するように設定
		/// </summary>
		/// <param name="extimeout">送受信時間拡張倍率</param>
		/// <param name="extretry">送受信リトライ拡張回数</param>
		public void SetExtendTimeout(int extimeout, int extretry)
		{
			// Values are not checked: extimeout 0 makes GetRW_PARA return a 0 timeout while
			// GetRemoteWait keeps the base wait.
			ExtendTimeout = extimeout;
			ExtendRetry = extretry;
		}
	}
}
