/*
 * Loads terminal positions (MAC, name, x, y) from a KML or CSV file into TopoPosList and offers
 * lookups over them. The constructor chooses the reader by the last three characters of the file
 * name, then, for latitude/longitude data, scales the points to fit the given picture size.
 * Geographic points are first turned into metres relative to the first point read; CSV files whose
 * header does not name latitude and longitude are read as plain pixel coordinates and left
 * unscaled. GetPosInfo, CheckMaclist, GetList and GetCorner read the loaded list afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace hdplcmnt
{
    // 端末位置情報
    public class TopoPos
    {
        public string Mac;
        public string Name;
        public float Px;
        public float Py;
        public TopoPos(){}
    }

    // 位置情報ファイル
    public class TopologyPosition
    {
        private List<TopoPos> TopoPosList;
        /// <summary>
        /// KML files never change this value, so their points are always scaled; only a CSV header
        /// can switch it to PIXEL.
        /// </summary>
        public PositionType PosType = PositionType.LATITUDE_LONGITUDE;  // 緯度経度形式／ピクセル表示形式

        // コンストラクタ（ファイル読み込み）
        public TopologyPosition( string filename, int picwidth, int picheight)
        {
            // The comparison is case-sensitive and needs a name of at least three characters,
            // since Substring throws otherwise; any other ending is read as CSV.
            if ((filename.Substring(filename.Length - 3, 3)) == "kml"){
                TopologyPositionKML(filename);
            }
            else{
                TopologyPositionCSV(filename);
            }
            // Scaling runs only after the reader has filled the list, because it needs the bounds
            // of all points.
            if ((PosType == PositionType.LATITUDE_LONGITUDE) && (TopoPosList.Count > 0))
            {
                NormalizeXY(picwidth, picheight);
            }
        }

        // CSVファイル読み込み（csvfile:ファイル名）
        public void TopologyPositionCSV(string csvfile)
        {
            // Any exception during open or parsing is caught and shown in a message box; the list,
            // created first, then holds only the rows read before the failure.
            StreamReader stream = null;
            TopoPos tp = null;
            try
            {
                TopoPosList = new List<TopoPos>();
                string buf = "";
                string[] str;
                double px, py, lat, lon;
                double org_lon = -1, org_lat = -1; 


                stream = new StreamReader(new FileStream(csvfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                buf = stream.ReadLine();        // ヘッダ
                str = buf.Split(',');
                // The third and fourth header columns must contain LATITUDE and LONGITUDE for the
                // rows to be treated as geographic; a header with fewer than four columns throws
                // and is caught below.
                if ((str[2].Contains( "LATITUDE") == false) ||  (str[3].Contains( "LONGITUDE") == false))
                {
                    PosType = PositionType.PIXEL;
                }
                // 開始行の取得(フォーマットをみるために、最初の１行をとばした行の２行目から
                while ((buf = stream.ReadLine()) != null && buf.Length > 0)
                {
                    str = buf.Split(',');
                    if (str.Length < 3 || str[0] == "")
                    {
                        break;
                    }
                    tp = new TopoPos();

                    tp.Mac = str[0];		// マック
                    tp.Name = str[1];		// 名称
                    lat = Convert.ToDouble(str[2]);	// 緯度(lat) or X座標
                    lon = Convert.ToDouble(str[3]);	// 経度(lon) or Y座標

                    if (PosType == PositionType.LATITUDE_LONGITUDE){
                        // The -1,-1 pair marks the origin as unset, so the first row read becomes
                        // the origin at 0,0 and later rows are measured from it.
                        if ((org_lon == -1) && (org_lat == -1))
                        {
                            org_lon = lon;              // 先頭データをseed座標にする
                            org_lat = lat;
                        }
                        // 位置情報から相対座標を取得(m単位)
                        LonLat2XYPosition(lon, lat, org_lon, org_lat, out px, out py);     // px, py: (m)単位x,y座標

                        tp.Px = (float)px;		// 座標 x
                        tp.Py = (float)py;		// 座標 y					
                    }
                    else{
                        // In pixel mode the third and fourth columns are stored as x and y
                        // unchanged.
                        tp.Px = (float)lat;		// 座標 x
                        tp.Py = (float)lon;		// 座標 y					
                    }
                    TopoPosList.Add(tp);
                }
                stream.Close();
            }
            catch
            {
                MessageBox.Show(string.Format("CSV file open failed\n{0}", csvfile), "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //kml読み込み
        public void TopologyPositionKML(string filename)
        {
            XmlDocument xml = new XmlDocument();
            // With no resolver, no external resources such as DTDs are fetched while loading; load
            // and parse errors are not caught here and reach the caller.
            xml.XmlResolver = null;
            xml.Load(filename);

            XmlNode rootnode = xml.DocumentElement;
            bool b = false;
            // Looks for the first Folder inside a Document; when none is found, rootnode stays the
            // document element and Placemarks directly under it are read instead.
            foreach (XmlNode node in rootnode)
            {
                if (node.Name == "Document")
                {
                    foreach (XmlNode nd in node)
                    {
                        if (nd.Name == "Folder")
                        {
                            rootnode = nd;
                            b = true;
                            break;
                        }
                    }
                }
                if (b)
                {
                    break;
                }
            }

            TopoPos tp = null;
            double px, py, lat, lon, org_lon, org_lat;

            tp = null;
            TopoPosList = new List<TopoPos>();
            org_lon = -1; org_lat = -1;
            foreach (XmlNode cNode in rootnode)
            {
                if (cNode.Name == "Placemark")
                {
                    // A Placemark without a Point keeps Px and Py at 0, and one without a
                    // description keeps a null Mac.
                    tp = new TopoPos();
                    foreach (XmlNode p in cNode)
                    {
                        if (p.Name == "name")
                        {
                            tp.Name = p.InnerText;
                        }
                        else if (p.Name == "description")
                        {
                            // The description is "mac" or "mac,name"; a name given here overrides
                            // the one from the name element.
                            string[] str = p.InnerText.Split(',');
                            tp.Mac = str[0];
                            if (str.Count() > 1)
                            {
                                tp.Name = str[1];
                            }
                        }
                        else if (p.Name == "Point")
                        {
                            XmlNode px_node = p.ChildNodes[0];
                            if (px_node.Name == "coordinates")
                            {
                                // KML coordinates are "lon,lat[,alt]", so for "135.5,34.7,0" the
                                // longitude is 135.5 and the latitude 34.7; whitespace and line
                                // breaks are removed before splitting and the altitude is not
                                // used.
                                string[] str = px_node.InnerText.Replace("\r", "").Replace("\n", "").Replace(" ", "").Split(',');
                                string ss_x, ss_y, ss_z;
                                ss_x = str[0];
                                ss_y = str[1];
                                ss_z = (str.Length > 2) ? str[2] : "";
                                lat = Convert.ToDouble(ss_y);	// 緯度(lat) or Y座標
                                lon = Convert.ToDouble(ss_x);	// 経度(lon) or X座標
                                if ((org_lon == -1) && (org_lat == -1))
                                {
                                    org_lon = lon;              // 先頭データをseed座標にする
                                    org_lat = lat;
                                }
                                // 位置情報から相対絶対座標を取得(m単位)
                                LonLat2XYPosition(lon, lat, org_lon, org_lat, out px, out py);     // px, py: (m)単位x,y座標

                                tp.Px = (float)px;		// 座標 x
                                tp.Py = (float)py;		// 座標 y					
                                // Leaves the Placemark's child loop once coordinates are read, so
                                // elements after Point are skipped.
                                break;
                            }

                        }

                    }
                    TopoPosList.Add(tp);
                }
            }
        }

        // 端末の座標を取得する
        public bool GetPosInfo(string mac, out string name, out float Px, out float Py)
        {
            name = "";
            Px = 0;
            Py = 0;

            foreach (TopoPos tp in TopoPosList)
            {
                if (tp.Mac == mac)
                {
                    name = tp.Name;
                    Px = tp.Px;
                    Py = tp.Py;
                    return true;
                }
            }
            return false;
        }

        // maclistの中のMacが、キャパ端末MACリストに存在するかをチェック
        public bool CheckMaclist(List<string> maclist, out string errmac)
        {
            if ((maclist == null) || (TopoPosList == null))
            {
                errmac = "";
                return false;
            }

            bool found;

            foreach (string m in maclist)
            {
                found = false;
                foreach (TopoPos tp in TopoPosList)
                {
                    if (tp.Mac == m)
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    errmac = m;
                    return false;
                }
            }
            errmac = "";
            return true;
        }

        public List<TopoPos> GetList()
        {
            return TopoPosList;
        }

        // 座標の１/8で使った２つの座標（Listのインデックス）を求める
        public bool GetCorner(out int oid1, out int oid2)
        {
            // An empty list gives false with both indexes 0.
            if (TopoPosList.Count <= 0)
            {
                oid1 = oid2 = 0;
                return false;
            }

            float xmax = -1.2742e+7f;
            float ymax = -1.2742e+7f;
            float xmin =  1.2742e+7f;
            float ymin =  1.2742e+7f;
            int xmax_i = 0;
            int ymax_i = 0;
            int xmin_i = 0;
            int ymin_i = 0;
            int i = 0;


            foreach (TopoPos tp in TopoPosList)
            {
                if (tp.Px > xmax)
                {
                    xmax = tp.Px;
                    xmax_i = i;
                }
                if (tp.Px < xmin)
                {
                    xmin = tp.Px;
                    xmin_i = i;
                }
                if (tp.Py > ymax)
                {
                    ymax = tp.Py;
                    ymax_i= i;
                }
                if (tp.Py < ymin)
                {
                    ymin = tp.Py;
                    ymin_i = i;
                }
                i ++;
            }

            float len_xx, len_xy, len_yy, len_yx, len_xxyy, len_xxyx, len_yyyx, len_yxyy;
            len_xx = Math.Abs(TopoPosList[xmin_i].Px - TopoPosList[xmax_i].Px);
            len_xy = Math.Abs(TopoPosList[xmin_i].Py - TopoPosList[xmax_i].Py);
            if (len_xx < len_xy)
            {
                len_xxyy = len_xx;
            }
            else
            {
                len_xxyy = len_xy;
            }

            len_xx = Math.Abs(TopoPosList[xmin_i].Px - TopoPosList[ymin_i].Px);
            len_yx = Math.Abs(TopoPosList[xmin_i].Py - TopoPosList[ymin_i].Py);
            if (len_xx < len_yx)
            {
                len_xxyx = len_xx;
            }
            else
            {
                len_xxyx = len_yx;
            }

            len_yy = Math.Abs(TopoPosList[xmin_i].Px - TopoPosList[ymax_i].Px);
            len_yx = Math.Abs(TopoPosList[xmin_i].Py - TopoPosList[ymax_i].Py);
            if (len_yy < len_yx)
            {
                len_yyyx = len_yy;
            }
            else
            {
                len_yyyx = len_yx;
            }


            len_xx = Math.Abs(TopoPosList[ymin_i].Px - TopoPosList[ymax_i].Px);
            len_yx = Math.Abs(TopoPosList[ymin_i].Py - TopoPosList[ymax_i].Py);
            if (len_xx < len_yx)
            {
                len_yxyy = len_xx;
            }
            else
            {
                len_yxyy = len_yx;
            }


            // The first pair wins only if its score beats all three others strictly.
            if (len_xxyy > len_xxyx && len_xxyy > len_yyyx && len_xxyy > len_yxyy)
            {
                //斜めの長さが長い
                oid1 = xmin_i;                // 最小値と最大値で分解
                oid2 = xmax_i;
            }
            else if (len_xxyx > len_yyyx && len_xxyx > len_yxyy)
            {
                //斜めの長さが長い
                oid1 = xmin_i;
                oid2 = ymin_i;
            }
            else if(len_yyyx > len_yxyy)
            {
                //斜めの長さが長い
                oid1 = xmin_i;
                oid2 = ymax_i;

            }
            else
            {
                //斜めの長さが長い
                oid1 = ymin_i;
                oid2 = ymax_i;
            }
            return true;
        }

        // 位置を正規化する
        private void NormalizeXY(int picwidth, int picheight)
        {
            float Px_max = -1.2742e+7f;
            float Py_max = -1.2742e+7f;
            float Px_min =  1.2742e+7f;
            float Py_min =  1.2742e+7f;
            float Px_delta, Py_delta, m;


            // 最小四角型の座標を取得
            foreach (TopoPos tp in TopoPosList)
            {
                if (tp.Px > Px_max)
                {
                    Px_max = tp.Px;
                }
                if (tp.Px < Px_min)
                {
                    Px_min = tp.Px;
                }
                if (tp.Py > Py_max)
                {
                    Py_max = tp.Py;
                }
                if (tp.Py < Py_min)
                {
                    Py_min = tp.Py;
                }
            }

            // 四角型の一辺の長さを算出
            Px_delta = Px_max - Px_min;
            Py_delta = Py_max - Py_min;

            // 描画エリアに合わせる倍率を算出
            if ((picwidth / Px_delta) < (picheight / Py_delta))
            {
                m = (picwidth / Px_delta);
            }
            else
            {
                m = (picheight / Py_delta);
            }
            // A single point, or all points at one place, gives 0 spans and an infinite factor; m
            // becomes 0 so all points land at 0,0. When only one span is 0, its ratio is infinite
            // and the other finite ratio is chosen.
            if (float.IsInfinity(m) || float.IsNaN(m))
            {
                m = 0;
            }

            // 正規化
            foreach (TopoPos tp in TopoPosList)
            {
                tp.Px = m * (tp.Px - Px_min);
                tp.Py = m * (tp.Py - Py_min);
            }
        }

        // 緯度・経度を座標に変換（原点からの距離を求める）
        private static void LonLat2XYPosition(double Lon, double Lat, double LonOrigin, double LatOrigin, out double X, out double Y)
        {
            double R = 6378137;         // 赤道半径（定数）
            double LambdaRad = degTorad(Lon);
            double PhiRad = degTorad(Lat);
            double LambdaOriginRad = degTorad(LonOrigin);
            double PhiOriginRad = degTorad(LatOrigin);

            double DistanceLambdaRad = (LambdaRad - LambdaOriginRad);
            double DistancePhiRad = (PhiRad - PhiOriginRad);


            X = R * DistanceLambdaRad * Math.Cos(PhiOriginRad);
            Y = R * DistancePhiRad;
        }

        // 度->ラジアン

        private static double degTorad(double degree)
        {
            return Math.PI * degree / 180;
        }
    }
}
