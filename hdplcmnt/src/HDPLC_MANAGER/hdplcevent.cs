/*
 * Defines the integer event IDs and the argument classes that carry requests, cancellations,
 * progress notices and answers for operations on power-line terminals, which are mostly addressed
 * by MAC strings. Every class derived from AbstractEventArgs passes one EVENT_ID constant to the
 * base constructor and exposes public fields that the sender fills in after construction. Many
 * operations come as a Req class that carries the targets and settings and an Ans class that
 * carries per-terminal results. Several answer classes report progress in steps through
 * SuccessRateNum and Fin. No class here validates its fields, and no list field is initialized, so
 * lists stay null until assigned.
 */
using System.Collections.Generic;
using System;
using hdplcmnt;

namespace HDPLC_MANAGER
{
	/// <summary>
	/// Each ID is a group value in the high bits ORed with a small sequence number in the low bits.
	/// The low parts count up (1, 2, 3, …) rather than being single bits, so an ID names one event
	/// only as a whole value, and ORing two IDs does not form a set.
	/// </summary>
	public class EVENT_ID{
		/// <summary>
		/// Has no group bits, so it cannot equal any of the grouped IDs below.
		/// </summary>
		public const int EVENT_ID_NON = 0;
		
		/// <summary>
		/// Worked value: 0x10000 | 0x0001 = 0x10001 (65537). The next ID in the group is 0x10002,
		/// and so on.
		/// </summary>
		public const int REQUEST_TERMINAL_INFO_BUILD		= ( 0x10000 | 0x0001 );				//端末情報構築要求
		public const int REQUEST_TERMINAL_INFO_BUILD_UPDATE = ( 0x10000 | 0x0002 );				//端末情報構築（上書き）要求
		public const int REQUEST_TERMINAL_ACCESS_CANCEL		= ( 0x10000 | 0x0003 );				//端末アクセスキャンセル要求
		public const int ANSWER_TERMINAL_ACCESS_CANCEL		= ( 0x10000 | 0x0004 );				//端末アクセスキャンセル応答
		/// <summary>
		/// Status notices for a build share the 0x10000 group with the build requests and carry
		/// counts in EventArgsNotifyBuildStatus.
		/// </summary>
		public const int NOTIFY_BUILD_STATUS				= ( 0x10000 | 0x0005 );				//端末情報構築状況通知
		
		/// <summary>
		/// The update requests continue the same 0x10000 sequence at 6 through 9, so adding another
		/// ID to this group must use 0x000A or higher to stay unique.
		/// </summary>
		public const int REQUEST_TERMINAL_INFO_UPDATE		= ( 0x10000 | 0x0006 );				//端末情報更新要求
		public const int REQUEST_TERMINAL_INFO_ROUTE_UPDATE	= ( 0x10000 | 0x0007 );				//端末経路情報更新要求
		public const int REQUEST_TERMINAL_SETTINGINFO_UPDATE= ( 0x10000 | 0x0008 );				//端末動作設定情報更新要求
		public const int REQUEST_TERMINAL_NEIGHBORLINK_UPDATE=(0x10000 | 0x0009 );				//端末隣接リンク設定情報更新要求
	
		/// <summary>
		/// Channel-quality measurement group 0x20000: request = 0x20001, cancel = 0x20002, answer =
		/// 0x20003.
		/// </summary>
		public const int REQ_CHEST_EVENT					= (0x20000 | 0x0001);				//伝送路品質測定（ユニキャスト）要求
		public const int REQ_CHEST_CAN_EVENT				= (0x20000 | 0x0002);				//伝送路品質測定キャンセル
		public const int ANS_CHEST_EVENT					= (0x20000 | 0x0003);				//伝送路品質測定応答
		/// <summary>
		/// 0x30001 starts a watch, and 0x30002 carries the answers; AnsStartLEDTestEvent uses the
		/// latter.
		/// </summary>
		public const int START_LED_TEST_EVENT				= (0x30000 | 0x0001);				//起動完了報知署名監視スタート
		public const int ANS_LED_TEST_EVENT					= (0x30000 | 0x0002);				//起動完了報知応答通知
		/// <summary>
		/// Firmware-update group 0x40000; the request carries the binary and the answer carries
		/// per-terminal results.
		/// </summary>
		public const int REQ_FIRM_UP_EVENT					= (0x40000 | 0x0001);				//ファームアップ要求
		public const int ANS_FIRM_UP_EVENT					= (0x40000 | 0x0002);				//ファームアップ応答
		/// <summary>
		/// Group 0x50000; the answer returns progress in the same shape as the firmware answer.
		/// </summary>
		public const int REQ_EXTENDEDTUNING_PARAM_EVENT		= (0x50000 | 0x0001);				//拡張チューニングパラメータ変更要求
		public const int ANS_EXTENDEDTUNING_PARAM_EVENT		= (0x50000 | 0x0002);				//拡張チューニングパラメータ変更応答
		/// <summary>
		/// Group 0x80000 holds get and set pairs: 0x80001/0x80002 for get and 0x80003/0x80004 for
		/// set.
		/// </summary>
		public const int REQ_GET_POWER__EVENT				= (0x80000 | 0x0001);				//ビーコン用送信レベル情報取得要求
		public const int ANS_GET_POWER__EVENT				= (0x80000 | 0x0002);				//ビーコン用送信レベル情報取得応答
		public const int REQ_SET_POWER__EVENT				= (0x80000 | 0x0003);				//ビーコン用送信レベル情報設定要求
		public const int ANS_SET_POWER__EVENT				= (0x80000 | 0x0004);				//ビーコン用送信レベル情報設定応答
		/// <summary>
		/// Group 0x90000 carries free text commands and text replies.
		/// </summary>
		public const int REQ_SYSTEMCMD__EVENT				= (0x90000 | 0x0001);				//システム間コマンド要求
		public const int ANS_SYSTEMCMD__EVENT				= (0x90000 | 0x0002);				//システム間コマンド応答
		
		//### MHP用カスタムイベント ###-->
		
