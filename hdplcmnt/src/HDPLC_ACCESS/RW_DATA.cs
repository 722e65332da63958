/*
 * Declares the blocks exchanged with the native command library. RW_DATA serves single-target
 * sends and PARA_RW_DATA parallel sends; both use sequential layout with private pointers exposed
 * through plain properties. RW_PARA groups the timeout, post-first-receive timeout and retry
 * values that HDPLCAccess looks up per mode and command class.
 */
using System;
using hdplcmnt;
using HDPLC_CMD;
using HDPLC_MANAGER;
using System.Runtime.InteropServices;

namespace HDPLC_ACCESS
{
	/// <summary>
	/// Sequential layout keeps declaration order in memory, so reordering fields or changing a type
	/// such as the 16-bit ReadLen changes the offsets the native side reads.
	/// </summary>
	[StructLayout( LayoutKind.Sequential )]
	public struct RW_DATA
	{
		public int		Vcid;
		private IntPtr	_pWriteBuf;
		public int		WriteLen;
		private IntPtr	_pReadBuf;
		public UInt16	ReadLen;
		public int		Retry;
		public int		Timeout;
		public int		AfterFirstReceivedTimeout;

		public IntPtr pWriteBuf
        {
			get
            {
				return _pWriteBuf;
            }
			set
            {
				_pWriteBuf = value;
            }
        }
		public IntPtr pReadBuf
        {
			get
            {
				return _pReadBuf;
            }
			set
            {
				_pReadBuf = value;
            }
        }
	}

	[StructLayout( LayoutKind.Sequential )]
	public struct PARA_RW_DATA
	{
		public int		Vcid;
		private IntPtr	_pWriteBuf;
		public int		WriteLen;
		/// <summary>
		/// Points to MacNum consecutive pointers, one reply buffer per target.
		/// </summary>
		private IntPtr	_ppReadBuf;				// ポインタの先頭から、行数分のポインタが続いている
		private IntPtr	_pReadLen;
		public int		Retry;
		public int		Timeout;
		public int		AfterFirstReceivedTimeout;
		public int		MacNum;					// ポインタの行数
		/// <summary>
		/// Same shape as ppReadBuf: MacNum pointers, one per target MAC.
		/// </summary>
		private IntPtr	_ppMacList;				// ポインタの先頭から、行数分のポインタが続いている
		private IntPtr	_pErrNum;
		public IntPtr pWriteBuf
        {
			get
            {
				return _pWriteBuf;
            }
			set
            {
				_pWriteBuf = value;
            }
        }
		public IntPtr ppReadBuf
        {
			get
            {
				return _ppReadBuf;
            }
			set
            {
				_ppReadBuf = value;
            }
        }
		public IntPtr pReadLen
        {
			get
            {
				return _pReadLen;
            }
			set
            {
				_pReadLen = value;
            }
        }
		public IntPtr ppMacList
        {
			get
            {
				return _ppMacList;
            }
			set
            {
				_ppMacList = value;
            }
        }
		public IntPtr pErrNum
        {
			get
            {
				return _pErrNum;
            }
			set
            {
				_pErrNum = value;
            }
        }
	}

	/// <summary>
	/// Returned by ObjSendParam.GetRW_PARA and passed into CreateRW_DATA or CreatePARA_RW_DATA.
	/// </summary>
	public struct RW_PARA
	{
		public int Timeout;
		public int AfterFirstReceivedTimeout;
		public int Retry;
		public RW_PARA( int timeout, int afterreceivedtimeout, int retry )
		{
			Timeout = timeout;
			AfterFirstReceivedTimeout = afterreceivedtimeout;
			Retry = retry;
		}
	}
}
