/*
 * Link data for terminals: Ethernet adjacency entries map one source MAC to many destination MACs,
 * while route entries hold one source-destination pair with PHY rates in both directions.
 * LinkedInfo carries both lists together.
 */
using System;
using System.Collections.Generic;
using SQLITE_ACCESS;
using System.Runtime.InteropServices;

namespace SQLITE_ACCESS
{
    /// <summary>
    /// Cdecl lets native code call this delegate through a function pointer, so the delegate
    /// instance must stay referenced while native code holds it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int Callback(IntPtr param);

    /// <summary>
    /// Plineサポートツール隣接端末保持リスト
    /// </summary>
    public struct EtherLinked
    {
        public string from_mac;
        public List<string> dst_mac_array;
        public int connect_type;
        public int arrivedorder;
    }

    /// <summary>
    /// 端末数取得用構造体
    /// </summary>
    public struct RouteInfoLinked
    {
        public string from_mac;
        public string dst_mac;
        public int connect_type;
        
        public float from_dst_phy_rate;
        public float dst_from_phy_rate;
        public int routeTYpe;

        
       
        public SQLiteDataItemLink.ConnectDetail detail;
    }

    public struct LinkedInfo 
    {
        public List<EtherLinked> EtherLinkedList;
        public List<RouteInfoLinked> RouteInfoLinked;
    }

}