		public const int REQ_MHP_PARAM_EVENT				= ( 0xA0000 | 0x0001 );				//Multiホップパラメータ変更要求
		/// <summary>
		/// Multihop group 0xA0000 runs its low part from 0x0001 to 0x000D, written in hex, so
		/// 0x000A follows 0x0009.
		/// </summary>
		public const int ANS_MHP_PARAM_EVENT				= ( 0xA0000 | 0x0002 );				//Multiホップパラメータ変更応答
		public const int REQ_MHP_GET_TERM_MAC_LIST_EVENT	= ( 0xA0000 | 0x0003 );				//Multiホップ端末MACリスト取得要求
		public const int ANS_MHP_GET_TERM_MAC_LIST_EVENT	= ( 0xA0000 | 0x0004 );				//Multiホップ端末MACリスト取得応答
		public const int REQ_MHP_SET_TERM_MAC_LIST_EVENT	= ( 0xA0000 | 0x0005 );				//Multiホップ端末MACリスト制限設定要求
		public const int ANS_MHP_SET_TERM_MAC_LIST_EVENT	= ( 0xA0000 | 0x0006 );				//Multiホップ端末MACリスト制限設定応答
		public const int REQ_MHP_SET_MASTER_MAC_EVENT		= ( 0xA0000 | 0x0007 );				//Multiホップ端末Maser-MAC制限設定要求
		public const int ANS_MHP_SET_MASTER_MAC_EVENT		= ( 0xA0000 | 0x0008 );				//Multiホップ端末Maser-MAC制限応答
		public const int REQ_MHP_SET_LINKUPPER_HIGH_PRIORITY= ( 0xA0000 | 0x0009 );				//Multiホップ上位リンク積極配線設定要求
		public const int ANS_MHP_SET_LINKUPPER_HIGH_PRIORITY= ( 0xA0000 | 0x000A );				//Multiホップ上位リンク積極配線設定応答
		/// <summary>
		/// This request takes 0x000B with no answer ID beside it, and the next pair continues at
		/// 0x000C/0x000D.
		/// </summary>
		public const int REQ_MHP_SET_MASTER_MAC_EX_EVENT	= ( 0xA0000 | 0x000B );				//Multiホップ端末Masr-MAC制限（PL-BL含む）設定要求
		public const int REQ_MHP_GET_CONAPP_PARAM_EVENT		= ( 0xA0000 | 0x000C );				//Multiホップ端末通信機能有無情報取得要求
		public const int ANS_MHP_GET_CONAPP_PARAM_EVENT		= ( 0xA0000 | 0x000D );				//Multiホップ端末通信機能有無情報取得応答

		//### MHP用カスタムイベント ###<--

		public const int REQ_TONEMAP_EVENT					= (0xB0000 | 0x0001);				//TonMapコンフィグ用配線要求
		/// <summary>
		/// Tone-map group 0xB0000 uses the request, cancel and answer layout of the channel-quality
		/// group.
		/// </summary>
		public const int REQ_TONEMAP_CAN_EVENT				= (0xB0000 | 0x0002);				//TonMapコンフィグ用配線キャンセル
		public const int ANS_TONEMAP_EVENT					= (0xB0000 | 0x0003);				//TonMapコンフィグ用配線応答

		/// <summary>
		/// Memory-dump and memory-read share group 0xC0000, with low parts 1 to 5.
		/// </summary>
		public const int REQ_MEMDUMP_EVENT					= (0xC0000 | 0x0001);				//メモリーダンプ要求
		public const int REQ_MEMDUMP_CANCEL_EVENT			= (0xC0000 | 0x0002);				//メモリーダンプキャンセル要求
		public const int ANS_MEMDUMP_EVENT					= (0xC0000 | 0x0003);				//メモリーダンプ応答
		public const int REQ_READMEM_EVENT					= (0xC0000 | 0x0004);			 	//メモリーリード要求
		public const int ANS_READMEM_EVENT					= (0xC0000 | 0x0005);			 	//メモリーリード応答
		/// <summary>
		/// The log group 0xC1000 overlaps the 0xC0000 bits. Masking 0xC1001 with 0xF0000 gives
		/// 0xC0000, so a group can be told apart only by the full value, not by a 0xF0000 mask.
		/// </summary>
		public const int REQ_LOGDUMP_EVENT					= (0xC1000 | 0x0001);				//Logダンプ要求
		public const int REQ_LOGDUMP_CANCEL_EVENT			= (0xC1000 | 0x0002);				//Logダンプキャンセル要求
		public const int ANS_LOGDUMP_EVENT					= (0xC1000 | 0x0003);				//Logダンプ応答
		/// <summary>
		/// The IPv4 request at 0xD0001 has no answer ID here; the IPv6 request and answer follow at
		/// 0xD0002 and 0xD0003.
		/// </summary>
		public const int REQ_IPV4GETPARAM_EVENT				= (0xD0000 | 0x0001);				//IPv4情報取得要求
		public const int REQ_IPV6GETPARAM_EVENT				= (0xD0000 | 0x0002);				//IPv6情報取得要求
		public const int ANS_IPV6GETPARAM_EVENT				= (0xD0000 | 0x0003);				//IPv6情報取得応答
		/// <summary>
		/// The QoS group 0xF0000 holds three request/answer pairs: get (1/2), set (3/4) and delete
		/// (5/6).
		/// </summary>
		public const int REQ_QOS_GET_PARAM_EVENT			= (0xF0000 | 0x0001);				//QoSパラメータ取得要求
		public const int ANS_QOS_GET_PARAM_EVENT			= (0xF0000 | 0x0002);				//QoSパラメータ取得応答
		public const int REQ_QOS_SET_PARAM_EVENT			= (0xF0000 | 0x0003);				//QoSパラメータ設定要求
		public const int ANS_QOS_SET_PARAM_EVENT			= (0xF0000 | 0x0004);				//QoSパラメータ設定応答
		public const int REQ_QOS_DEL_PARAM_EVENT			= (0xF0000 | 0x0005);				//QoSパラメータ削除要求
		public const int ANS_QOS_DEL_PARAM_EVENT			= (0xF0000 | 0x0006);				//QoSパラメータ削除応答
		/// <summary>
		/// The MAC-filter group 0xF1000 shares the 0xF0000 bits the way the log group shares
		/// 0xC0000. For example, 0xF1001 &amp; 0xF0000 = 0xF0000.
		/// </summary>
		public const int REQ_MACFILTER_GET_PARAM_EVENT		= (0xF1000 | 0x0001);				//MACフィルター情報取得要求
		public const int ANS_MACFILTER_GET_PARAM_EVENT		= (0xF1000 | 0x0002);				//MACフィルター情報取得応答
		public const int REQ_MACFILTER_SET_PARAM_EVENT		= (0xF1000 | 0x0003);				//MACフィルター更新要求
		public const int ANS_MACFILTER_SET_PARAM_EVENT		= (0xF1000 | 0x0004);				//MACフィルター更新応答

		/// <summary>
		/// Groups move past 20 bits here, for example 0x100000 | 0x0001 = 0x100001. This still fits
		/// easily in an int.
		/// </summary>
		public const int REQ_BUILDINFO_UPDATE_PARAM_EVENT	= (0x100000 | 0x0001);				//ビルド情報更新要求
		/// <summary>
		/// Same group as the build-info update, next sequence number, 0x100002.
		/// </summary>
		public const int REQ_BUILDINFO_UPDATE_PARAM_PARA_EVENT = (0x100000 | 0x0002);			//ビルド情報更新の並列化対応版

		/// <summary>
		/// 0x200001, the only ID in its group.
		/// </summary>
		public const int REQ_RESOLUTIONINFO_UPDATE_PARAM_EVENT = (0x200000 | 0x0001);			//無線分解可能情報更新要求
		
		//### AFC用カスタムイベント ###-->
		
