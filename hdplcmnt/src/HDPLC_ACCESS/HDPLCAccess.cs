/*
 * Wraps a native PLC command library behind HDPLCAccessAPI. Each command goes through
 * _SendCommand, which logs it, checks the target MACs against the permitted ranges and then calls
 * the SendDataVar delegate. SetOnlyLocalCommand sets that delegate to SendDataLocalOnly or
 * SendDataLocalAndRemote, and it routes by the command's SendMode and SendType to one serial or
 * Ethernet send method. Those methods build unmanaged parameter blocks through ObjSendParam and
 * pick the firmware-update or ordinary native entry point from the VCID bits. They then store the
 * reply in ReadBufferArray and the error codes in ErrNum before releasing the blocks, so both
 * fields hold only the latest exchange, and _SendCommand reads them right after the send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using hdplcmnt;
using HDPLC_CMD;
using HDPLC_MANAGER;

namespace HDPLC_ACCESS
{
	public class HDPLCAccess : HDPLCAccessAPI
	{
		/// <summary>
		/// SendMode and SendType together select a parameter-table index through ModeTypeToIdx; the
		/// _Non values and any unlisted pair map to -1 there.
		/// </summary>
		public enum SendMode{ SendMode_Non = 0, SendMode_Serial, SendMode_Ether };
		public enum SendType{ SendType_Non = 0, SendType_Local, SendType_Remote, SendType_Para, SendType_Sequential };
		/// <summary>
		/// Holds the MAC last written to the ARP table, so Ethernet sends can skip SetEtherARP when
		/// the target has not changed; ClearEtherARP resets it to empty.
		/// </summary>
		public string				SetLastArpMac;								//版 最後に設定したMAC 20011/07/28

		public const int SUCCESS = 0;
		public const int FAILED = 8000;

		public const int TERMINAL_TYPE = 1;										//リピータ状態：親機or子機(SQLiteDataItemPLCTerminal.REPEATER_ID_NOTREPEATER)
		public const int REPEATER_TYPE = 2;										//リピータ状態：リピータ機(SQLiteDataItemPLCTerminal.REPEATER_ID_REPEATER)
		public const int MODE_MASTER = 1;										//接続状態：M
		public const int MODE_CME_NORMAL = 2;									//接続状態：T
		public const int MODE_UPPER_MASTER = 3;									//接続状態：rM
		public const int MODE_UPPER_CME_NORMAL = 4;								//接続状態：rT

		/// <summary>
		/// Serial and single-target Ethernet sends store one buffer here, parallel sends store one
		/// per target; _SendCommand unpacks only the first.
		/// </summary>
		protected List<byte[]>		ReadBufferArray;							//受信バッファ								

		protected List<string>		SerialPortNameArray;						//シリアルポートを列挙した情報

		/// <summary>
		/// Indexed like ReadBufferArray; single-target sends store one element holding the native
		/// return value.
		/// </summary>
		protected int[]				ErrNum;                                     //エラーステータス
		protected bool IsOnlyLocalCommand;										//ローカル通信のみの場合True、リモート時もローカル通信でコマンドを送る

		/// <summary>
		/// With the count at 1, the loop in _SendCommand makes exactly one attempt.
		/// </summary>
		protected const int CMD_RETRY_CNT = 1;                                  //コマンドリトライ最大数1回
		protected const int CMD_RETRY_WAIT = 10;								//コマンドリトライ時の間隔(msec)

		/// <summary>
		/// _SendCommand checks this before each attempt and again after a successful transport
		/// call, so clearing it mid-send turns the result into FAILED.
		/// </summary>
		protected bool AccessIsAvilable = true;									//通信を許可するとtrue

		/// <summary>
		/// Swapped by SetOnlyLocalCommand; both possible targets share the SendData signature.
		/// </summary>
		protected SendData SendDataVar;											//通信用Etheror→リモート or ローカル

		protected HDPLCSendParam ObjSendParam;									//

		/// <summary>
		/// Each row is an inclusive [start, end] pair of MACs converted to numbers with colons
		/// removed; filled by AccessibleMacListInit.
		/// </summary>
		protected long[,] AccessAviableMacListRange;							//権限付きアクセスを許可するMACアドレスのリスト

		/// <summary>
		/// LogMsgOut invokes this without a null check, so every logging path in _SendCommand tests
		/// it first.
		/// </summary>
		protected DelegateExtCmdLogCallback CallBackExtCmdLogNotify = null;		//コマンド送受信ログリスナコールバック

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HDPLCAccess()
		{
			SetLastArpMac = "";																					//最後に設定したMAC 20011/07/28
			SendDataVar = SendDataLocalOnly;																	//送信デフォルトはローカルのみ

			// ObjSendParam must exist before Init, because Init calls ObjSendParam.Init and then
			// builds the MAC ranges and sends the access ID.
			ObjSendParam = new HDPLCSendParam();
			Init();
		}

		/// <summary>
		/// ローカル送受信のみに設定する
		/// </summary>
		public void SetOnlyLocalCommand(bool flg)
		{
			IsOnlyLocalCommand = flg;
			if( flg )
			{
				// Local-only dispatch looks only at SendMode for Ethernet, while the
				// local-and-remote dispatch routes on the full mode/type pair.
				SendDataVar = SendDataLocalOnly;
			}
			else
			{
				SendDataVar = SendDataLocalAndRemote;
			}
		}

		/// <summary>
		/// ライブラリで使用する文字列バッファにストアされているエラーメッセージを取得する
		/// </summary>
		public string GetErrorText()
		{
			// GetErr returns a pointer to an ANSI string in native memory; PtrToStringAnsi copies
			// it into a managed string.
			return System.Runtime.InteropServices.Marshal.PtrToStringAnsi( GetErr() );
		}

		/// <summary>
		/// シリアルパラメータを設定する
		/// </summary>
		public void SetSerialParam( string com_port, string baud, string bit_length, string parity, string stop_bit )
		{
			int		port_num;	
			string	com_name;

			//scan serial port
			port_num	= ScanSerialPort();
			com_name = "";
			if( port_num > 0 )
			{
				for( int i = 0 ; i < port_num ; i++ )
				{
					if( com_port == SerialPortNameArray[ i ] )
					{
						com_name = SerialPortNameArray[ i ];
						break;
					}
				}
			}
			ObjSendParam.SetSerialParam( com_name, baud, bit_length, parity, stop_bit );
		}

		/// <summary>
		///  シリアルポートを列挙する
		/// </summary>
		public int ScanSerialPort()
		{
			// The zero-filled managed buffer is copied into the unmanaged block so the native call
			// starts from zeroed memory.
			byte[]	buf = new byte[ 2000 ];		//2000バイトの領域を利用 新規追加
			IntPtr	pCom;						//ポインタ新規追加
			char[]	name = new char[ 7 ];
			string	s;
			int		len;
			int		num = 0;

			pCom = System.Runtime.InteropServices.Marshal.AllocHGlobal( 2000 );
			System.Runtime.InteropServices.Marshal.Copy( buf, 0, pCom, buf.Length );

			SerialPortNameArray.Clear();

			//ライブラリ上のポートリストを取得している（バイト列をそのまま渡して、カウントが返る）
			num = ChkSerial( pCom );
			if( num > 0 )
			{
				System.Runtime.InteropServices.Marshal.Copy( pCom, buf, 0, buf.Length );

				for( len = 0 ; len < num ; len++ )
				{
					// Array.Copy widens each byte to a char; slot len starts at byte len*7, e.g.
					// the third port (len 2) occupies bytes 14 to 20.
					Array.Copy( buf, len * 7, name, 0, name.Length );	//コピー元から、コピー先の内容にコピー（新規追加）
					s	= new string( name );
					var	endIndex = s.IndexOf( '\0' );
					// The name is cut at its first NUL terminator inside the slot.
					s	= s.Substring( 0, endIndex );

					SerialPortNameArray.Add( s );
				}
			}
			// The unmanaged block is freed only after its contents were copied back into buf.
			System.Runtime.InteropServices.Marshal.FreeHGlobal( pCom );
			return num;
		}

		/// <summary>
		/// 通信の可、不可
		/// </summary>
		public void AccessAvilable( bool avilable )
		{
			// The flag is set before OperationCancel so a send loop running in _SendCommand sees
			// false at its next check.
			AccessIsAvilable = avilable;
			if( avilable == false )
			{
				OperationCancel();		//クラス功による、アクセス中止
			}
		}

		/// <summary>
		/// 通信の可、不可を取得する
		/// </summary>
		public bool GetAccessAvilable()
		{
			return AccessIsAvilable;
		}
		/// <summary>
		/// 便宜上つけた機能で、newidはクラスIDが入っている
		/// </summary>
		public void AccessIdSetup( byte[] newid )
		{
			// The native overload takes a pointer, so the ID bytes are copied to unmanaged memory
			// that lives only for the duration of that call.
			IntPtr p = System.Runtime.InteropServices.Marshal.AllocHGlobal( newid.Length );					//新規追加

			System.Runtime.InteropServices.Marshal.Copy( newid, 0, p, newid.Length );						//新規追加

			AccessIdSetup( p );

			System.Runtime.InteropServices.Marshal.FreeHGlobal( p );										//新規追加
		}

		/// <summary>
		/// アクセスが許可されたMACか確認する
		/// </summary>
		public bool AccessibleMacCheck( string mac, int item )
		{
			if( mac == "" )
			{
				// An empty MAC always passes, including entries AccessibleMacCheckList has already
				// blanked.
				return true;
			}

			// Colons are stripped and the MAC is converted with Utility.Str2Ulong so it can be
			// compared numerically against the inclusive ranges.
			long mac_long = Utility.Str2Ulong( mac.Replace( ":", "" ) );

			// Length counts every cell of the two-column array, so Length / 2 is the number of
			// ranges.
			for( int i = 0 ; i < ( AccessAviableMacListRange.Length / 2 ) ; i++ )
			{
				long start = AccessAviableMacListRange[ i, 0 ];
				long end   = AccessAviableMacListRange[ i, 1 ];
				if( ( mac_long >= start )
				 && ( mac_long <= end ) )
				{
					return true;			//許可されたMAC
				}
			}
			// ErrNum still holds the previous send's codes at this point; item indexes into it,
			// and an index past its end is skipped.
			if( ErrNum != null && ErrNum.Length > item )
			{
				ErrNum[ item ] = FAILED;
			}

			return false;					//不許可のMAC
		}

		/// <summary>
		/// アクセスが許可されたMACリストか確認する
		/// </summary>
		public bool AccessibleMacCheckList( List<string> maclist )
		{
			if( maclist == null )
			{				
				return true;
			}
			else
			{
				int cnt = 0;
				//リストから１つづつ調べる
				for( int i = 0 ; i < maclist.Count ; i++ )
				{
					// Rejected entries are blanked in the caller's own list, so the send that
					// follows sees "" in their place.
					if( AccessibleMacCheck( maclist[ i ], i ) == false )
					{
						maclist[ i ] = "";
						cnt ++;
					}
				}

				// False only when every entry was rejected; an empty list also returns false
				// because 0 == 0.
				if( maclist.Count == cnt )
				{
					//全滅
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// シリアルで特定の子機に対してコマンドを送信する
		/// </summary>
		public virtual int SendSerialData( int vcid, byte[] send_data, int send_length )
		{
			int			err;
			RW_PARA		rw_para;
			IntPtr		pRwData;
			IntPtr		pSerPara;

			// Timing comes from the table by mode, type and VCID class; an unknown combination
			// falls back to entry [0,0] in GetRW_PARA.
			rw_para		= GetRW_PARA( SendMode.SendMode_Serial, SendType.SendType_Local, vcid );
			// The library receives only the low 16 bits of the VCID as its command number.
			pRwData		= ObjSendParam.CreateRW_DATA( GetRawVCID(vcid), send_data, rw_para );									//指定したデータからRW_DATA構造体を生成し、そのポインタを取得
			pSerPara	= ObjSendParam.CreateSERIAL_PARA();

			//送信
			if( IsFirmupCmd( vcid ) )
			{
				err		= FirmUpSerial( pRwData, pSerPara );
			}
			else
			{
				err		= CmdSerial( pRwData, pSerPara );
			}

			// Reply data is read before the release calls because ReleaseRW_DATA frees the block
			// it lives in.
			ReadBufferArray		= ObjSendParam.GetReadDataFromRW_DATA( pRwData );										//ポインタの先にある構造体の読み取りデータ部を取得
			ErrNum				= new int[ 1 ]{ err };																	//受け取りデータの先頭にエラーコードが付いている
			ObjSendParam.ReleaseRW_DATA( pRwData );					//解放処理
			ObjSendParam.ReleaseSERIAL_PARA( pSerPara );			//解放処理

			return err;
		}

		/// <summary>
		/// シリアルで特定の子機からコマンドの返事を受信する　20010/08/16
		/// </summary>
		public virtual int SendSerialDataForRemote( int vcid, byte[] send_data, int send_length, string mac )
		{
			int			err;
			ushort		remote_wait;
			RW_PARA		rw_para;
			IntPtr		pRwData;
			IntPtr		pSerPara;
			IntPtr		pRmtPara;

			// The remote wait is looked up like the timing row and packed with the target MAC into
			// REMOTE_PARA.
			remote_wait	= GetRemoteWait( SendMode.SendMode_Serial, SendType.SendType_Remote, vcid );
			rw_para		= GetRW_PARA( SendMode.SendMode_Serial, SendType.SendType_Remote, vcid );
			pRwData		= ObjSendParam.CreateRW_DATA( GetRawVCID( vcid ), send_data, rw_para );									//指定したデータからRW_DATA構造体を生成し、そのポインタを取得
			pSerPara	= ObjSendParam.CreateSERIAL_PARA();
			pRmtPara	= ObjSendParam.CreateREMOTE_PARA( mac, remote_wait );

			//送信
			if( IsFirmupCmd( vcid ) )
			{
				err		= RemoteFirmUpSerial( pRwData, pSerPara, pRmtPara );
			}
			else
			{
				err		= RemoteSerial( pRwData, pSerPara, pRmtPara );
			}

			ReadBufferArray		= ObjSendParam.GetReadDataFromRW_DATA( pRwData );										//ポインタの先にある構造体の読み取りデータ部を取得
			ErrNum				= new int[ 1 ]{ err };																	//受け取りデータの先頭にエラーコードが付いている
			ObjSendParam.ReleaseRW_DATA( pRwData );					//解放処理
			ObjSendParam.ReleaseSERIAL_PARA( pSerPara );			//解放処理
			ObjSendParam.ReleaseREMOTE_PARA( pRmtPara );			//解放処理

			return err;
		}

		/// <summary>
		/// 指定したIPのARPキャッシュテーブルのエントリを削除する
		/// </summary>
		public virtual bool ClearEtherARP( string ip )
		{
			// The IP string is marshalled to unmanaged ANSI text for the native call and freed
			// right after.
			IntPtr	p = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( ip );				//新規追加

			bool	ret	= ClrARP( p );																	//新規追加

			System.Runtime.InteropServices.Marshal.FreeHGlobal( p );										//新規追加

			// Emptying SetLastArpMac forces the next Ethernet send with a non-empty MAC to write
			// the ARP entry again.
			SetLastArpMac	= "";
			return( ret );
		}

		/// <summary>
		/// 指定したIPとMACをARPキャッシュテーブルに設定する
		/// </summary>
		public virtual bool SetEtherARP( string ip, string mac )
		{
			// The MAC text is turned into bytes by Utility.Str2Byte and copied to unmanaged memory
			// next to the marshalled IP string.
			byte[]	buf	= Utility.Str2Byte( mac, ":", 16, 6 );							    //新規追加
			IntPtr	ptr1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( ip );			//新規追加
			IntPtr	ptr2 = System.Runtime.InteropServices.Marshal.AllocHGlobal( buf.Length );			//新規追加
			System.Runtime.InteropServices.Marshal.Copy( buf, 0, ptr2, buf.Length );						//新規追加

			bool	ret = SetARP( ptr1, ptr2 );														//新規追加

			System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr1 );										//新規追加
			System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr2 );										//新規追加

			// The MAC is recorded whatever SetARP returned, so a failed set is not retried while
			// the MAC stays the same.
			SetLastArpMac	= mac;
			return( ret );
		}

		/// <summary>
		/// イーサネットで特定の子機に対してコマンドを送信する(ローカル)
		/// </summary>
		public virtual int SendEtherData( int vcid, byte[] send_data, int send_length )
		{
			int			err;
			RW_PARA		rw_para;
			IntPtr		pRwData;
			IntPtr		pEthPara;

			rw_para		= GetRW_PARA( SendMode.SendMode_Ether, SendType.SendType_Local, vcid );
			pRwData		= ObjSendParam.CreateRW_DATA( GetRawVCID(vcid), send_data, rw_para );									//指定したデータからRW_DATA構造体を生成し、そのポインタを取得
			pEthPara	= ObjSendParam.CreateETHER_PARA();

			//送信
			if( IsFirmupCmd( vcid ) )
			{
				err		= FirmUp( pRwData, pEthPara );
			}
			else
			{
				err		= CmdEther( pRwData, pEthPara );
			}
			ReadBufferArray		= ObjSendParam.GetReadDataFromRW_DATA( pRwData );										//ポインタの先にある構造体の読み取りデータ部を取得
			ErrNum				= new int[ 1 ]{ err };																   //受け取りデータの先頭にエラーコードが付いている
			ObjSendParam.ReleaseRW_DATA( pRwData );					//解放処理
			ObjSendParam.ReleaseETHER_PARA( pEthPara );				//解放処理

			return err;
		}

		/// <summary>
		/// イーサネットで特定の子機からコマンドの返事を受信する　20010/08/16
		/// </summary>
		public virtual int SendEtherDataForRemote( int vcid, byte[] send_data, int send_length, string mac )
		{
			int			err;
			ushort		remote_wait;
			RW_PARA		rw_para;
			IntPtr		pRwData;
			IntPtr		pEthPara;
			IntPtr		pRmtPara;

			remote_wait	= GetRemoteWait( SendMode.SendMode_Ether, SendType.SendType_Remote, vcid );
			rw_para		= GetRW_PARA( SendMode.SendMode_Ether, SendType.SendType_Remote, vcid );
			pRwData		= ObjSendParam.CreateRW_DATA( GetRawVCID(vcid), send_data, rw_para );									//指定したデータからRW_DATA構造体を生成し、そのポインタを取得
			pEthPara	= ObjSendParam.CreateETHER_PARA();
			pRmtPara	= ObjSendParam.CreateREMOTE_PARA( mac, remote_wait );

			//送信
			if( IsFirmupCmd( vcid ) )
			{
				err		= RemoteFirmUp( pRwData, pEthPara, pRmtPara );
			}
			else
			{
				err		= RemoteEther( pRwData, pEthPara, pRmtPara );
			}
			ReadBufferArray		= ObjSendParam.GetReadDataFromRW_DATA( pRwData );										//ポインタの先にある構造体の読み取りデータ部を取得
			ErrNum				= new int[ 1 ]{ err };																   		//受け取りデータの先頭にエラーコードが付いている
			ObjSendParam.ReleaseRW_DATA( pRwData );					//解放処理
			ObjSendParam.ReleaseETHER_PARA( pEthPara );				//解放処理
			ObjSendParam.ReleaseREMOTE_PARA( pRmtPara );			//解放処理

			return err;
		}

		/// <summary>
		/// イーサネットで特定の子機からコマンドの返事を受信する(パラレル)　20010/09/15
		/// </summary>
		public virtual int SendEtherDataForPara( int vcid, byte[] send_data, int send_length, List<string> mac_list )
		{
			int err;
			ushort remote_wait;
			RW_PARA rw_para;
			IntPtr pParaRwData;
			IntPtr pEthPara;

			remote_wait	= GetRemoteWait( SendMode.SendMode_Ether, SendType.SendType_Para, vcid );
			rw_para		= GetRW_PARA( SendMode.SendMode_Ether, SendType.SendType_Para, vcid );
			// PARA_RW_DATA carries one MAC per target, and replies and error codes come back per
			// target.
			pParaRwData	= ObjSendParam.CreatePARA_RW_DATA( GetRawVCID(vcid), send_data, rw_para, mac_list );									//指定したデータからRW_DATA構造体を生成し、そのポインタを取得
			pEthPara	= ObjSendParam.CreateETHER_PARA();

			//送信
			if( IsFirmupCmd( vcid ) )
			{
				err = ParaFirmUp( pParaRwData, pEthPara );
			}
			else
			{
				err = ParaCmdEther( pParaRwData, pEthPara );
			}
			ReadBufferArray		= ObjSendParam.GetReadDataFromPARA_RW_DATA( pParaRwData );									//ポインタの先にある構造体の読み取りデータ部を取得
			// Unlike the single-target sends, ErrNum here has one code per target, taken from the
			// parallel block before it is released.
			ErrNum				= ObjSendParam.GetErrNumFromPARA_RW_DATA( pParaRwData );
			ObjSendParam.ReleasePARA_RW_DATA( pParaRwData );						//解放処理
			ObjSendParam.ReleaseETHER_PARA( pEthPara );								//解放処理

			return err;
		}

		/// <summary>
		/// 通信ログ出力
		/// </summary>
		protected void LogMsgOut( string s )
		{
			//コールバック呼び出し処理
			var		notive	= new NotifyExtCmdLogEvent();
			// The text is wrapped in a NotifyExtCmdLogEvent and passed to the registered callback.
			notive.ExtCmdLog	= s;
			CallBackExtCmdLogNotify( notive );
		}

		/// <summary>
		/// コマンドのダンプを行う
		/// </summary>
		protected string CmdDump( AbstractHDPLCCmd cmd, byte[] data, int size, string head )
		{
			string	s;

			s	= head;
			// Shows the command name and the low 16 bits of its VCID, e.g. 0x0001B021 is printed
			// as (0xB021).
			s	+= string.Format( "{0}(0x{1:X4}),", AbstractHDPLCCmd.GetVCIDStringEx( cmd.VCID & 0xffff, cmd.CommandType, cmd.CommandParam ), cmd.VCID & 0xffff );

			// For 0x0001B021 only the name is written, without payload bytes.
			if( cmd.VCID != 0x0001B021 )
			{
				//C1コマンドはランダムなので省略
				for( int i = 0 ; i < size ; i++ )
				{
					s	+= string.Format( "{0:X2} ", data[ i ] );
				}
			}
			s	+= "\n";

			return s;
		}

		/// <summary>
		/// コマンド（ミスレニアスログアウト）
		/// </summary>
		protected string CommandMiscResponseLogOut( AbstractHDPLCCmd cmdX, byte[] read_data )
		{
			// The cast requires cmdX to be an HDPLCCmdGetMiscInfo; CommandResponseLogOutX calls
			// this only when the VCID is 0x0001B021.
			HDPLCCmdGetMiscInfo	cmd = (HDPLCCmdGetMiscInfo)cmdX;
			string				s   = "";
			int size			= 0;

			//受信データの先頭4バイトを削る
			read_data = read_data.Skip( 4 ).ToArray();

			foreach( AbstractHDPLCCmd subCmd in cmd.CmdArray )
			{
				// Each sub-reply starts with its VCID in little-endian order in bytes 0 and 1, and
				// the low two bits are masked on both sides. E.g. bytes 21 B0 give 0xB021, masked
				// to 0xB020, which matches any sub-command raw VCID from 0xB020 to 0xB023.
				if( ( ( ( read_data[ 1 ] << 8 ) + read_data[ 0 ] ) & 0xFFFC ) != ( subCmd.GetRawVCID() & 0xFFFC ) )
				{
					// On a mismatch the sub-command is logged as unsupported and the same bytes
					// are tried against the next sub-command.
					s	+= ",,,->UnSupport " + string.Format( "{0}(0x{1:X4})\n", AbstractHDPLCCmd.GetVCIDStringEx( subCmd.VCID & 0xffff, subCmd.CommandType, subCmd.CommandParam ), subCmd.VCID & 0xffff );
					continue;
				}

				read_data	= read_data.Skip( 4 ).ToArray();		//先頭4バイトのヘッダを削る

				// GetParamSize derives the payload length from the data; the loop stops if it
				// exceeds what is left, so the dump never reads past the buffer.
				size = subCmd.GetParamSize( read_data );
				if( size > read_data.Length )
				{
					break;
				}
				s	+= ",,,";
				s	+= this.CmdDump( subCmd, read_data, size, "->" );

				// The dumped payload is consumed, and logging stops once no bytes remain even if
				// sub-commands are left.
				read_data	= read_data.Skip( size ).ToArray();
				if( read_data.Length == 0 )
				{
					break;
				}
			}

			return s;
		}

		/// <summary>
		/// コマンド送受信結果ダンプ（１対象分）
		/// </summary>
		protected void CommandResponseLogOutX( AbstractHDPLCCmd cmd, string Mac, byte[] read_data )
		{
			string s = "";

			// Builds one line: local time, "R", target MAC, then the hex dump.
			s += DateTime.Now.ToString() + ",R," + Mac + ",";

			s	+= this.CmdDump( cmd, read_data, read_data.Length, "" );
			if( cmd.VCID == 0x0001B021 )
            {
				//ミスレニアスの詳細もログ出力
				s	+= this.CommandMiscResponseLogOut( cmd, read_data );
			}

			this.LogMsgOut( s );
		}

		/// <summary>
		/// コマンド送受信結果ダンプ
		/// </summary>
		protected void CommandResponseLogOut( AbstractHDPLCCmd cmd, List<string> maclist, List<byte[]> readArray )
		{
			// When there is no MAC list or fewer buffers than MACs, only the first buffer is
			// logged, against cmd.Mac.
			if( maclist == null || readArray.Count < maclist.Count )
			{
				this.CommandResponseLogOutX( cmd, cmd.Mac, readArray[ 0 ] );
			}
			else
			{
				for( int i = 0 ; i < ( maclist.Count ) ; i++ )
				{
					// Otherwise each MAC is paired with the buffer at the same index.
					this.CommandResponseLogOutX( cmd, maclist[ i ], readArray[ i ] );
				}
			}
		}
		/// <summary>
		/// コマンド送受信結果（エラー）ダンプ
		/// </summary>
		protected void CommandResponseLogErrort( AbstractHDPLCCmd cmd, int err )
		{
			string s = "";

			// Error lines use the same time,R,MAC layout with an empty field before Failed(code).
			s += DateTime.Now.ToString() + ",R," + string.Format("{0},,Failed({1})\n", cmd.Mac, err );
			this.LogMsgOut( s );
		}

		/// <summary>
		/// コマンド送信内容ダンプ
		/// </summary>
		protected virtual void CommnadLogOut( AbstractHDPLCCmd cmd, List<string> maclist )
		{
			byte[] send_data;

			{
				string s;

				s	= DateTime.Now.ToString();

				s	+= ",S,";
				if( maclist != null )
				{
					// The MAC list is quoted and newline-separated so the whole list stays in one
					// field.
					s	+= "\"";
					var i = 0;
					foreach( var mac in maclist )
					{
						s	+= mac;
						if( i < maclist.Count - 1 )
						{
							s	+= "\n";
						}
						i++;
					}
					s.Remove( s.Length - 1, 1 );
					s	+= "\"";
				}
				else
				{
					s	+= cmd.Mac;
				}
				s	+= ",";

				// The request is packed again only for the log; _SendCommand packs its own copy
				// for the actual send.
				send_data = cmd.PackWriteData();
				s	+= this.CmdDump( cmd, send_data, send_data.Length, "" );
				// For the 0x0001B021 command each sub-command's packed request is also logged on
				// its own indented line.
				if( cmd.VCID == 0x0001B021 )
				{
					//ミスレニアスの詳細もログ出力
					HDPLCCmdGetMiscInfo miscLogCmd = (HDPLCCmdGetMiscInfo)cmd;
					foreach( AbstractHDPLCCmd subCmd in miscLogCmd.CmdArray )
					{
						s	+= ",,,";
						send_data = subCmd.PackWriteData();
						s	+= this.CmdDump( subCmd, send_data, send_data.Length, "->" );
					}
				}

				this.LogMsgOut( s );
			}
		}


		//派生ごとでかわる通信関数
		/// <summary>
		/// イーサネットで特定の子機に対して汎用コマンドを送信する
		/// </summary>
		public virtual int _SendCommand( AbstractHDPLCCmd cmd, List<string> mac_list )
		{
			int					i;
			byte[]				send_data;

			// Packed once before the checks, and the same bytes go out on every attempt.
			send_data = cmd.PackWriteData();

			if( CallBackExtCmdLogNotify != null )
			{
				//ダンプ出力
				CommnadLogOut( cmd, mac_list );
			}

			//通信可能なMACアドレスかを確認する
			//NGなら終了
			cmd.SendResult = FAILED;

			if( mac_list == null )
			{
				if( AccessibleMacCheck( cmd.Mac, 0 ) == false )
				{
					return cmd.SendResult;		//通信NG
				}
			}
			else
			{
				if( AccessibleMacCheckList( mac_list ) == false )
				{
					return cmd.SendResult;		//通信NG
				}
			}

			//20010/08/19パラメータ設定変更系コマンド或いはリードチェック系コマンドを例外処理させる部分を追加
			ObjSendParam.SetExtendTimeout( cmd.ExtendTimeout, cmd.ExtendRetry );

			// With CMD_RETRY_CNT at 1 the body runs once: the Sleep at 679 is never reached since
			// i + 1 < 1 is false, and the Sleep at 726 only follows a failed reply.
			for( i = 0 ; i < CMD_RETRY_CNT ; i++ )
			{
				if( AccessIsAvilable == false )
				{
					//通信禁止
					break;		//通信NG
				}

				//コマンド送信処理
				cmd.SendResult = SendDataVar.Invoke( cmd, send_data, mac_list );							//送信

				// A non-SUCCESS value here comes from the transport call itself, before any reply
				// is looked at.
				if( cmd.SendResult != SUCCESS )
				{
					//エラーが返された場合、リトライを行う
					if( CallBackExtCmdLogNotify != null )
					{
						//ダンプ出力
						CommandResponseLogErrort( cmd, cmd.SendResult );
					}

					if( i + 1 < CMD_RETRY_CNT )
					{
						System.Threading.Thread.Sleep( CMD_RETRY_WAIT );
					}
				}
				else
				{
					if( AccessIsAvilable == false )
					{
						//通信禁止
						cmd.SendResult = FAILED;
						break;		//通信NG
					}

					//受信データを取得し結果を分析
					byte[] read_buf = ReadBufferArray[ 0 ];

					// ErrNum[0] is the first target's code, which decides the result even when
					// other targets were addressed.
					if( ErrNum[ 0 ] == SUCCESS )
					{
						//受信データ返事解釈
						if( CallBackExtCmdLogNotify != null )
						{
							//ダンプ出力
							CommandResponseLogOut( cmd, mac_list, ReadBufferArray );
						}

						// A reply the command cannot decode sets ERR_RECEIVE_DATA and ends the
						// loop.
						if( cmd.UnpackReadData( read_buf ) == false )
						{
							cmd.SendResult = ERR_RECEIVE_DATA;
							break;		//通信NG
						}
					}
					else
					{
						if( CallBackExtCmdLogNotify != null )
						{
							//ダンプ出力
							CommandResponseLogErrort( cmd, ErrNum[ 0 ] );
						}
						// The target's own error code becomes the command result.
						cmd.SendResult = ErrNum[ 0 ];
					}

					//★最後の返事解釈が終わった、または受信エラーだった
					if( cmd.SendResult == SUCCESS )
					{
						//通信成功
						break;
					}

					System.Threading.Thread.Sleep( CMD_RETRY_WAIT );
				}
			}
			return( cmd.SendResult );
		}

		/// <summary>
		/// シリアルポートパラメータを設定する
		/// </summary>
		public void SetSerialPortParam( SERIAL_PARA set_param )
		{
			ObjSendParam.SetSerialPortParam( set_param );
		}

		/// <summary>
		/// シリアルポートパラメータを取得する
		/// </summary>
		public SERIAL_PARA GetSerialPortParam()
		{
			return ObjSendParam.GetSerialPortParam();
		}

		/// <summary>
		/// イーサネットパラメータを設定する
		/// </summary>
		public void SetEtherParam( ETHER_PARA set_param )
		{
			ObjSendParam.SetEtherParam( set_param );
		}

		/// <summary>
		/// イーサネットパラメータを取得する
		/// </summary>
		public ETHER_PARA GetEtherParam()
		{
			return ObjSendParam.GetEtherParam();
		}



		/// <summary>
		/// 読み込みデータを取得する
		/// </summary>
		public byte[] GetReadBuffer()
		{
			// Returns the first reply buffer stored by the latest send.
			return ReadBufferArray[ 0 ];
		}

		/// <summary>
		/// シリアルポート名称数を取得する
		/// </summary>
		public int GetSerialPortNameNum()
		{
			return SerialPortNameArray.Count;
		}

		/// <summary>
		/// シリアルポート名称を取得する
		/// </summary>
		public string GetSerialPortName( int idx )
		{
			return SerialPortNameArray[ idx ];
		}

		/// <summary>
		/// イーサネットパラメータ、ローカルIPを取得する
		/// </summary>
		public string GetEtherLocalIP()
		{
			return ObjSendParam.GetEtherLocalIP();
		}

		/// <summary>
		/// イーサネットパラメータ、ローカルIPを設定する
		/// </summary>
		public void SetEtherLocalIP( string ip )
		{
			ObjSendParam.SetEtherLocalIP( ip );
		}

		/// <summary>
		/// イーサネットパラメータ、リモートIPを取得する
		/// </summary>
		public string GetEtherRemoteIP()
		{
			return ObjSendParam.GetEtherRemoteIP();
		}

		/// <summary>
		/// イーサネットパラメータ、リモートIPを設定する
		/// </summary>
		public void SetEtherRemoteIP( string ip )
		{
			ObjSendParam.SetEtherRemoteIP( ip );
		}

		/// <summary>
		/// スレーブ局への応答待ちを実施する、とりあえず100msec
		/// </summary>
		public static int GetWaitTime()
		{
			// A fixed 100 ms shared by all instances, since the method is static.
			return 100;
		}

		/// <summary>
		/// ローカル通信のみの判定結果を取得する
		/// </summary>
		public bool GetIsOnlyLocalCommand()
		{
			return this.IsOnlyLocalCommand;
		}

		/// <summary>
		/// Getコマンドかどうか判定する
		/// </summary>
		protected bool IsGetCmd( int vcid )
		{
			// Bits 16 to 27 must equal 0x001 exactly, e.g. 0x0001B021 is a Get while 0x0002B021 is
			// a Set.
			return ( ( vcid & 0x0FFF0000 ) == 0x00010000 );
		}

		/// <summary>
		/// Setコマンドかどうか判定する
		/// </summary>
		protected bool IsSetCmd( int vcid )
		{
			return ( ( vcid & 0x0FFF0000 ) == 0x00020000 );
		}

		/// <summary>
		/// ファームアップコマンドかどうか判定する
		/// </summary>
		protected bool IsFirmupCmd( int vcid )
		{
			// Tests one bit only, so it can be true together with other bits in the field;
			// VCIDToIdx checks Get and Set first.
			return ( ( vcid & 0x00040000 ) == 0x00040000 );
		}

		/// <summary>
		/// ライブラリ内コマンド番号(VCID)を取得する
		/// </summary>
		protected int GetRawVCID( int vcid )
		{
			// E.g. 0x0001B021 becomes 0xB021.
			return vcid & 0x0000FFFF;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		protected void Init()
		{
			// SerialPortNameArray is created here because ScanSerialPort clears it and
			// SetSerialParam reads it.
			ObjSendParam.Init();
			SerialPortNameArray = new List<string>();

			AccessibleMacListInit();
		}

		/// <summary>
		/// スーパーユーザー用の通信許可リストを生成
		/// 従来専用別クラス通信許可リスト設定を作り上げただけ
		/// </summary>
		protected void AccessibleMacListInit()
		{
			HDPLCAccessSafelist cls	= new HDPLCAccessSafelist();
			// The source list is two columns wide, so Length / 2 gives the number of start/end
			// rows.
			AccessAviableMacListRange = new long[ cls.AccessibleMacList.Length / 2, 2 ];
			for( var i = 0 ; i < ( cls.AccessibleMacList.Length / 2 ) ; i++ )
			{
				AccessAviableMacListRange[ i, 0 ]	= Utility.Str2Ulong( cls.AccessibleMacList[ i, 0 ].Replace(":", "") );
				AccessAviableMacListRange[ i, 1 ]	= Utility.Str2Ulong( cls.AccessibleMacList[ i, 1 ].Replace(":", "") );
			}

			byte[]	arr;

			// The vendor identifier is split most significant byte first, e.g. 0x12345678 becomes
			// 12 34 56 78, then passed to the native ID setup.
			arr		= new byte[ 4 ];
			arr[ 0 ]	= (byte)(cls.Vender_identifier >> 24);
			arr[ 1 ]	= (byte)(cls.Vender_identifier >> 16);
			arr[ 2 ]	= (byte)(cls.Vender_identifier >> 8);
			arr[ 3 ]	= (byte)cls.Vender_identifier;

			AccessIdSetup( arr );
		}

		/// <summary>
		/// コマンド送受信内容を記録するLOGクラスを記録させる
		/// </summary>
		public void SetCommandAccessLog( DelegateExtCmdLogCallback callback )
		{
			CallBackExtCmdLogNotify = callback;
		}

		/// <summary>
		/// 送信手法握りつぶしラッパ
		/// 設定上ローカルとリモートが取得する可能性がある場合は、
		/// 引数のmac_listにnull以外の値が設定される場合がある
		/// </summary>
		protected virtual int SendDataLocalAndRemote( AbstractHDPLCCmd cmd, byte[] send_data, List<string> mac_list )
		{
			int result;
			// Routing uses the table index rather than the enums, so an unmapped pair yields -1
			// and reaches the FAILED default.
			switch( ModeTypeToIdx( cmd.SendMode, cmd.SendType ) )
			{
				case HDPLCSendParam.SEND_MODE_SERILAL_LOCAL:
					result = this.SendSerialData( cmd.VCID, send_data, send_data.Length );
					break;
				case HDPLCSendParam.SEND_MODE_SERILAL_REMOTE:
					result = this.SendSerialDataForRemote( cmd.VCID, send_data, send_data.Length, cmd.Mac );
					break;
				case HDPLCSendParam.SEND_MODE_ETHER_LOCAL:
				// Local and parallel Ethernet share a path, where only a non-null mac_list selects
				// the parallel send.
				case HDPLCSendParam.SEND_MODE_ETHER_PARA:
					if( mac_list == null )
					{
						result = this.SendEtherData( cmd.VCID, send_data, send_data.Length );
					}
					else
					{
						result = this.SendEtherDataForPara( cmd.VCID, send_data, send_data.Length, mac_list );
					}
					break;
				case HDPLCSendParam.SEND_MODE_ETHER_REMOTE:
					result = this.SendEtherDataForRemote( cmd.VCID, send_data, send_data.Length, cmd.Mac );
					break;
				case HDPLCSendParam.SEND_MODE_ETHER_SEQUENTIAL:
					//リモート時は順次送信するので一つしか受け付けない
					if( SetLastArpMac != cmd.Mac )
					{
						SetEtherARP( ObjSendParam.GetEtherRemoteIP(), cmd.Mac );	//20011/07/28
					}
					result = this.SendEtherData( cmd.VCID, send_data, send_data.Length );
					break;
				default:
					result = FAILED;
					break;
			}
			return result;
		}

		/// <summary>
		/// 送信手法握りつぶしラッパ
		/// 設定上ローカルとリモートが取得する可能性がある場合でも
		/// リモートは禁止し、ローカルのみ実施する
		/// 引数のmac_listにnull以外の値が設定される場合がある
		/// MACが空白の時は、最後に設定したMACからARPキャッシュテーブルを削除（Ethernet時）
		/// </summary>
		protected virtual int SendDataLocalOnly( AbstractHDPLCCmd cmd, byte[] send_data, List<string> mac_list )
		{
			int result;

			// For Ethernet the SendType is not examined, so remote, parallel and sequential
			// commands all take the local path below.
			switch( cmd.SendMode )
			{
				case SendMode.SendMode_Serial:
					if( cmd.SendType == SendType.SendType_Local )
					{
						result = this.SendSerialData( cmd.VCID, send_data, send_data.Length );
					}
					else if( cmd.SendType == SendType.SendType_Remote )
					{
						result = this.SendSerialDataForRemote( cmd.VCID, send_data, send_data.Length, cmd.Mac );
					}
					else
					{
						result = FAILED;
					}
					break;
				case SendMode.SendMode_Ether:
					// An empty MAC clears the ARP entry for the remote IP; a new MAC overwrites
					// it, so the local send reaches that device.
					if( cmd.Mac == "" )
					{
						this.ClearEtherARP( ObjSendParam.GetEtherRemoteIP() );
					}
					else if( SetLastArpMac != cmd.Mac )
					{
						this.SetEtherARP( ObjSendParam.GetEtherRemoteIP(), cmd.Mac );	//20011/08/10各種変動によるアクセスチェック時に活用
					}

					if( mac_list == null )
					{
						result = this.SendEtherData( cmd.VCID, send_data, send_data.Length );
					}
					else
					{
						result = this.SendEtherDataForPara( cmd.VCID, send_data, send_data.Length, mac_list );
					}
					break;
				default:
					result = FAILED;
					break;
			}
			return result;
		}

		/// <summary>
		/// Signature shared by both dispatch methods so either can be assigned to SendDataVar.
		/// </summary>
		protected delegate int SendData( AbstractHDPLCCmd cmd, byte[] send_data, List<string> mac_list );
		/// <summary>
		/// Looks up the timeout, post-first-receive timeout and retry count for one mode/type row
		/// and VCID class column.
		/// </summary>
		protected RW_PARA GetRW_PARA( SendMode send_mode, SendType send_type, int vcid )
		{
			int vcid_idx  = VCIDToIdx( vcid );
			int mode_idx  = ModeTypeToIdx( send_mode, send_type );

			// If either index is unknown, both are reset to 0 so the lookup always hits a valid
			// entry, [0,0].
			if( vcid_idx == -1 || mode_idx == -1 )
			{
				vcid_idx  = 0;
				mode_idx  = 0;
			}
			return ObjSendParam.GetRW_PARA( mode_idx, vcid_idx );
		}

		protected ushort GetRemoteWait( SendMode send_mode, SendType send_type, int vcid )
		{
			// Uses the same index mapping and [0,0] fallback as GetRW_PARA.
			int vcid_idx  = VCIDToIdx( vcid );
			int mode_idx  = ModeTypeToIdx( send_mode, send_type );

			if( vcid_idx == -1 || mode_idx == -1 )
			{
				vcid_idx  = 0;
				mode_idx  = 0;
			}
			return ObjSendParam.GetRemoteWait( mode_idx, vcid_idx );
		}

		protected int VCIDToIdx( int vcid )
		{
			// Get and Set are tested before the firmware bit; a VCID matching none returns -1.
			if( IsGetCmd( vcid ) )
			{
				//Get
				return HDPLCSendParam.CMD_TYPE_GET;
			}
			else if( IsSetCmd( vcid ) )
			{
				//Set
				return HDPLCSendParam.CMD_TYPE_SET;
			}
			else if( IsFirmupCmd( vcid ) )
			{
				//FW
				return HDPLCSendParam.CMD_TYPE_FIRMUP;
			}

			return -1;
		}

		protected int ModeTypeToIdx( SendMode send_mode, SendType send_type )
        {
			// Every pair not listed, including the _Non values and serial parallel or sequential,
			// returns -1.
			switch( send_mode )
			{
				case SendMode.SendMode_Serial:
					switch( send_type )
					{
						case SendType.SendType_Local:
							//S-> L
							return HDPLCSendParam.SEND_MODE_SERILAL_LOCAL;
						case SendType.SendType_Remote:
							//S-> R
							return HDPLCSendParam.SEND_MODE_SERILAL_REMOTE;
						default:
							return -1;
					}
				case SendMode.SendMode_Ether:
					switch( send_type )
					{
						case SendType.SendType_Local:
							//E -> L
							return HDPLCSendParam.SEND_MODE_ETHER_LOCAL;
						case SendType.SendType_Remote:
							//E -> R
							return HDPLCSendParam.SEND_MODE_ETHER_REMOTE;
						case SendType.SendType_Para:
							//E -> P
							return HDPLCSendParam.SEND_MODE_ETHER_PARA;
						case SendType.SendType_Sequential:
							//E -> C
							return HDPLCSendParam.SEND_MODE_ETHER_SEQUENTIAL;
						default:
							return -1;
					}
				default:
					return -1;
			}
		}

		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual byte GetResult()
		{
			// The first byte of the first reply buffer from the latest send.
			return GetReadBuffer()[ 0 ];
		}

		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int ChkSerial( IntPtr pCom )
		{
			// Each wrapper below is virtual and only forwards to the matching static
			// HDPLCAccessAPI call, so a derived class can override a single native call.
			return HDPLCAccessAPI.ChkSerial( pCom );
		}

		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int CmdSerial( IntPtr pRwData, IntPtr pSerPara )
		{
			return HDPLCAccessAPI.CmdSerial( pRwData, pSerPara );
		}

		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int RemoteSerial( IntPtr pRwData, IntPtr pSerPara, IntPtr pRmtPara )
		{
			return HDPLCAccessAPI.RemoteSerial( pRwData, pSerPara, pRmtPara );
		}

		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual bool ClrARP( IntPtr pIPAddr )
		{
			return HDPLCAccessAPI.ClrARP( pIPAddr );
		}
	
		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual bool SetARP( IntPtr pIPAddr, IntPtr pMacAddr )
		{
			return HDPLCAccessAPI.SetARP( pIPAddr, pMacAddr );
		}
	
		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int CmdEther( IntPtr pRwData, IntPtr pEthPara )
		{
			return HDPLCAccessAPI.CmdEther( pRwData, pEthPara );
		}
	
		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int RemoteEther( IntPtr pRwData, IntPtr pEthPara, IntPtr pRmtPara )
		{
			return HDPLCAccessAPI.RemoteEther( pRwData, pEthPara, pRmtPara );
		}
	
		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int FirmUp( IntPtr pRwData, IntPtr pEthPara )
		{
			return HDPLCAccessAPI.FirmUp( pRwData, pEthPara );
		}
		
		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int RemoteFirmUp( IntPtr pRwData, IntPtr pEthPara, IntPtr pRmtPara )
		{
			return HDPLCAccessAPI.RemoteFirmUp( pRwData, pEthPara, pRmtPara );
		}
	
		//HDPLCAccessAPI経由で呼ぶ関数
		public virtual int ParaFirmUp( IntPtr pRwData, IntPtr pEthPara )
		{
			return HDPLCAccessAPI.ParaFirmUp( pRwData, pEthPara );
		}
	
		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int FirmUpSerial( IntPtr pRwData, IntPtr pSerPara )
		{
			return HDPLCAccessAPI.FirmUpSerial( pRwData, pSerPara );
		}
	
		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual int RemoteFirmUpSerial( IntPtr pRwData, IntPtr pSerPara, IntPtr pRmtPara )
		{
			return HDPLCAccessAPI.RemoteFirmUpSerial( pRwData, pSerPara, pRmtPara );
		}

		//HDPLCAccessAPI経由で呼ぶ関数
		protected virtual IntPtr GetErr()
		{
			return HDPLCAccessAPI.GetErr();
		}
	}
}
