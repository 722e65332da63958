/*
 * Keeps PLC terminal records and the links between terminals in SQLite, through the SQLiteManager
 * given to NotifySQLiteManager, which must be set before any other call. The list-based writes and
 * removals each run inside one transaction per call. Most of their loops record a failure in the
 * return value and keep going, so the caller gets the last nonzero code. Link rows take their ID
 * from the LinkTableID counter, and each new link is checked against existing rows in both
 * directions before it is added. Status-returning methods use 0 for success and nonzero for
 * failure.
 */
using hdplcmnt;
using System.Collections.Generic;
using SQLITE_ACCESS;
using HDPLC_ACCESS;
using SQLITE_MANAGER;

namespace HDPLC_MANAGER
{
    /// <summary>PLC網トポロジーSQLite管理</summary>
    public class HDPLCTerminalInfoDB : AbstractThread
    {
        /// <summary>SQlite管理クラス</summary>
        protected SQLiteManager ObjSQLiteManager;
        /// <summary>テーブルのIDナンバー</summary>
        protected int LinkTableID;

        /// <summary>コンストラクタ</summary>
        public HDPLCTerminalInfoDB()
        {
            // Link IDs start at 1. DeleteData resets the counter to 1, and a successful
            // ClearLinkInfo sets it to 0.
            LinkTableID = 1;
        }

        /// <summary>SQlite管理クラスの設定</summary>
        public void NotifySQLiteManager(SQLiteManager obj)
        {
            // Every other method calls through this manager, so it must be set first.
            ObjSQLiteManager = obj;
        }