		public const int REQ_AFC_GET_EVENT					= ( 0x300000 |	0x0001 );			//AFC情報取得要求
		/// <summary>
		/// AFC group 0x300000: get is 0x300001/0x300002 and set is 0x300003/0x300004.
		/// </summary>
		public const int ANS_AFC_GET_EVENT					= ( 0x300000 |	0x0002 );			//AFC情報取得応答
		public const int REQ_AFC_SET_EVENT					= ( 0x300000 |	0x0003 );			//AFC情報更新要求
		public const int ANS_AFC_SET_EVENT					= ( 0x300000 |	0x0004 );			//AFC情報更新応答
		
		//### AFC用カスタムイベント ###<--
		
		//### MHP_IF用カスタムイベント ###>
		public const int REQ_ETH_STATICS_CLR_EVENT			= ( 0x400000 | 0x0001 );			//イーサネット統計情報クリアー要求
		/// <summary>
		/// Ethernet-statistics clear group 0x400000; the answer reports failures as a list of MACs.
		/// </summary>
		public const int ANS_ETH_STATICS_CLR_EVENT			= ( 0x400000 | 0x0002 );			//イーサネット統計情報クリアー応答
		//### MHP_IF用カスタムイベント ###<
	}

	/// <summary>
	/// 端末情報構築要求 Event引数
	/// </summary>
	public class EventArgsRequestTerminalInfoBuild : AbstractEventArgs
	{
		/// <summary>
		/// Requests a terminal-information build under REQUEST_TERMINAL_INFO_BUILD.
		/// </summary>
		public EventArgsRequestTerminalInfoBuild () : base( EVENT_ID.REQUEST_TERMINAL_INFO_BUILD ) 
		{}
	
		/// <summary>
		/// Not initialized; the sender must assign a list of target MACs or the field stays null.
		/// </summary>
		public List<string> MacList;
		/// <summary>
		/// Explicitly defaults to false, so a build is single-hop unless the sender sets it.
		/// </summary>
		public bool			isMultihop = false;
	};
	
	
	/// <summary>
	/// 端末アクセスキャンセル要求 Event引数
	/// </summary>
	public class EventArgsRequestTerminalAccessCancel : AbstractEventArgs
	{
		/// <summary>
		/// Carries no data; the event ID alone marks a cancel of terminal access.
		/// </summary>
		public EventArgsRequestTerminalAccessCancel ()
			: base( EVENT_ID.REQUEST_TERMINAL_ACCESS_CANCEL ) 
		{}
	};
	
	
	/// <summary>
	/// 端末情報構築状況通知 Event引数
	/// </summary>
	public class EventArgsNotifyBuildStatus : AbstractEventArgs
	{
		/// <summary>
		/// Starts a status notice as incomplete with zero counts and Result 0, so a sender only
		/// sets the fields that changed.
		/// </summary>
		public EventArgsNotifyBuildStatus () : base( EVENT_ID.NOTIFY_BUILD_STATUS ) {
			Complete	= false;
			FindNum		= 0;
			GetNum		= 0;
			Result		= 0;
			// Defaults to the REBOOT dialog kind, so a notice whose type the sender does not set
			// asks for that dialog.
			type		= FormMain.SHOW_DIALOG.REBOOT;
		}
	
		public bool		Complete;
		/// <summary>
		/// FindNum and GetNum are independent counts, and nothing here keeps GetNum at or below
		/// FindNum.
		/// </summary>
		public int		FindNum;
		public int		GetNum;
		public int		Result;
		public FormMain.SHOW_DIALOG type;
	};
	
	
	/// <summary>
	/// 端末情報更新要求 Event引数
	/// </summary>
	public class EventArgsRequestTerminalInfoUpdate : AbstractEventArgs
	{
		/// <summary>
		/// Carries the terminal list and the topology drawing object together, so a receiver can
		/// update both in one step.
		/// </summary>
		public EventArgsRequestTerminalInfoUpdate () : 
			base( EVENT_ID.REQUEST_TERMINAL_INFO_UPDATE ) 
		{}
	
		public HDPLCMngPLCTerminalList	TermList;
		/// <summary>
		/// Holds a reference to a drawing object, not a copy, so changes the receiver makes to it
		/// affect the sender's object.
		/// </summary>
		public DrawTopology				ObjDrawTopology;
	};
	
	/// <summary>
	/// Carries the terminals to refresh and a HDPLCMngPLCTerminal.UpdateGet value naming which
	/// settings to fetch.
	/// </summary>
	public class EventArgsRequestTerminalSettingInfoUpdate : AbstractEventArgs
	{
		public EventArgsRequestTerminalSettingInfoUpdate () : 
			base( EVENT_ID.REQUEST_TERMINAL_SETTINGINFO_UPDATE ) 
		{}
	
		public List<HDPLCMngPLCTerminal>			TermList;
		/// <summary>
		/// Selects which settings the update covers; its meaning is defined by
		/// HDPLCMngPLCTerminal.UpdateGet.
		/// </summary>
		public HDPLCMngPLCTerminal.UpdateGet		Updateflags;
	};
	
	#region 伝送路品質測定（ユニキャスト）要求
	/// <summary>
	/// 伝送路品質測定（ユニキャスト）要求 Event引数
	/// </summary>
	public class ReqChEstEvent : AbstractEventArgs
	{
		/// <summary>
		/// Names one source and one destination terminal for a unicast measurement.
		/// </summary>
		public ReqChEstEvent () : base( EVENT_ID.REQ_CHEST_EVENT ) 
		{}
		public string FromMac;												//From端末MAC
		public string DstMac;												//To(Dst)端末MAC
		/// <summary>
		/// Echoed back in AnsChEstEvent.Repeat, so the answer can show whether the measurement was
		/// a repeat run.
		/// </summary>
		public bool Repeat;												//リピート
	};
	
	/// <summary>
	/// 伝送路品質測定（ユニキャスト）キャンセル
	/// </summary>
	public class ReqChEstCanEvent : AbstractEventArgs
	{
		/// <summary>
		/// Carries no fields and cancels a running measurement by its event ID alone.
		/// </summary>
		public ReqChEstCanEvent () : base( EVENT_ID.REQ_CHEST_CAN_EVENT ) 
		{}
	};
	
	/// <summary>
	/// 伝送路品質測定 応答結果
	/// Event引数
	/// </summary>
	public class AnsChEstEvent : AbstractEventArgs
	{
		/// <summary>
		/// Holds the measured results for both ends separately, so one side can succeed while the
		/// other fails.
		/// </summary>
		public AnsChEstEvent () : base( EVENT_ID.ANS_CHEST_EVENT ) 
		{}
	//From端末 
		public bool FromSuccess;											//true:送受信成功, false:送受信失敗
		/// <summary>
		/// An array of CINR values rather than a single number; its length is whatever the sender
		/// assigns.
		/// </summary>
		public float[] FromCINR;											//CINR(dB)
		public int	FromPhyRate;											//物理層レート kbps
		public int	FromAGC;												//ｽｹｰﾙｱｯﾌﾟ回路係数
	// To(Dst)端末
		public bool DstSuccess;												//true:送受信成功, false:送受信失敗
		/// <summary>
		/// Same shape as FromCINR, and nothing ties the lengths of the two arrays together.
		/// </summary>
		public float[] DstCINR;												//CINR(dB)
		public int	DstPhyRate;												//物理層レート kbps
		public int	DstAGC;													//ｽｹｰﾙｱｯﾌﾟ回路係数
	//リピート
		public bool Repeat;													//リピート
	};
	#endregion
	
