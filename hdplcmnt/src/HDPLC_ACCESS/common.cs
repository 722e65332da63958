/*
 * Parameter structs for a serial port, an Ethernet endpoint pair and a remote device by MAC
 * address, laid out for marshaling to unmanaged code.
 */
using System.Runtime.InteropServices;
using System;

namespace HDPLC_ACCESS
{
    public struct SERIAL_PARA
    {
        /// <summary>
        /// ByValTStr embeds a fixed character buffer inline, so the marshaler cuts longer text to
        /// fit and keeps the last slot for the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)] public string Com;
        public int BaudRate;
        public int ByteSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)] public string Parity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)] public string StopBits;
    }
    public struct ETHER_PARA
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public string LocalAddr;
        public UInt16 LocalPort;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public string RemoteAddr;
        public UInt16 RemotePort;
    }
    public struct REMOTE_PARA
    {
        public byte MacAddr1;
        public byte MacAddr2;
        public byte MacAddr3;
        public byte MacAddr4;
        public byte MacAddr5;
        public byte MacAddr6;
        public UInt16 WaitTime;
        public byte Result;
    }
}