        /// <summary>トポロジーDBに端末情報の書き込みを行う</summary>
        /// <param name="term_list">PLC通信端末リスト</param>
        public int WritePLCTerminalInfo(HDPLCMngPLCTerminalList term_list)
        {
            //PLC通信端末管理クラス
            HDPLCMngPLCTerminal plc_terminal;

            //戻り値
            int ret = 0;

            // A null list returns 0 without opening a transaction.
            if (term_list == null)
            {
                return ret;
            }

            //トランザクションの開始処理
            ObjSQLiteManager.BeginTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            for (int i = 0; i < term_list.Count; i++)
            {
                plc_terminal = term_list.GetItem(i);
                // Entries with an empty MAC are skipped, so they are neither added nor updated.
                if (plc_terminal.Mac == "")
                {
                    continue;
                }
                //スイッチからエアーブリッジに変わったとき通信品質は0に戻しておく
                if (plc_terminal.Mode == 1)
                {
                    // The speeds are cleared before any write below, so a mode-1 terminal is
                    // stored with zero TxSpeed and RxSpeed.
                    plc_terminal.TxSpeed = 0;
                    plc_terminal.RxSpeed = 0;
                }
                //取得したデータがDBに存在していない場合
                if (ObjSQLiteManager.SearchItem(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, plc_terminal) == null)
                {
                    //テーブルへの追加処理
                    int r = ObjSQLiteManager.AddData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, plc_terminal);
                    // A failed add is recorded but does not stop the loop; the method returns the
                    // code of the last failing add or update.
                    if (r != 0)
                    {
                        ret = r;
                    }
                }
                else//取得したデータがDBに存在しているかつ取得フラグが取得となっている場合
                         if (plc_terminal.IsGet == 1)
                {
                    //ローカル局の送受信ステータスを成功に設定
                    plc_terminal.SetSuccess(HDPLCAccess.SendType.SendType_Local);
                    // An existing row is rewritten only when IsGet is 1. Both send statuses are
                    // marked successful and SetComplete is called before the update. Existing rows
                    // with any other IsGet value are left unchanged.
                    plc_terminal.SetSuccess(HDPLCAccess.SendType.SendType_Remote);
                    //取得フラグの更新を行う
                    //取得要求
                    plc_terminal.SetComplete();

                    //IDを指定して更新処理を行う
                    int r = ObjSQLiteManager.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, plc_terminal);
                    //update失敗時も取得停止はしない
                    if (r != 0)
                    {
                        ret = r;
                    }
                }


            }
            //コミット処理
            ObjSQLiteManager.CommitTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            // The commit runs even when some writes failed, so the successful rows in the batch
            // are kept.
            return ret;
        }


        /// <summary>トポロジーDBに他の端末の情報を持つ端末の端末情報を参照し、リンク情報の書き込みを行う</summary>
        /// <param name="term_list">PLCトポロジー測定クラス</param>
        public int WriteLinkedInfo(HDPLCMngPLCTerminalList term_list)
        {
            //PLC通信端末管理クラス
            HDPLCMngPLCTerminal plc_terminal;
            //戻り値
            int ret = 0;
            if (term_list == null)
            {
                return ret;
            }
            //トランザクションの開始処理
            ObjSQLiteManager.BeginTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            //端末数分繰り返し
            for (int i = 0; i < term_list.Count; i++)
            {
                plc_terminal = term_list.GetItem(i);
                if (plc_terminal.Mac == "")
                {
                    continue;
                }
                // Each Ether link fans out to one link row per destination MAC through the list
                // overload of WriteLinkInfo, with route type 0 and the entry's arrival order.
                if(plc_terminal.LinkedInfo.EtherLinkedList != null && plc_terminal.LinkedInfo.EtherLinkedList.Count > 0)
                {
                    foreach (EtherLinked etherLinked in plc_terminal.LinkedInfo.EtherLinkedList)
                    {
                        int r = WriteLinkInfo(etherLinked.from_mac, etherLinked.dst_mac_array, etherLinked.connect_type, 0, etherLinked.arrivedorder, SQLiteDataItemLink.ConnectDetail.NORMAL);
                        if (r != 0)
                        {
                            ret = r;
                        }
                    }
                }
                if (plc_terminal.LinkedInfo.RouteInfoLinked != null && plc_terminal.LinkedInfo.RouteInfoLinked.Count > 0)
                {
                    //経由している端末情報1つ目しか設定しない
                    foreach (RouteInfoLinked routeinfo in plc_terminal.LinkedInfo.RouteInfoLinked)
                    {
                        int r = WriteLinkInfo(routeinfo.from_mac, routeinfo.dst_mac, routeinfo.connect_type,
                            routeinfo.routeTYpe, routeinfo.from_dst_phy_rate, routeinfo.dst_from_phy_rate, SQLiteDataItemLink.ConnectDetail.NORMAL);
                        // Only the first route entry is ever written: the loop breaks after it
                        // whether WriteLinkInfo succeeded or not, recording a nonzero result
                        // first.
                        if (r == 0)
                        {
                            break;
                        }
                        ret = r;
                        break;
                    }
                }
            }
            //コミット処理
            ObjSQLiteManager.CommitTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            return ret;

        }

        /// <summary>トポロジーDBに他の端末の情報を持つ端末の端末情報を参照し、リンク情報の書き込みを行う（隣接ノード情報を取得した場合）</summary>
        /// <param name="term_list">PLCトポロジー測定クラス</param>
        public int WriteLinkedInfoNeighbor(HDPLCMngPLCTerminalList term_list)
        {
            //PLC通信端末管理クラス
            HDPLCMngPLCTerminal plc_terminal;
            //戻り値
            int ret = 0;
            if (term_list == null)
            {
                return ret;
            }
            //トランザクションの開始処理
            ObjSQLiteManager.BeginTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            //端末数分繰り返し
            for (int i = 0; i < term_list.Count; i++)
            {
                plc_terminal = term_list.GetItem(i);
                if (plc_terminal.Mac == "")
                {
                    continue;
                }
                // Requires at least two entries because the loop starts at index 1. Unlike
                // WriteLinkedInfo, every remaining entry is written, and each is tagged NEIGHBOR.
                if (plc_terminal.LinkedInfo.RouteInfoLinked != null && plc_terminal.LinkedInfo.RouteInfoLinked.Count > 1)
                {
                    //index=0には自ノード情報が含まれているので、2つ目の情報から設定を行う
                    for(int rout_idx = 1; rout_idx < plc_terminal.LinkedInfo.RouteInfoLinked.Count; rout_idx++)
                    {
                        RouteInfoLinked routeinfo = plc_terminal.LinkedInfo.RouteInfoLinked[rout_idx];
                            int r = WriteLinkInfo(routeinfo.from_mac, routeinfo.dst_mac, routeinfo.connect_type,
                                routeinfo.routeTYpe, routeinfo.from_dst_phy_rate, routeinfo.dst_from_phy_rate, SQLiteDataItemLink.ConnectDetail.NEIGHBOR);
                            if (r != 0)
                            {
                                ret = r;
                            }
                    }
                }
            }
            //コミット処理
            ObjSQLiteManager.CommitTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            return ret;

        }

        /// <summary>リンクデータベースの情報を、PLC通信端末管理クラス(トポロジー情報)に書き込む</summary>
        /// <param name="term_list">データベースから取得したPLC通信端末の情報を格納するPLC通信端末管理クラス</param>
        public int ReadPLCTerminalInfo(ref HDPLCMngPLCTerminalList term_list)
        {
            //リストのクリア
            term_list.Clear();

            //端末リストの端末情報をクラスの配列に保存
            HDPLCMngPLCTerminal ptd;
            int i;
            // The row count is read once from the terminal table. Each row is fetched by index,
            // cast to SQLiteDataItemPLCTerminal and wrapped through Clone() in a new terminal
            // object. Because the list is cleared first, a count of zero leaves it empty.
            int count = GetItemCount(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            for (i = 0; i < count; i++)
            {
                //クラスに端末情報を追加

                ptd = new HDPLCMngPLCTerminal(((SQLiteDataItemPLCTerminal)GetItem(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, i)).Clone());

                term_list.Add(ptd);
            }

            // Returns the number of rows read, not a status code.
            return count;
        }

        /// <summary>PLC通信端末管理クラス情報をデータベースに記録する</summary>
        /// <param name="term_list">PLC通信端末管理クラス</param>
        public int UpdatePLCTerminalInfo(HDPLCMngPLCTerminalList term_list)
        {
            HDPLCMngPLCTerminal term;
            int ret = 0;
            for (int i = 0; i < term_list.Count; i++)
            {
                //端末リストから端末情報を取得
                term = term_list.GetItem(i);

                //データベースに記録する

                ret = ObjSQLiteManager.UpdateData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, term);
                // Stops at the first failed update and returns its code. No transaction is opened
                // here, so updates made before the failure are not undone by this method.
                if (ret != 0)
                {
                    return ret;
                }
            }
            return ret;
        }

        /// <summary>リンク情報をデータベースに記録する</summary>
        /// <param name="link">リンク情報</param>
        public int UpdateLinkInfo(SQLiteDataItemLink link)
        {

            // Writes straight to the link table, with no duplicate check and no ID assignment.
            return ObjSQLiteManager.UpdateData(SQLiteManager.TABLE_TYPE.REF_LINK, link);
        }

        /// <summary>端末リストのデータを全て削除する</summary>
        public int DeleteData()
        {
            // Both tables are cleared even if the first delete fails. The result is 1 if either
            // delete failed, and the link ID counter is reset to 1 in every case.
            int ret = 0;

            //端末情報テーブルのデータ削除
            if (ObjSQLiteManager.DeleteData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL) != 0)
            {
                ret = 1;
            }
            //リンク情報テーブルのデータ削除
            if (ObjSQLiteManager.DeleteData(SQLiteManager.TABLE_TYPE.REF_LINK) != 0)
            {
                ret = 1;
            }

            //テーブルのIDナンバーを初期化
            LinkTableID = 1;

            return ret;
        }

        /// <summary>PLCトポロジーのクリア処理</summary>
        /// <param name="term_list">PLC通信端末リスト</param>
        public int RemoveMacInfo(HDPLCMngPLCTerminalList term_list)
        {
            //PLC通信端末管理クラス
            HDPLCMngPLCTerminal plc_terminal;

            //戻り値
            int ret = 0;

            if (term_list == null)
            {
                return ret;
            }

            //トランザクションの開始
            ObjSQLiteManager.BeginTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            for (int i = 0; i < term_list.Count; i++)
            {
                plc_terminal = term_list.GetItem(i);
                if (plc_terminal.Mac == "")
                {
                    continue;
                }
                //取得したデータがDBに存在している場合
                if (ObjSQLiteManager.SearchItem(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, plc_terminal) != null)
                {
                    //テーブルから削除処理を行う
                    int r = ObjSQLiteManager.RemoveData(SQLiteManager.TABLE_TYPE.PLC_TERMINAL, plc_terminal);
                    // Only terminals found in the table are removed. A failure is recorded and the
                    // loop continues, so the last failing code is returned after the commit. Link
                    // rows naming the terminal are left for RemoveLinkInfo.
                    if (r != 0)
                    {
                        ret = r;
                    }

                }


            }
            //コミット処理
            ObjSQLiteManager.CommitTransaction(SQLiteManager.TABLE_TYPE.PLC_TERMINAL);
            return ret;
        }


        /// <summary>トポロジーDBに端末間同士のリンク情報の書き込みを行う</summary>
        /// <param name="from_mac">送信元端末のMACアドレス</param>
        /// <param name="dst_mac">送信先端末のMACアドレス</param>
        /// <param name="connect_type">通信形態</param>
        /// <param name="from_dst_phy_rate">送信元から送信先の物理レート情報</param>
        /// <param name="dst_from_phy_rate">送信先から送信元の物理レート情報</param>
        public int WriteLinkInfo(string from_mac, string dst_mac, int connect_type, int route_type, float from_dst_phy_rate, float dst_from_phy_rate, SQLiteDataItemLink.ConnectDetail detail)
        {
            // The ID is taken and the counter advanced before the duplicate check. If a matching
            // link exists in either direction, the counter is stepped back so no ID is used up.
            // Example: with LinkTableID at 5 the new item gets 5 and the counter becomes 6; a
            // duplicate sets it back to 5 and returns 0 without writing.
            int ret = 0;

            //端末リンク情報データを生成
            SQLiteDataItemLink d_item = new SQLiteDataItemLink();
            //IDナンバーの設定
            d_item.ID = LinkTableID++;
            //送信元MAC情報の設定
            d_item.FromMac = from_mac;
            //送信先MAC情報の設定
            d_item.DstMac = dst_mac;
            //通信形態情報の設定
            d_item.ConnectType = connect_type;

            //経由情報
            d_item.RouteType = route_type;

            //送信元から送信先のPHYレート情報の設定
            d_item.FromDstPhyRate = from_dst_phy_rate;
            //送信先から送信元のPHYレート情報の設定
            d_item.DstFromPhyRate = dst_from_phy_rate;
            //送信先へ届いた順番情報の設定
            d_item.ArrivedOrder = 0;

            // detail is stored as its integer value, which separates NORMAL links from NEIGHBOR
            // links in the table.
            d_item.Detail = (int)detail;

            //リンクの存在チェック
            if (HasSameLink(d_item) == true || HasReverseLink(d_item) == true)
            {
                //リンクが存在する場合はインデックスを進めず戻す
                LinkTableID--;
                // A duplicate counts as success; the existing row keeps its rates and is not
                // updated.
                return ret;
            }
            //リンクが存在しない場合は登録処理を行う

            //テーブルへの追加処理

            return ObjSQLiteManager.AddData(SQLiteManager.TABLE_TYPE.REF_LINK, d_item);
        }

        /// <summary>
        /// Writes one link row per destination, with both PHY rates set to -1 and the given arrival
        /// order. When a link to the same destination already exists in either direction, the row
        /// with the lower ArrivedOrder is kept. Example: against an existing order of 3, a new
        /// order of 1 removes the old row and adds the new one, while a new order of 3 or more
        /// leaves the old row. Each destination advances LinkTableID even when it is skipped, so
        /// stored IDs can skip numbers.
        /// </summary>
        public int WriteLinkInfo(string from_mac, List<string> dst_mac_array, int connect_type,int route_type,  int arrivedorder, SQLiteDataItemLink.ConnectDetail detail)
        {
            int ret = 0;
            if (dst_mac_array == null)
            {
                // A null destination list returns 1, unlike a null terminal list in the batch
                // methods, which returns 0.
                return 1;
            }
            foreach (string dst_mac in dst_mac_array)
            {
                //端末リンク情報データを生成
                SQLiteDataItemLink d_item = new SQLiteDataItemLink();
                //IDナンバーの設定
                d_item.ID = LinkTableID++;
                //送信元MAC情報の設定
                d_item.FromMac = from_mac;

                //送信先MAC情報の設定
                d_item.DstMac = dst_mac;

                //通信形態情報の設定
                d_item.ConnectType = connect_type;

                //経由情報
                d_item.RouteType = route_type;

                //送信元から送信先のPHYレート情報の設定
                d_item.FromDstPhyRate = -1;
                //送信先から送信元のPHYレート情報の設定
                d_item.DstFromPhyRate = -1;
                //送信先へ届いた順番情報の設定
                d_item.ArrivedOrder = arrivedorder;

                d_item.Detail = (int)detail;

                //リンクが存在するかどうか
                int already_index = SearchIndex(d_item);
                // The reverse direction is searched only when the same direction is not found.
                if (already_index < 0)
                {
                    already_index = ReverseLinkIndex(d_item);
                }
                if (already_index >= 0)
                {
                    SQLiteDataItemLink already_item = (SQLiteDataItemLink)GetItem(SQLiteManager.TABLE_TYPE.REF_LINK, already_index);
                    // If no row is returned at the found index, this destination is skipped
                    // without adding anything.
                    if (already_item != null)
                    {
                        if (arrivedorder < already_item.ArrivedOrder)
                        {
                            ret = ObjSQLiteManager.RemoveData(SQLiteManager.TABLE_TYPE.REF_LINK, already_item);
                            // If removing the older row fails, the new row is not added and the
                            // loop moves on. ret stays nonzero unless a later add overwrites it.
                            if (ret != 0)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }



                //テーブルへの追加処理
                ret = ObjSQLiteManager.AddData(SQLiteManager.TABLE_TYPE.REF_LINK, d_item);
                // A failed add ends the whole call at once, leaving later destinations unwritten.
                // Otherwise the return comes from the last remove or add performed, or is 0 if
                // every destination was skipped.
                if (ret != 0)
                {
                    return ret;
                }
            }
            return ret;
        }


        /// <summary>RemoveLinkInfoのリンク情報テーブルのデータ削除処理（macを含むlinkのみ削除する）</summary>
        /// <param name="mac">削除するリンクに含まれるMACアドレス</param>
        public int RemoveLinkInfo(string mac)
        {
            // Converts the manager's boolean result into this class's status codes: 0 for success,
            // 1 for failure.
            if (ObjSQLiteManager.RemoveIncludeMacLink(mac))
            {
                return 0;
            }
            return 1;
        }


        /// <summary>ClearLinkInfoのリンク情報テーブルの全データを削除する</summary>
        public int ClearLinkInfo()
        {

            //トランザクションの開始
            ObjSQLiteManager.BeginTransaction(SQLiteManager.TABLE_TYPE.REF_LINK);
            //管理しているデータの削除
            bool ret = ObjSQLiteManager.ClearLink();

            //コミット処理
            ObjSQLiteManager.CommitTransaction(SQLiteManager.TABLE_TYPE.REF_LINK);


            // The commit runs before the result is checked. On success the link ID counter is set
            // to 0, so the next link written gets ID 0; on failure the counter is left as it is.
            if (ret == true)
            {
                LinkTableID = 0;
                return 0;
            }
            return 1;
        }

        /// <summary>リンク情報の補間情報を削除</summary>
        public int RemoveInterpolationLink()
        {
            //トランザクションの開始
            ObjSQLiteManager.BeginTransaction(SQLiteManager.TABLE_TYPE.REF_LINK);
            //レート情報が取得できていないlinkの削除
            ObjSQLiteManager.RemoveInterpolationLink();

            //コミット処理
            ObjSQLiteManager.CommitTransaction(SQLiteManager.TABLE_TYPE.REF_LINK);

            // Always returns 0; the manager's removal result is not checked.
            return 0;
        }

        /// <summary>リンク情報の補間情報を削除</summary>
        public int RemoveInterpolationLink(List<string> maclist)
        {
            //トランザクションの開始
            ObjSQLiteManager.BeginTransaction(SQLiteManager.TABLE_TYPE.REF_LINK);
            //レート情報が取得できていないlinkの削除
            foreach(string mac in maclist)
            {
                // Each MAC removes every link that includes it, all within one transaction. The
                // per-MAC results are ignored and 0 is always returned.
                ObjSQLiteManager.RemoveIncludeMacLink(mac);
            }
            

            //コミット処理
            ObjSQLiteManager.CommitTransaction(SQLiteManager.TABLE_TYPE.REF_LINK);

            return 0;
        }


        /// <summary>テーブルのデータの個数を取得する</summary>
        /// <param name="table_type">テーブルの種類</param>
        public virtual int GetItemCount(SQLiteManager.TABLE_TYPE table_type)
        {

            // GetItemCount and both UpdateData overloads are virtual wrappers over the manager, so
            // a subclass can redirect them. ReadPLCTerminalInfo counts rows through this method.
            return ObjSQLiteManager.GetItemCount(table_type);
        }

        /// <summary>テーブルの指定したインデックスのデータを取得</summary>
        /// <param name="table_type">テーブルの種類</param>
        public object GetItem(SQLiteManager.TABLE_TYPE table_type, int idx)
        {

            // Returns the raw row object; callers cast it to the table's item type, as
            // ReadPLCTerminalInfo and the list overload of WriteLinkInfo do.
            return ObjSQLiteManager.GetItem(table_type, idx);
        }

        /// <summary>データベースの情報(データ)を更新する</summary>
        /// <param name="table_type">テーブルの種類</param>
        /// <param name="obj">更新データ</param>
        public virtual int UpdateData(SQLiteManager.TABLE_TYPE table_type, SQLiteDataItem obj)
        {
            return ObjSQLiteManager.UpdateData(table_type, obj);
        }

        /// <summary>データベースの情報(リスト)を更新する</summary>
        /// <param name="table_type">テーブル名</param>
        /// <param name="objlist">更新データ</param>
        public virtual int UpdateData(SQLiteManager.TABLE_TYPE table_type, List<SQLiteDataItem> objlist)
        {
            return ObjSQLiteManager.UpdateData(table_type, objlist);
        }


        /// <summary>通信リンクが存在するかどうかを調べる</summary>
        /// <param name="data_item">通信リンク情報</param>
        protected bool HasSameLink(SQLiteDataItemLink data_item)
        {
            //SQlite管理クラスの設定
            return ObjSQLiteManager.HasSameLinkData(data_item);
        }

        /// <summary>通信リンクが存在するかどうかを調べる</summary>
        /// <param name="data_item">通信リンク情報</param>
        protected bool HasReverseLink(SQLiteDataItemLink data_item)
        {
            //元の通信リンクの送受信端末のmacアドレスを逆にしたリンク
            SQLiteDataItemLink rev_item = new SQLiteDataItemLink(); ;
            // The probe copies only the two MACs, swapped. Its other fields keep their defaults,
            // so whether it matches depends on which fields HasSameLinkData compares.
            rev_item.FromMac = data_item.DstMac;
            rev_item.DstMac = data_item.FromMac;

            //SQlite管理クラスの設定
            return ObjSQLiteManager.HasSameLinkData(rev_item);
        }


        /// <summary>通信リンクが何番目にあるかを調べる</summary>
        /// <param name="data_item">通信リンク情報</param>
        protected int SearchIndex(SQLiteDataItemLink data_item)
        {
            //SQlite管理クラスの設定
            return ObjSQLiteManager.SearchIndex(data_item);
        }
        /// <summary>通信リンクが何番目にあるかを調べる</summary>
        /// <param name="data_item">通信リンク情報</param>
        protected int ReverseLinkIndex(SQLiteDataItemLink data_item)
        {
            //元の通信リンクの送受信端末のmacアドレスを逆にしたリンク
            SQLiteDataItemLink rev_item = new SQLiteDataItemLink(); ;
            // Same swapped-MAC probe as HasReverseLink, but it returns a row index. WriteLinkInfo
            // treats a negative index as not found.
            rev_item.FromMac = data_item.DstMac;
            rev_item.DstMac = data_item.FromMac;

            //SQlite管理クラスの設定
            return ObjSQLiteManager.SearchIndex(rev_item);
        }

    }
}