	#region 起動完了報知署名監視スタート
	
	/// <summary>
	/// 起動完了報知署名監視スタート Event引数
	/// </summary>
	public class ReqStartLEDTestEvent : AbstractEventArgs
	{
		/// <summary>
		/// Starts a watch on a list of terminals, with a time limit in seconds for showing replies.
		/// </summary>
		public ReqStartLEDTestEvent () : base( EVENT_ID.START_LED_TEST_EVENT ) 
		{}
		public List<string> MacList;											//MACリスト
		public int TimingPeriod;												//応答確認の表示期限(秒)
	};
	
	/// <summary>
	/// 起動完了報知署名監視スタート Event応答引数
	/// </summary>
	public class AnsStartLEDTestEvent : AbstractEventArgs
	{
		public AnsStartLEDTestEvent () : base( EVENT_ID.ANS_LED_TEST_EVENT ) 
		{}
	
		/// <summary>
		/// MacList and RstList are separate lists, and nothing here keeps their lengths equal.
		/// </summary>
		public List<string> MacList;											//応答MACリスト
		public List<int>   RstList;											//結果（成功:0 失敗:非0）
	};
	
	#endregion
	
	#region ファームアップ
	/// <summary>
	/// ファームアップ要求 Event引数
	/// </summary>
	public class ReqFirmUpEvent : AbstractEventArgs
	{
		/// <summary>
		/// Carries the firmware kind, the targets and the whole binary in memory.
		/// </summary>
		public ReqFirmUpEvent () : base( EVENT_ID.REQ_FIRM_UP_EVENT ) 
		{}
		public FIRMTYPE type;												//ファームの種別
		public List<string> MacList;											//MACリスト
		/// <summary>
		/// Holds a reference to the firmware bytes, so changing the array after sending changes
		/// what the receiver sees.
		/// </summary>
		public byte[] Buf;													//ファームバイナリ
	
	};
	
	/// <summary>
	/// ファームアップ応答 Event応答引数
	/// </summary>
	public class AnsFirmUpEvent : AbstractEventArgs
	{
		/// <summary>
		/// Sent in several steps during an update rather than once at the end.
		/// </summary>
		public AnsFirmUpEvent () : base( EVENT_ID.ANS_FIRM_UP_EVENT ) 
		{}
	
		public List<string> MacList;											//応答MACリスト
		public List<int>	RstList;										//結果（成功:0 失敗:非0）
		// 終了した端末数 これを元にプログレスバの増加処理を行う
		public int SuccessRateNum;											//1台分の処理の終わるごとの増加量（0<=SuccessRateNum<=100）
		/// <summary>
		/// A receiver should treat the run as finished only when Fin is true; each intermediate
		/// answer carries false.
		/// </summary>
		public bool Fin;													//最後のデータ（一つのデータが終了したときはfalse）
	};
	
	#endregion
	
	#region ビーコン用送信レベル情報
	/// <summary>
	/// ビーコン用送信レベル情報取得要求 Event引数
	/// </summary>
	public class ReqGetPowerEvent : AbstractEventArgs
	{
		/// <summary>
		/// Reads the beacon send level of one terminal; Index is sent with the request.
		/// </summary>
		public ReqGetPowerEvent() : base( EVENT_ID.REQ_GET_POWER__EVENT )
		{}
		
		public string Mac;
		public int Index;
	};
	
	/// <summary>
	/// ビーコン用送信レベル情報取得応答 Event応答引数
	/// </summary>
	public class AnsGetPowerEvent : AbstractEventArgs
	{
		/// <summary>
		/// Result, Level and PowerTable are filled independently, so PowerTable may be null when
		/// the sender leaves it unset.
		/// </summary>
		public AnsGetPowerEvent() : base( EVENT_ID.ANS_GET_POWER__EVENT )
		{}
		
		public string Mac;
		public int Result;
		public int Level;
		public byte[] PowerTable;
	};
	
	/// <summary>
	/// ビーコン用送信レベル情報設定要求 Event引数
	/// </summary>
	public class ReqSetPowerEvent : AbstractEventArgs
	{
		/// <summary>
		/// Writes level data to several terminals at once, with a byte password sent alongside.
		/// </summary>
		public ReqSetPowerEvent() : base( EVENT_ID.REQ_SET_POWER__EVENT )
		{}
		
		public List<string> MacList;											//対象MACアドレスリスト
		public int Index;
		public int Level;
		public byte[] PowerTable;
		public byte[] Password;
	};
	
	/// <summary>
	/// ビーコン用送信レベル情報設定応答 Event応答引数
	/// </summary>
	public class AnsSetPowerEvent : AbstractEventArgs
	{
		/// <summary>
		/// Answers the set request with separate MAC and result lists.
		/// </summary>
		public AnsSetPowerEvent() : base( EVENT_ID.ANS_SET_POWER__EVENT )
		{}
		
		public List<string> MacList;											//応答MACリスト
		public List<int>   RstList;											//結果（成功:0 失敗:非0）
	};
	#endregion
	
	#region システム間コマンド
	/// <summary>
	/// システム間コマンド要求 Event引数
	/// </summary>
	public class ReqSysCmdEvent : AbstractEventArgs
	{
		/// <summary>
		/// Sends one text command to each listed terminal; ExtendTimeout is passed along with it.
		/// </summary>
		public ReqSysCmdEvent() : base( EVENT_ID.REQ_SYSTEMCMD__EVENT )
		{}
		
		public List<string> MacList;											//対象MACアドレスリスト
		public string Text;
		public int ExtendTimeout;
	};
	
	/// <summary>
	/// システム間コマンド応答 Event応答引数
	/// </summary>
	public class AnsSysCmdEvent : AbstractEventArgs
	{
		/// <summary>
		/// Pairs replying MACs with reply texts in two separate lists, so their lengths are not
		/// tied by this class.
		/// </summary>
		public AnsSysCmdEvent() : base( EVENT_ID.ANS_SYSTEMCMD__EVENT )
		{}
		
		public List<string> MacList;											//応答MACリスト
		public List<string> TextList;
	};
	#endregion
	
	#region 拡張チューニングパラメータ要求
	/// <summary>
	/// 拡張チューニングパラメータ変更要求 Event引数
	/// </summary>
	public class ReqExtendedTuningParamEvent : AbstractEventArgs
	{
		/// <summary>
		/// Setting holds the values, and SetFlag is a uint bit set saying which items in Setting to
		/// apply.
		/// </summary>
		public ReqExtendedTuningParamEvent() : base( EVENT_ID.REQ_EXTENDEDTUNING_PARAM_EVENT ) 
		{}
		
		public List<string> MacList;											//設定MACアドレスリスト
		public ExtendedTuningSetting Setting;								//拡張チューニング機能の設定データ
		public uint SetFlag;	//項目がセットされているかどうかの設定フラグ
	};
	
	/// <summary>
	/// 拡張チューニングパラメータ変更応答結果
	/// Event応答引数
	/// </summary>
	public class AnsExtendedTuningParamEvent : AbstractEventArgs
	{
		/// <summary>
		/// Reports progress with the same SuccessRateNum/Fin scheme as the firmware answer.
		/// </summary>
		public AnsExtendedTuningParamEvent () : base( EVENT_ID.ANS_EXTENDEDTUNING_PARAM_EVENT ) 
		{}
	
		public List<string> MacList;											//応答MACリスト
		public List<int>   RstList;											//結果（成功:0 失敗:非0）
		// 終了した端末数 これを元にプログレスバの増加処理を行う
		public int SuccessRateNum;											//1台分の処理の終わるごとの増加量（0<=SuccessRateNum<=100）
		public bool Fin;													//最後のデータ（一つのデータが終了したときはfalse）
	};
	#endregion

	#region Multiホップパラメータ変更要求イベント
	/// <summary>
	/// Single-bit flags with values 1, 2, 4, 8 and 16, which can be combined. For example,
	/// MHP_QOS_PARAM | MHP_CE_PARAM = 4 | 8 = 12, and (12 &amp; MHP_CE_PARAM) != 0 tests one item.
	/// </summary>
	public class MHP_FLAG
	{
		public const uint MHP_CMSR_PARAM							= 1 << 0;			//CIツリー再構築／ChDiv制限／4波Diag
		public const uint MHP_CONAPP_PARAM							= 1 << 1;			//通信機能制限
		public const uint MHP_QOS_PARAM								= 1 << 2;			//QoS制限
		public const uint MHP_CE_PARAM								= 1 << 3;			//CE調停通知
		public const uint MHP_CETHRESH_PARAM						= 1 << 4;			//CEしきい値
	};

	/// <summary>
	/// Multiホップパラメータ変更要求 Event引数
	/// </summary>
	public class ReqMultiHopParamEvent : AbstractEventArgs
	{
		/// <summary>
		/// Carries the multihop setting with a SetFlag bit set; both are uint, like the MHP_FLAG
		/// constants.
		/// </summary>
		public ReqMultiHopParamEvent() : base( EVENT_ID.REQ_MHP_PARAM_EVENT )
		{}
		
		public List<string>		MacList;											//設定MACアドレスリスト
		public MultiHopSetting	Setting;											//Multiホップ機能の設定データ
		public uint				SetFlag;											//項目がセットされているかどうかの設定フラグ
	};
	
	/// <summary>
	/// Multiホップパラメータ変更応答結果
	/// Event応答引数
	/// </summary>
	public class AnsMultiHopParamEvent : AbstractEventArgs
	{
		/// <summary>
		/// Sent per terminal with SuccessRateNum as a progress step and Fin true on the last
		/// answer.
		/// </summary>
		public AnsMultiHopParamEvent() : base( EVENT_ID.ANS_MHP_PARAM_EVENT )
		{}

		public List<string>		MacList;											//応答MACリスト
		public List<int>		RstList;											//結果（成功:0 失敗:非0）
		// 終了した端末数 これを元にプログレスバの増加処理を行う
		public int SuccessRateNum;													//1台分の処理の終わるごとの増加量（0<=SuccessRateNum<=100）
		public bool				Fin;												//最後のデータ（一つのデータが終了したときはfalse）
	};
	#endregion
	
	#region MultiホップMACリスト取得要求
	/// <summary>
	/// Multiホップ端末MACリスト取得要求 Event引数
	/// </summary>
	public class ReqMultiHopGetTermMACListEvent : AbstractEventArgs
	{
		/// <summary>
		/// Requests the terminal MAC list held by one base station.
		/// </summary>
		public ReqMultiHopGetTermMACListEvent() : base( EVENT_ID.REQ_MHP_GET_TERM_MAC_LIST_EVENT )
		{}
		
		public bool IsBCP2;																//BCP2固定先ビルドに対する格納コマンドフラグ
		public string				MasterMacAddr;										//アクセス先基地局
	};

	/// <summary>
	/// Multiホップ端末MACリスト取得応答 Event応答引数
	/// </summary>
	public class AnsMultiHopGetTermMACListEvent : AbstractEventArgs
	{
		/// <summary>
		/// Returns the base-station MAC with the list, so an answer can be matched to its request.
		/// </summary>
		public AnsMultiHopGetTermMACListEvent() : base( EVENT_ID.ANS_MHP_GET_TERM_MAC_LIST_EVENT )
		{}
		
		public int					Result;												//結果
		public string				MasterMacAddr;										//アクセス先基地局
		public List<string>			TermMacList;										//管理下端末リスト
	};
	#endregion
	
	#region:MultiホップMACリスト制限設定要求
	/// <summary>
	/// Sets a MAC restriction list on one base station; TermLimitFunc is an int mode passed as is.
	/// </summary>
	public class ReqMultiHopSetTermMACListEvent : AbstractEventArgs
	{
		public ReqMultiHopSetTermMACListEvent() : base( EVENT_ID.REQ_MHP_SET_TERM_MAC_LIST_EVENT )
		{}
		
		public string				MasterMacAddr;										//アクセス先基地局
		public int					TermLimitFunc;										//動作モード
		public List<string>			TermMacList;										//制限MACリスト
	};
	
	/// <summary>
	/// Multiホップ端末MACリスト制限設定応答 Event応答引数
	/// </summary>
	public class AnsMultiHopSetTermMACListEvent : AbstractEventArgs
	{
		/// <summary>
		/// Echoes MasterMacAddr so the receiver can tell which base station the Result belongs to.
		/// </summary>
		public AnsMultiHopSetTermMACListEvent() : base( EVENT_ID.ANS_MHP_SET_TERM_MAC_LIST_EVENT )
		{}
		
		public int					Result;												//設定結果
		public string				MasterMacAddr;										//対象基地局
	};
	#endregion
	
	#region MultiホップMaster-MAC設定要求
	/// <summary>
	/// Multiホップ端末Master-MAC制限設定要求 Event引数
	/// </summary>
	public class ReqMultiHopSetMasterMACEvent : AbstractEventArgs
	{
		/// <summary>
		/// Applies one master MAC restriction to every terminal in TermMacList.
		/// </summary>
		public ReqMultiHopSetMasterMACEvent() : base( EVENT_ID.REQ_MHP_SET_MASTER_MAC_EVENT )
		{}
		
		public int					MasterLimitFunc;									//動作モード
		public List<string>			TermMacList;										//配下端末MACアドレスリスト
		public string				MasterMacAddr;										//制限MACアドレス
	};

	/// <summary>
	/// Multiホップ端末Master-MAC制限設定応答 Event応答引数
	/// </summary>
	public class AnsMultiHopSetMasterMACEvent : AbstractEventArgs
	{
		/// <summary>
		/// Returns RsltList beside TermMacList; the two lists are separate and not kept equal in
		/// length here.
		/// </summary>
		public AnsMultiHopSetMasterMACEvent() : base( EVENT_ID.ANS_MHP_SET_MASTER_MAC_EVENT )
		{}
		
		public List<string>			TermMacList;										//配下端末MACアドレスリスト
		public List<int>			RsltList;											//応答結果リスト
	};

	/// <summary>
	/// 該当MAC 一括変更要求 Event引数
	/// </summary>
	public class ReqMultiHopSetMasterMACExEvent : AbstractEventArgs
	{
		/// <summary>
		/// Sets two restrictions in one request, one for PLC and one for BL, each with its own mode
		/// and MAC list, for every terminal in TermMacList.
		/// </summary>
		public ReqMultiHopSetMasterMACExEvent() : base( EVENT_ID.REQ_MHP_SET_MASTER_MAC_EX_EVENT )
		{}
		
		public bool IsBCP2;																//BCP2固定先ビルドに対する格納コマンドフラグ
		public int					MasterLimitFunc;									//PLC(My)制限 動作モード
		public List<string>			MasterMacList;										//制限マスタMac
		public int					MasterLimitFuncBL;									//BL(My)制限 動作モード
		public List<string>			MasterMacListBL;									//制限マスタMac
		public List<string>			TermMacList;										//配下端末リスト
	};

	#endregion
	
	#region MHP 上位リンク積極配線設定要求
	/// <summary>
	/// Multiホップ上位リンク積極配線設定要求 Event引数
	/// </summary>
	public class ReqMultiHopSetLinkUpperHighPriorityEvent : AbstractEventArgs
	{
		/// <summary>
		/// Both values are strings and are passed without parsing here.
		/// </summary>
		public ReqMultiHopSetLinkUpperHighPriorityEvent() : base( EVENT_ID.REQ_MHP_SET_LINKUPPER_HIGH_PRIORITY )
		{}
		
		public string LinkUpperHighPriority;											//上位リンク積極配線設定
		public string TargetMacAddr;											//対象MAC
	};

	/// <summary>
	/// Multiホップ上位リンク積極配線設定応答 Event応答引数
	/// </summary>
	public class AnsMultiHopSetLinkUpperHighPriorityEvent : AbstractEventArgs
	{
		/// <summary>
		/// Holds a single int result and no MAC, so it does not say which terminal answered.
		/// </summary>
		public AnsMultiHopSetLinkUpperHighPriorityEvent() : base( EVENT_ID.ANS_MHP_SET_LINKUPPER_HIGH_PRIORITY )
		{}
		
		public int	Result;															//結果
	};
	#endregion
	
	#region Multiホップ端末通信機能有無情報取得要求
	/// <summary>
	/// Multiホップ端末通信機能有無情報取得要求 Event引数
	/// </summary>
	public class ReqMultiHopGetCONAPPParamEvent : AbstractEventArgs
	{
		/// <summary>
		/// Asks one terminal by MAC whether its communication functions are restricted.
		/// </summary>
		public ReqMultiHopGetCONAPPParamEvent() : base( EVENT_ID.REQ_MHP_GET_CONAPP_PARAM_EVENT )
		{}
		
		public string MacAddr;
	};
	
	/// <summary>
	/// Multiホップ端末通信有無情報取得応答 Event応答引数
	/// </summary>
	public class AnsMultiHopGetCONAPPParamEvent : AbstractEventArgs
	{
		/// <summary>
		/// LimitFunc has three states, so a receiver cannot treat it as a plain bool.
		/// </summary>
		public AnsMultiHopGetCONAPPParamEvent() : base( EVENT_ID.ANS_MHP_GET_CONAPP_PARAM_EVENT )
		{}
		
		public int Result;                              			//取得結果
		public string MacAddr;                        				//端末MACアドレス
		public int LimitFunc;										//制限機能 0：制限有効 1：制限無効 2：取得出来ない
		
	};
	#endregion
	
	
	#region TonemMap配線要求
	/// TonemMap配線要求Event引数
	public class ReqToneMapGenerateEvent : AbstractEventArgs
	{
		/// <summary>
		/// Lists the terminals to wire for tone-map configuration.
		/// </summary>
		public ReqToneMapGenerateEvent() : base( EVENT_ID.REQ_TONEMAP_EVENT )
		{}
			public List<string> MacList;											//MACリスト
	};

	/// TonemMap配線要求Cancel Event引数
	public class CanToneMapGenerateEvent : AbstractEventArgs
	{
		/// <summary>
		/// Carries no fields; the event ID alone cancels tone-map wiring.
		/// </summary>
		public CanToneMapGenerateEvent() : base( EVENT_ID.REQ_TONEMAP_CAN_EVENT )
		{}
			
	};
	
	/// TonemMap配線要求 応答Event引数
	public class AnsToneMapGenerateEvent : AbstractEventArgs
	{
		/// <summary>
		/// Reports progress as FinNum out of TotalNum, with Complete and Cancel as separate end
		/// states.
		/// </summary>
		public AnsToneMapGenerateEvent() : base( EVENT_ID.ANS_TONEMAP_EVENT )
		{}
			public string MacAddress;											//ビルドMAC
			public int FinNum;
			public int TotalNum;
			public bool Complete;
			public bool Cancel;													//キャンセル
	};
	#endregion

	#region Memory Dump要求

	/// <summary>
	/// Dumps memory of each listed terminal into files under BaseDirectory.
	/// </summary>
	public class ReqMemDumpEvent : AbstractEventArgs
	{
		public ReqMemDumpEvent() : base( EVENT_ID.REQ_MEMDUMP_EVENT )
		{}
		
		public List<string> MacList;											//MACリスト
		public string BaseDirectory;											//結果出力フォルダ
		/// <summary>
		/// Passed along with the request; nothing here relates it to Offset or Length.
		/// </summary>
		public int flash_size;
		
		public int Option;	//読み出し場所オプション 1:PLC	2:Flash	3:MKA
		public int Offset;	//オフセット
		public int Length;	//サイズ
	};
	
	/// <summary>
	/// Carries no fields and stops a dump by its event ID alone.
	/// </summary>
	public class ReqMemDumpCancelEvent : AbstractEventArgs
	{
		public ReqMemDumpCancelEvent() : base( EVENT_ID.REQ_MEMDUMP_CANCEL_EVENT )
		{}
	};
	
	/// <summary>
	/// メモリーダンプ応答
	/// </summary>
	public class AnsMemDumpEvent : AbstractEventArgs
	{
		/// <summary>
		/// Result is a single bool for the whole run, while FailList names each terminal that
		/// failed.
		/// </summary>
		public AnsMemDumpEvent() : base( EVENT_ID.ANS_MEMDUMP_EVENT )
		{}
		public bool Result;												//結果
		public List<string> FailList;	//失敗したMACのリスト
		/// <summary>
		/// proc is a double and progress an int, and the two are filled separately.
		/// </summary>
		public double proc;
		public string mac;
		public int progress;

	};
	#endregion
	
	#region メモリーリード要求
	/// <summary>
	/// メモリーリード要求
	/// </summary>
	public class ReqReadMemEvent : AbstractEventArgs
	{
		/// <summary>
		/// Reads Size bytes starting at address from each listed terminal.
		/// </summary>
		public ReqReadMemEvent() : base( EVENT_ID.REQ_READMEM_EVENT )
		{}
		
		public List<string> MacList;											//MACリスト
		public uint address;
		public int Size;
	};
	
	/// <summary>
	/// メモリーリード応答
	/// </summary>
	public class AnsReadMemEvent : AbstractEventArgs
	{
		/// <summary>
		/// iscontinue marks answers that are followed by more data, so a receiver joins data blocks
		/// until it is false.
		/// </summary>
		public AnsReadMemEvent() : base( EVENT_ID.ANS_READMEM_EVENT )
		{}
		
		public bool Result;
		public bool iscontinue;
		public byte[] data;
		/// <summary>
		/// Stored apart from data, so nothing here ensures it equals data.Length.
		/// </summary>
		public int Size;
		public string Mac;

	};
	#endregion
	
	#region Log Dump要求
	/// <summary>
	/// logsFlg selects which logs to fetch, using HDPLCTerminalLogGetter.LOGS.
	/// </summary>
	public class ReqLogDumpEvent : AbstractEventArgs
	{
		public ReqLogDumpEvent() : base( EVENT_ID.REQ_LOGDUMP_EVENT )
		{}
		
		public List<string>					MacList;									//MACリスト
		public string						BaseDirectory;								//結果出力フォルダ
		public HDPLCTerminalLogGetter.LOGS		logsFlg;									//ログ取得フラグ
	};
	
	/// <summary>
	/// Carries no fields and stops a log dump by its event ID alone.
	/// </summary>
	public class ReqLogDumpCancelEvent : AbstractEventArgs
	{
		public ReqLogDumpCancelEvent() : base( EVENT_ID.REQ_LOGDUMP_CANCEL_EVENT )
		{}
	};
	
	/// <summary>
	/// Logダンプ応答
	/// </summary>
	public class AnsLogDumpEvent : AbstractEventArgs
	{
		/// <summary>
		/// Has the same shape as AnsMemDumpEvent but no int progress field.
		/// </summary>
		public AnsLogDumpEvent() : base( EVENT_ID.ANS_LOGDUMP_EVENT )
		{}
		public bool Result;												//結果
		public List<string> FailList;	//失敗したMACのリスト
		public double proc;
		public string mac;

	};
	#endregion
	
	#region イーサネット統計情報クリアー要求
	/// <summary>
	/// イーサネット統計情報クリアー要求 Event引数
	/// </summary>
	public class ReqEthStaticsClrEvent : AbstractEventArgs
	{
		/// <summary>
		/// Clears Ethernet statistics on every listed terminal.
		/// </summary>
		public ReqEthStaticsClrEvent() : base( EVENT_ID.REQ_ETH_STATICS_CLR_EVENT )
		{}
		
		public List<string> MacList;											//クリアー対象MACアドレスリスト
	};

	/// <summary>
	/// イーサネット統計情報クリアー応答 Event応答引数
	/// </summary>
	public class AnsEthStaticsClrEvent : AbstractEventArgs
	{
		/// <summary>
		/// Result covers the whole request, and FailList names the terminals that failed.
		/// </summary>
		public AnsEthStaticsClrEvent() : base( EVENT_ID.ANS_ETH_STATICS_CLR_EVENT )
		{}

		public bool Result;												//結果
		public List<string> FailList;			//失敗したMACのリスト
		
	};
	#endregion
	
	#region HDIPstack解析要求
	/// <summary>
	/// HDIPstack取得要求 Event引数
	/// </summary>
	public class ReqIPstackGetEvent : AbstractEventArgs
	{
		/// <summary>
		/// Despite its name, this uses the IPv4 request ID REQ_IPV4GETPARAM_EVENT.
		/// </summary>
		public ReqIPstackGetEvent() : base( EVENT_ID.REQ_IPV4GETPARAM_EVENT )
		{}
		
		public List<HDPLCMngPLCTerminal>	TermList;									//対象端末リスト
		/// <summary>
		/// An int mode passed as is; this class gives it no fixed range.
		/// </summary>
		public int area_mode;
	};
	
	/// <summary>
	/// IPv6情報取得要求 Event引数
	/// </summary>
	public class ReqIPstackIPv6GetEvent : AbstractEventArgs
	{
		/// <summary>
		/// Asks one terminal by MAC for its IPv6 addresses.
		/// </summary>
		public ReqIPstackIPv6GetEvent() : base( EVENT_ID.REQ_IPV6GETPARAM_EVENT )
		{}
		
		public string Mac;
	};

	/// <summary>
	/// IPv6情報取得応答 Event応答引数
	/// </summary>
	public class AnsIPstackIPv6GetEvent : AbstractEventArgs
	{
		/// <summary>
		/// Returns address and prefix entries; the answer itself carries no MAC.
		/// </summary>
		public AnsIPstackIPv6GetEvent() : base( EVENT_ID.ANS_IPV6GETPARAM_EVENT )
		{}

		public List<ip6AddrPrefixEntry> RstList;
	};
	#endregion

	#region QoS情報取得要求
	/// <summary>
	/// QoSパラメータ取得要求 Event引数
	/// </summary>
	public class ReqGetQosPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Reads the QoS rules of one terminal by MAC.
		/// </summary>
		public ReqGetQosPramEvent() : base( EVENT_ID.REQ_QOS_GET_PARAM_EVENT )
		{}
		
		public string Mac;
	};

	/// <summary>
	/// QoSパラメータ取得応答 Event応答引数
	/// </summary>
	public class AnsGetQosPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// EnableMultiCast is returned beside the rule list.
		/// </summary>
		public AnsGetQosPramEvent() : base( EVENT_ID.ANS_QOS_GET_PARAM_EVENT )
		{}

		public bool EnableMultiCast;
		public List<QosRule> RstList;
	};
	
	/// <summary>
	/// QoSパラメータ設定要求 Event引数
	/// </summary>
	public class ReqSetQosPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Applies the same rules and multicast switch to every listed terminal.
		/// </summary>
		public ReqSetQosPramEvent() : base( EVENT_ID.REQ_QOS_SET_PARAM_EVENT )
		{}
		
		public List<string> MacList;											//対象MACアドレスリスト
		public bool EnableMultiCast;
		public List<QosRule> Setting;
	};

	/// <summary>
	/// QoSパラメータ設定応答 Event応答引数
	/// </summary>
	public class AnsSetQosPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Reports progress with SuccessRateNum and Fin like the other multi-terminal answers.
		/// </summary>
		public AnsSetQosPramEvent() : base( EVENT_ID.ANS_QOS_SET_PARAM_EVENT )
		{}

		public List<string> MacList;											//応答MACリスト
		public List<int>   RstList;											//結果（成功:0 失敗:非0）
		// 終了した端末数 これを元にプログレスバの増加処理を行う
		public int SuccessRateNum;											//1台分の処理の終わるごとの増加量（0<=SuccessRateNum<=100）
		public bool Fin;													//最後のデータ（一つのデータが終了したときはfalse）
	};
	
	/// <summary>
	/// QoSパラメータ削除要求 Event引数
	/// </summary>
	public class ReqDelQosPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Deletes QoS settings on every listed terminal and carries no rule data.
		/// </summary>
		public ReqDelQosPramEvent() : base( EVENT_ID.REQ_QOS_DEL_PARAM_EVENT )
		{}
		
		public List<string> MacList;											//対象MACアドレスリスト
	};

	/// <summary>
	/// QoSパラメータ削除応答 Event応答引数
	/// </summary>
	public class AnsDelQosPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Answers once with separate MAC and result lists, and has no progress fields.
		/// </summary>
		public AnsDelQosPramEvent() : base( EVENT_ID.ANS_QOS_DEL_PARAM_EVENT )
		{}

		public List<string> MacList;											//応答MACリスト
		public List<int>   RstList;											//結果（成功:0 失敗:非0）
	};
	#endregion
	
	#region MACフィルター情報取得要求
	/// <summary>
	/// MACフィルター取得要求 Event引数
	/// </summary>
	public class ReqMacFilterGetPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Reads the MAC filter of one terminal by MAC.
		/// </summary>
		public ReqMacFilterGetPramEvent() : base( EVENT_ID.REQ_MACFILTER_GET_PARAM_EVENT )
		{}
		
		public string Mac;
	};

	/// <summary>
	/// MACフィルター取得応答 Event応答引数
	/// </summary>
	public class AnsMacFilterGetPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Returns the filter addresses with an int mode.
		/// </summary>
		public AnsMacFilterGetPramEvent() : base( EVENT_ID.ANS_MACFILTER_GET_PARAM_EVENT )
		{}

		public List<string> MacFilterAddr;
		public int MacFilterMode;
	};
	
	/// <summary>
	/// MACフィルター設定要求 Event引数
	/// </summary>
	public class ReqMacFilterSetPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Writes one filter mode and address list to every target in MacList.
		/// </summary>
		public ReqMacFilterSetPramEvent() : base( EVENT_ID.REQ_MACFILTER_SET_PARAM_EVENT )
		{}
		
		public List<string> MacList;											//対象MACアドレスリスト
		public int MacFilterMode;
		public List<string> MacFilterAddr;
	};

	/// <summary>
	/// MACフィルター設定応答 Event応答引数
	/// </summary>
	public class AnsMacFilterSetPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Uses the same stepwise progress scheme as the QoS set answer.
		/// </summary>
		public AnsMacFilterSetPramEvent() : base( EVENT_ID.ANS_MACFILTER_SET_PARAM_EVENT )
		{}

		public List<string> MacList;											//応答MACリスト
		public List<int>   RstList;											//結果（成功:0 失敗:非0）
		// 終了した端末数 これを元にプログレスバの増加処理を行う
		public int SuccessRateNum;											//1台分の処理の終わるごとの増加量（0<=SuccessRateNum<=100）
		public bool Fin;													//最後のデータ（一つのデータが終了したときはfalse）
	};
	#endregion

	#region ビルド情報編集要求Event引数
	/// ビルド情報編集要求Event引数
	public class ReqUpdateBuildInfoPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Requests a build-info update for one terminal by MAC.
		/// </summary>
		public ReqUpdateBuildInfoPramEvent() : base( EVENT_ID.REQ_BUILDINFO_UPDATE_PARAM_EVENT )
		{}
			public string Mac;

	};
	#endregion
	
	#region ビルド情報編集の並列化対応版
	public class ReqUpdateBuildInfoPramParaEvent : AbstractEventArgs
	{
		/// <summary>
		/// Carries many terminals in one request instead of one MAC each.
		/// </summary>
		public ReqUpdateBuildInfoPramParaEvent() : base( EVENT_ID.REQ_BUILDINFO_UPDATE_PARAM_PARA_EVENT )
		{}
			/// <summary>
			/// Holds references to the terminal objects, not copies.
			/// </summary>
			public List<HDPLCMngPLCTerminal>	Termlist;									//対象のビルド

	};
	#endregion

	#region 無線分解可能情報編集要求Event引数
	/// 無線分解可能情報編集要求Event引数
	public class ReqUpdateResolutionInfoPramEvent : AbstractEventArgs
	{
		/// <summary>
		/// Requests an update for one terminal by MAC, under 0x200001.
		/// </summary>
		public ReqUpdateResolutionInfoPramEvent() : base( EVENT_ID.REQ_RESOLUTIONINFO_UPDATE_PARAM_EVENT )
		{}
			public string Mac;

	};
	#endregion
	
	#region AFC情報取得要求
	/// <summary>
	/// Reads AFC information from one station by MAC.
	/// </summary>
	public class ReqAFCGetEvent : AbstractEventArgs
	{
		public ReqAFCGetEvent() : base( EVENT_ID.REQ_AFC_GET_EVENT )
		{}
		
		public string				Mac;
	};
	
	/// <summary>
	/// AFC情報取得応答 Event応答引数
	/// </summary>
	public class AnsAFCGetEvent : AbstractEventArgs
	{
		/// <summary>
		/// MacFiltering is an int flag, and TermMacList holds the terminal MACs.
		/// </summary>
		public AnsAFCGetEvent() : base( EVENT_ID.ANS_AFC_GET_EVENT )
		{}
		
		public int					Result;												//結果
		public int					MacFiltering;										//AFC制限の有無
		public List<string>			TermMacList;										//端末MACアドレスリスト
	};
	#endregion
	
	#region AFC情報更新要求
	
	/// <summary>
	/// Writes the flag and the MAC list to one station.
	/// </summary>
	public class ReqAFCSetEvent : AbstractEventArgs
	{
		public ReqAFCSetEvent() : base( EVENT_ID.REQ_AFC_SET_EVENT )
		{}
		
		public string				Mac;												//アクセス先基地局
		public int					MacFiltering;										//AFC制限の有無
		public List<string>			TermMacList;										//端末MACアドレスリスト
	};

	/// <summary>
	/// AFC情報更新応答 Event応答引数
	/// </summary>
	public class AnsAFCSetEvent : AbstractEventArgs
	{
		/// <summary>
		/// Returns a single int result for the set request.
		/// </summary>
		public AnsAFCSetEvent() : base( EVENT_ID.ANS_AFC_SET_EVENT )
		{}
		
		public int								Result;										//結果
	};
	#endregion
	
	#region ExCmd Console Event Args

	/// <summary>
	/// ExCmdのログ通知イベント引数
	/// </summary>
	public class NotifyExtCmdLogEvent : EventArgs
	{
		
		/// <summary>
		/// Holds one log text per event rather than a list.
		/// </summary>
		public string					ExtCmdLog;
	}
	#endregion
	
}
