/*
 * Turns the topology links held by ObjDrawTopologyData into Graphviz DOT text, renders that text
 * to an image with the bundled or system dot/neato, and keeps the layout results so screen points
 * can be mapped back to nodes and edges. Callers first inject the data, tree view, status label,
 * startup path, DOT/image paths and image type through the Notify/Set methods, then call Create or
 * CreateNeighbor. Create writes the main DOT file and hands it to CreateBmp. CreateBmp parses node
 * positions on a BackgroundWorker while the image renders, then waits for both. GetNodePos and the
 * GetMacFromPosition overloads reuse dictNodePos and PosSize from that parse, scaled through
 * PositionInterporaration against the rendered image's pixel size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.ComponentModel;
using System.Linq;

namespace hdplcmnt
{
	/// <summary>
	/// Keeps paths, the last layout mode, node positions and the bounding box between calls, so the
	/// query methods depend on a prior Create. IDisposable releases the FileAccesser.
	/// </summary>
	public class DrawTopologyBMPCreator:IDisposable
	{
		/// <summary>
		/// Writes the main DOT file and is also used to delete and probe any file by full path.
		/// CreateNeighborDotFile copies its directory for the neighbor DOT file.
		/// </summary>
		protected FileAccesser                ObjFile              ;
		protected DrawTopologyData            ObjDrawTopologyData  ;
		protected DrawTopologyTreeView        ObjDrawTopologyTreeView  ;
		/// <summary>
		/// Chooses which direction's rate GetPhyRate and GetPhyRateIndex return for labels, colours
		/// and collapse merging. Set by SetUseSendPHYRate and read only while DOT text is built.
		/// </summary>
		protected DrawTopologyLinkInfo.PHYRATE_TYPE        PhyRateType          ;
		protected Label                       ObjLabelStatus       ;
		/// <summary>
		/// Layout mode of the last Create. The background position parse, GetNodePos and
		/// Dot2LinePos reuse it, so they run the same engine (neato or dot) that drew the image.
		/// </summary>
		protected bool  TopologyMapPosition;

		protected string StartupPath = "";
		protected string DotPath     = "";
		protected string NeighborDotPath = "";
		protected string BmpPath     = "";
		protected string NeighborBmpPath = "";
		/// <summary>
		/// Pixel size of the main image. Dot2Bmp resets it to empty on every render, and
		/// PositionInterporaration refills it by loading the bitmap on first use.
		/// </summary>
		protected Size   BmpSize     = Size.Empty;
		protected Size   NeighborBmpSize     = Size.Empty;
		/// <summary>
		/// Graphviz bounding-box width and height in layout units, set by Dot2Pos.
		/// PositionInterporaration divides by it to scale layout units to pixels.
		/// </summary>
		protected SizeF  PosSize     = SizeF.Empty;
		/// <summary>
		/// Must be one of the dictType2GvOption keys, or the lookup in Dot2Bmp throws
		/// KeyNotFoundException.
		/// </summary>
		protected string ImageType = "";
		/// <summary>
		/// Maps ImageType to the -T output switch. The surrounding spaces let it sit between the
		/// quoted input path and "-o", and ProcessStart matches the exact text " -Tbmp ". The keys
		/// also list every extension Dot2Bmp deletes before rendering.
		/// </summary>
		protected Dictionary<string, string> dictType2GvOption =
			new Dictionary<string, string>() {
				{"png", " -Tpng "},
				{"bmp", " -Tbmp "},
				{"jpg", " -Tjpg "},
				{"", " -Tbmp "}
			};

		/// <summary>
		/// Node id (the MAC-address label) to layout coordinates, filled by Dot2Pos. During
		/// CreateBmp it is written on the worker thread while the UI thread waits.
		/// </summary>
		protected Dictionary<string, PointF> dictNodePos = new Dictionary<string,PointF>();

		protected const int DrawTypeEdge = 0;
		protected const int DrawTypeNode = 1;

		/// <summary>
		/// Sets only the DOT file name. ChangePath supplies the directory later.
		/// </summary>
		public DrawTopologyBMPCreator()
		{
			ObjFile = new FileAccesser();
			ObjFile.SetFileName("topology.dot");
		}
		~DrawTopologyBMPCreator()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(false);
		}

		/// <summary>
		/// ObjFile.Dispose runs only when disposing is true. The field is cleared in both cases, so
		/// later calls do nothing, and any method that then uses ObjFile throws
		/// NullReferenceException.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (ObjFile != null)
			{
				if (disposing)
				{
					ObjFile.Dispose();
				}
				ObjFile = null;
			}
		}
		public void ChangePath(string path)
		{
			ObjFile.SetPath(path);
		}

		/// <summary>
		/// true selects SEND, false RECEIVE. It takes effect on the next Create or CreateNeighbor,
		/// because rates are read while the DOT text is built.
		/// </summary>
		public void SetUseSendPHYRate(bool is_use)
		{
			if (is_use)
			{
				PhyRateType = DrawTopologyLinkInfo.PHYRATE_TYPE.SEND;
			}
			else
			{
				PhyRateType = DrawTopologyLinkInfo.PHYRATE_TYPE.RECEIVE;
			}
		}
		/// <summary>
		/// The layout mode is stored first because bgwPos_DoWork reads TopologyMapPosition. In map
		/// mode neato places nodes at the positions taken from tp. Otherwise dot ranks nodes left
		/// to right. Data, tree view, status label and paths must already be set.
		/// </summary>
		public void Create(bool isMapposition, bool isDrawNeighbor, TopologyPosition tp, bool isTransparent,
						   bool isRouteCost)
		{
			TopologyMapPosition = isMapposition;
			CreateDotFile(isMapposition, isDrawNeighbor, tp, isTransparent,
						  isRouteCost
						 );
			CreateBmp(DotPath, isMapposition, true, BmpPath, ref BmpSize);
		}
		/// <summary>
		/// Neighbor images always use the dot engine and skip position parsing, so dictNodePos and
		/// PosSize keep describing the main graph.
		/// </summary>
		public void CreateNeighbor(string NodeMac, bool isRouteCost)
		{
			if (CreateNeighborDotFile(NodeMac, Utility.GetfileNameFromFullPath(NeighborDotPath), isRouteCost)
				== 0)
				CreateBmp(NeighborDotPath, false, false, NeighborBmpPath, ref NeighborBmpSize);
		}
		//BackGroundWorker.RunWorkerAsyncで呼び出される処理
		void bgwPos_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a thread-pool thread and writes dictNodePos and PosSize. CreateBmp waits on
			// IsBusy before returning, so callers see the finished result.
			Dot2Pos(DotPath, TopologyMapPosition);
		}

		/// <summary>
		/// Base folder under which graphviz\dot and graphviz\neato are looked for. ProcessStart
		/// falls back to the system Graphviz when they are absent.
		/// </summary>
		public void NotifyStartupPath(string startup_path)
		{
			StartupPath = startup_path;
		}
		public void NotifyDrawTopologyData(DrawTopologyData obj)
		{
			ObjDrawTopologyData = obj;
		}
		public void NotifyDrawTopologyTreeView(DrawTopologyTreeView obj)
		{
			ObjDrawTopologyTreeView = obj;
		}
		public void NotifyStatusLabel(System.Windows.Forms.Label obj)
		{
			ObjLabelStatus = obj;
		}
		public void SetDotPath(string path, string neighborpath)
		{
			DotPath = path;
			NeighborDotPath = neighborpath;
		}
		public void SetBmpPath(string path, string neighborpath)
		{
			BmpPath = path;
			NeighborBmpPath = neighborpath;
		}
		public void SetImageType(string type)
		{
			ImageType = type;
		}
		/// <summary>
		/// The position parse (when isMakeDotToPos) and the image render read the same DOT file at
		/// the same time. Dot2Bmp blocks until the image file stops growing or 60 seconds pass. The
		/// wait loop then pumps messages every 100 ms until the worker ends, so positions are
		/// complete when this returns.
		/// </summary>
		protected void CreateBmp(string dotPath, bool isMapposition, bool isMakeDotToPos, string bmpPath, ref Size bmpSize)
		{
			bool created = false;

			ObjLabelStatus.Text += "\nCreate dot";
			ObjLabelStatus.Refresh();

			//位置情報の取得はバックグラウンドで行う
			using (BackgroundWorker bgwPos = new BackgroundWorker())
			{
				if (isMakeDotToPos)
				{
					//状態取得処理追加
					bgwPos.DoWork += new DoWorkEventHandler(bgwPos_DoWork);

					bgwPos.RunWorkerAsync();

					ObjLabelStatus.Text += "\nCreate image";
					ObjLabelStatus.Refresh();
				}
				created = Dot2Bmp(dotPath, isMapposition, bmpPath, ref bmpSize);

				//位置情報の取得が終わるまで待つ
				while (bgwPos.IsBusy)
				{
					// Application.DoEvents keeps the form repainting and the status label visible
					// during the wait.
					Thread.Sleep(100);
					Application.DoEvents();
				}

				//作成できた？
				if (created)
				{
					ObjLabelStatus.Text += "\nTopology Ready";
					ObjLabelStatus.Refresh();
				}
				else
				{
					// Also shown when the DOT file is missing or empty. For example, with an empty
					// LinkList, CreateDotFile deletes the old file and writes nothing, so
					// WaitMakeBMPFile returns false at once.
					ObjLabelStatus.Text += "timeout!";
					ObjLabelStatus.Refresh();
				}
			}
		}
		/// <summary>
		/// Output order is header plus graph parameters, one cluster per link group, then the
		/// cross-master edges, then the closing brace. Deleting the old file first means a failed
		/// run cannot leave a stale graph behind; delete errors are swallowed.
		/// </summary>
		protected int CreateDotFile(bool isMapposition, bool isDrawNeighbor, TopologyPosition tp, bool IsTransparent,
									bool isRouteCost)
		{
			//既存のdotファイルを削除する
			try
			{
				ObjFile.Delete(DotPath);
			}
			catch
			{
			}

			//作成するLinkがなければ何もしない
			if (ObjDrawTopologyData.LinkList.Count == 0)
			{
				// The old file is already gone, so rendering after this returns will fail.
				return 0;
			}
			//ファイルオープン
			ObjFile.Open();
			//ヘッダー作成
			ObjFile.WriteLine(GetHeader(isMapposition, IsTransparent) + GetGraphParam(isMapposition));

			//DOTファイルにネットワーク情報を出力
			CreateDotFile_Network(isMapposition, isDrawNeighbor, tp, isRouteCost);
			// Cross-master edges go after every cluster block, outside any subgraph, so they join
			// nodes of different clusters.
			CreateDotFile_WithNetwork(isRouteCost);

			//フッター作成
			ObjFile.WriteLine(GetFooter());

			ObjFile.Close();
			return 0;

		}
		/// <summary>
		/// Uses its own FileAccesser in ObjFile's directory, named dotfile. The finally closes it
		/// even if the delete or a write throws. Unlike CreateDotFile, a delete failure here
		/// propagates to the caller. With no links the file is only deleted and 0 is still
		/// returned.
		/// </summary>
		protected int CreateNeighborDotFile(string NodeMac, string dotfile, bool isRouteCost)
		{
			FileAccesser objFileNeighbor = null;
			try
			{
				objFileNeighbor = new FileAccesser();
				objFileNeighbor.SetPath(ObjFile.GetFilePath());
				objFileNeighbor.SetFileName(dotfile);

				//既存のdotファイルを削除する
				objFileNeighbor.Delete(NeighborDotPath);

				//ファイルオープン
				if (ObjDrawTopologyData.LinkList.Count != 0)
				{
					objFileNeighbor.Open();
					//ヘッダー作成
					objFileNeighbor.WriteLine(GetHeader(isMapposition: false, isTransparent: false) + GetGraphParam(isMapposition: false));
					//DOTファイルにネットワーク情報を出力
					CreateDotFile_NeighborNetwork(NodeMac, objFileNeighbor, isRouteCost);
					//フッター作成
					objFileNeighbor.WriteLine(GetFooter());
				}
				return 0;
			}
			finally
			{
				if (objFileNeighbor != null)
				{
					objFileNeighbor.Close();
					objFileNeighbor = null;
				}
			}
		}
		/// <summary>
		/// Each LinkList entry is one group. Only links whose two ends are non-host and under the
		/// same master are drawn. If that master is collapsed, one merged node stands for the whole
		/// group. Otherwise the first drawn link opens a cluster. Node lines are written once
		/// across all groups, and each link adds its edges. Links with Detail == 1 are left to
		/// DrawNeighborConnect. All text is buffered and written in one call.
		/// </summary>
		protected int CreateDotFile_Network(bool isMapposition, bool isDrawNeighbor, TopologyPosition tp,
											bool isRouteCost)
		{
			bool isFromComp = true;
			int cluster_idx = 0;
			StringBuilder sb = new StringBuilder();
			List<string> writewell = new List<string>();
			foreach (List<DrawTopologyLinkInfo> sub_list in ObjDrawTopologyData.LinkList)
			{
				bool is_new_cluster = true;
				// Reverse works in place on the shared list, so the loop walks the group
				// newest-first. The Reverse after the loop restores the original order for other
				// users of LinkList.
				sub_list.Reverse();
				foreach (DrawTopologyLinkInfo link_info in sub_list)
				{
					//自分のNodeと自分の子供のNodeを取出し出力する
					//MacType.Hostの時は出力しない-代わりにMasterのLink情報としてMasterMacだけ出力する
					if ((link_info.FromMac.Type != (int)DrawTopology.MAC_TYPE.HOST)
						&& (link_info.DstMac.Type != (int)DrawTopology.MAC_TYPE.HOST))
					{
						//親Masterが同じモノだけ取出す
						if (link_info.FromMasterMac.Mac == link_info.DstMasterMac.Mac)
						{
							// Collapse is checked per link against its own master. The first
							// collapsed one ends the group.
							isFromComp = ObjDrawTopologyTreeView.IsCollapse(link_info.FromMasterMac);
							if (isFromComp)
							{
								sb.AppendLine(GetCollapseNodeParam(sub_list, isRouteCost, isMapposition, tp));
								// The break skips the rest of the group. If no cluster head was
								// written yet, is_new_cluster stays true and no footer is added
								// either.
								break;
							}
							else
							{
								if (is_new_cluster)
								{
									sb.AppendLine(GetSubGraphHead(cluster_idx, isMapposition));
									cluster_idx++;
									is_new_cluster = false;
								}
								//プロット済みでない時だけプロットする
								if(link_info.Detail != 1)
								{
									// writewell spans every group, so a MAC found in several links
									// gets one node statement, with attributes taken from the
									// first link it appears in.
									if (!writewell.Contains(link_info.FromMac.Mac)) {
										sb.AppendLine(
											GetNodeParam(link_info.FromMac, link_info, isFromComp, isRouteCost,
														 isMapposition, tp));
										writewell.Add(link_info.FromMac.Mac);
									}
									if (!writewell.Contains(link_info.DstMac.Mac)) {
										sb.AppendLine(
											GetNodeParam(link_info.DstMac, link_info, isFromComp, isRouteCost, isMapposition,
														 tp));
										writewell.Add(link_info.DstMac.Mac);
									}
									// isFromComp is false on this path, so GetEdgeParam uses the
									// real end nodes, not their masters.
									sb.AppendLine(GetEdgeParam(link_info, isFromComp, isFromComp, isMapposition, tp));
								}
							}
						}
					}
				}
				//FromのMasterとDstのMasterの間の表示
				if (isDrawNeighbor)
					DrawNeighborConnect(sub_list, sb);

				//自分を戻す
				sub_list.Reverse();

				if (!is_new_cluster)
				{
					sb.AppendLine(GetSubGraphFooter());
				}
			}
			ObjFile.WriteLine(sb.ToString());
			return 0;
		}
		/// <summary>
		/// Same filter as CreateDotFile_Network, but keeps only links with NodeMac at either end
		/// and never collapses. Neighbor (Detail == 1) links become plain undirected edges. Other
		/// links get the routed edge pair through a point node. Layout attributes are always the
		/// non-map ones.
		/// </summary>
		protected int CreateDotFile_NeighborNetwork(string NodeMac, FileAccesser objFileNeighbor, bool isRouteCost)
		{
			int cluster_idx = 0;
			bool is_new_cluster = true;
			List<string> writewell = new List<string>();
			StringBuilder sb = new StringBuilder();
			foreach (List<DrawTopologyLinkInfo> sub_list in ObjDrawTopologyData.LinkList)
			{
				is_new_cluster = true;
				sub_list.Reverse();
				foreach (DrawTopologyLinkInfo link_info in sub_list)
				{
					//自分のNodeと自分の子供のNodeを取出し出力する
					//MacType.Hostの時は出力しない-代わりにMasterのLink情報としてMasterMacだけ出力する
					if ((link_info.FromMac.Type != (int)DrawTopology.MAC_TYPE.HOST)
						&& (link_info.DstMac.Type != (int)DrawTopology.MAC_TYPE.HOST))
					{
						//親Masterが同じモノだけ取出す
						if (link_info.FromMasterMac.Mac == link_info.DstMasterMac.Mac)
						{
							//Fromノードがクリックしたノードと接続している
							if (link_info.DstMac.Mac == NodeMac || link_info.FromMac.Mac == NodeMac)
							{
								if (is_new_cluster)
								{
									sb.AppendLine(GetSubGraphHead(cluster_idx, false));
									cluster_idx++;
									is_new_cluster = false;
								}
								if (!writewell.Contains(link_info.FromMac.Mac))
								{
									sb.AppendLine(GetNodeParam(link_info.FromMac, link_info, false, isRouteCost, isMapposition:false));
									writewell.Add(link_info.FromMac.Mac);
								}
								if (!writewell.Contains(link_info.DstMac.Mac))
								{
									sb.AppendLine(GetNodeParam(link_info.DstMac, link_info, false, isRouteCost, isMapposition:false));
									writewell.Add(link_info.DstMac.Mac);
								}
								if (link_info.Detail == 1)
								{
									sb.AppendLine(GetNeighborEdgeParam (link_info, false, false));
								}
								else
								{
									sb.AppendLine(GetEdgeParam(link_info, false, false, isMapposition:false));
								}
							}
						}
					}
				}
				//元に戻す
				sub_list.Reverse();
				if (!is_new_cluster)
				{
					sb.AppendLine(GetSubGraphFooter());
				}
			}
			objFileNeighbor.WriteLine(sb.ToString());
			return 0;
		}
		/// <summary>
		/// Called before the cluster footer, so these edges land inside the group's subgraph. It
		/// stops at the first neighbor link whose master is collapsed, which means every edge
		/// emitted here uses real node names.
		/// </summary>
		protected void DrawNeighborConnect(List<DrawTopologyLinkInfo> sub_list, StringBuilder sb)
		{
			bool isFromComp = true;
			foreach (DrawTopologyLinkInfo link_info in sub_list)
			{
				//自分のNodeと自分の子供のNodeを取出し出力する
				//MacType.Hostの時は出力しない-代わりにMasterのLink情報としてMasterMacだけ出力する
				if ((link_info.FromMac.Type != (int)DrawTopology.MAC_TYPE.HOST)
					&& (link_info.DstMac.Type != (int)DrawTopology.MAC_TYPE.HOST))
				{
					//親Masterが同じモノだけ取出す
					if (link_info.FromMasterMac.Mac == link_info.DstMasterMac.Mac)
					{
						if (link_info.Detail == 1)
						{
							isFromComp = ObjDrawTopologyTreeView.IsCollapse(link_info.FromMasterMac);
							if (isFromComp)
							{
								break;
							}
							sb.AppendLine(GetNeighborEdgeParam(link_info, isFromComp, isFromComp));
						}
					}
				}
			}
		}
		//接続元と接続先の上流ノードが同じかどうか
		protected bool IsSameSrc(DrawTopologyMacInfo from_mac, DrawTopologyMacInfo dst_mac)
		{
			string from_src = "";
			string dst_src = "";
			foreach (List<DrawTopologyLinkInfo> sub_list in ObjDrawTopologyData.LinkList)
			{
				foreach (DrawTopologyLinkInfo link_info in sub_list)
				{
					if (!object.ReferenceEquals(link_info.DstMac, dst_mac) && link_info.DstMac.Mac == dst_mac.Mac)
					{
						dst_src = link_info.FromMac.Mac;
					}
					if (!object.ReferenceEquals(link_info.FromMac, from_mac) && link_info.DstMac.Mac == from_mac.Mac)
					{
						from_src = link_info.FromMac.Mac;
					}
					if (dst_src != "" && from_src != "" && dst_src == from_src)
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// NW管理でも出力するような出力を行うようにします。
		/// </summary>
		protected int CreateDotFile_WithNetwork(bool isRouteCost)
		{
			bool isFromComp = true;
			bool isDstComp = true;
			DrawTopologyMacInfo from_mac = new DrawTopologyMacInfo();
			DrawTopologyMacInfo dst_mac = new DrawTopologyMacInfo();
			StringBuilder sb = new StringBuilder();
			foreach (List<DrawTopologyLinkInfo> sub_list in ObjDrawTopologyData.LinkList)
			{
				foreach (DrawTopologyLinkInfo link_info in sub_list)
				{
					//自分のNodeと自分の子供のNodeを取出し出力する
					//親Masterが違うモノ（Hostは子への出力がないのでHostは出力されない）
					if (link_info.FromMasterMac.Mac != link_info.DstMasterMac.Mac)
					{
						isFromComp = ObjDrawTopologyTreeView.IsCollapse(link_info.FromMasterMac);
						isDstComp = ObjDrawTopologyTreeView.IsCollapse(link_info.DstMasterMac);
						if (isFromComp)
						{
							from_mac = link_info.FromMasterMac;
						}
						else
						{
							from_mac = link_info.FromMac;
						}
						if (isDstComp)
						{
							dst_mac = link_info.DstMasterMac;
						}
						else
						{
							dst_mac = link_info.DstMac;
						}
						if ((link_info.ConnectType != (int)DrawTopologyLinkInfo.CONNECT_TYPE.SET_UP) ||
							(!IsSameSrc(from_mac, dst_mac)))
						{
							sb.AppendLine(GetNodeParam(from_mac, link_info, isFromComp, isRouteCost, isMapposition:false));
							sb.AppendLine(GetNodeParam(dst_mac, link_info, isDstComp, isRouteCost, isMapposition: false));
							sb.AppendLine(GetEdgeParam(link_info, isFromComp, isDstComp, isMapposition: false));
						}
					}
				}
			}
			ObjFile.WriteLine(sb.ToString());
			return 0;
		}
		/// <summary>
		/// Running the engine without -T prints the laid-out graph as DOT on standard output.
		/// Parsing reads the bounding box first, then the node lines, and keeps only the first
		/// position per node. In map mode all coordinates are shifted so the minimum is zero.
		/// </summary>
		protected void Dot2Pos(string dotPath, bool isMapposition)
		{
			dictNodePos.Clear();
			dictNodePos = new Dictionary<string, PointF>();
			ProcessStartInfo startInfo = new ProcessStartInfo();
			if (isMapposition)
			{
				// -n1 makes neato keep the pos attributes written by GetNodeParam instead of
				// computing a layout, and -s1 sets their scale.
				startInfo.FileName = StartupPath + @"\graphviz\neato";
				startInfo.Arguments = "-s1 -n1 \"" + dotPath + "\"";
			}
			else
			{
				startInfo.FileName = StartupPath + @"\graphviz\dot";
				startInfo.Arguments = "\"" + dotPath + "\"";
			}
			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			Process objDrawTopologyBat = ProcessStart(startInfo);
			// ReadToEnd blocks until the process closes its output. Redirection requires
			// UseShellExecute = false.
			string strResult = objDrawTopologyBat.StandardOutput.ReadToEnd();
			// Removing ",\r\n" (",\n" where dot writes bare newlines) joins attribute lists that Graphviz wraps across lines, so each
			// node's height, pos and width sit on one line for the regex.
			string[] aryDotFile = strResult.Replace("\r\n", "\n").Replace(",\n", "").Split('\n');

			// The lower-left corner may be negative, the upper-right is unsigned. For example,
			// bb="0,0,432,216" gives PosSize 432×216.
			Regex bb_reg = new Regex(@"graph \[bb=\""(?<llx>[0-9\.-]+),(?<lly>[0-9\.-]+),(?<urx>[0-9\.]+),(?<ury>[0-9\.]+)\""");
			// Matches quoted MAC-form ids only, with height, pos and width in that order. Helper
			// ids starting with "P" never match.
			Regex pos_reg = new Regex(@"^\t+\""(?<name>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})\""\t+.+height=(?<height>[0-9\.]+).+pos=\""(?<X>[0-9\.-]+),(?<Y>[0-9\.-]+)\"".+width=(?<width>[0-9\.]+)");
			SizeF szBoundingBoxSize = SizeF.Empty;

			foreach (string line in aryDotFile)
			{
				// Label-position lines are skipped so their coordinates are not taken as node
				// positions.
				if (line.Contains("lp=") == true)
				{
					continue;
				}
				// Node lines are ignored until the graph's bb line has been seen, since the scale
				// depends on it.
				if (szBoundingBoxSize.IsEmpty == false)
				{
					if (line.Contains("pos=") == true)
					{
						if (pos_reg.IsMatch(line) == true)
						{
							if (line.Contains("shape=point") == false)
							{
								foreach (Match match in pos_reg.Matches(line))
								{
									string strChangeName = match.Groups["name"].Value.Replace("\\n", "");
									// Duplicates keep the first position seen.
									if (dictNodePos.ContainsKey(strChangeName) == false)
									{
										dictNodePos.Add(
											strChangeName,
											new PointF(
												(float)Convert.ToDouble(match.Groups["X"].Value),
												(float)Convert.ToDouble(match.Groups["Y"].Value)
											)
										);
									}
								}
							}
						}
					}
				}
				else
				{
					if (bb_reg.IsMatch(line) == true)
					{
						foreach (Match bb_arr in bb_reg.Matches(line))
						{
							szBoundingBoxSize.Width =
								(float)Convert.ToDouble(bb_arr.Groups["urx"].Value)
								- (float)Convert.ToDouble(bb_arr.Groups["llx"].Value);
							szBoundingBoxSize.Height =
								(float)Convert.ToDouble(bb_arr.Groups["ury"].Value)
								- (float)Convert.ToDouble(bb_arr.Groups["lly"].Value);
						}
						// PosSize changes only when a bounding box is found. Otherwise it keeps
						// the previous value.
						PosSize.Width  = szBoundingBoxSize.Width ;
						PosSize.Height = szBoundingBoxSize.Height;
					}
				}
			}

			if (isMapposition)
			{
				PosMinToZero(dictNodePos);
			}
			return;
		}

		/// <summary>
		/// Dot2LinePos用に接続元のMACを求める
		/// </summary>
		/// <remarks>
		/// fromに回転した特別なNodeが混じるので、本来の接続情報からfromを取り出すような工夫が要る<br/>
		/// </remarks>
		private string GetSourceMac(string mac, List<LinePosition> listLinePos)
		{
			foreach (LinePosition lp in listLinePos) {
				if (lp.destMac != lp.fromMac) {
					if(mac == lp.destMac) {
						return lp.fromMac;
					}
				}
			}
			return mac;
		}
		/// <summary>
		/// Dot2LinePosから呼ばれて処理を共通化
		/// </summary>
		private void RegsToSet(Regex linepos_reg, string line, List<LinePosition> listLinePos)
		{
			foreach (Match match in linepos_reg.Matches(line))
			{
				LinePosition macInfo = new LinePosition();
				macInfo.fromMac = match.Groups["from"].Value.Replace("\\n", "");
				macInfo.destMac = match.Groups["dest"].Value.Replace("\\n", "");
				if (macInfo.fromMac == macInfo.destMac) {
					macInfo.fromMac = GetSourceMac(macInfo.destMac, listLinePos);
				}
				macInfo.S = new PointF((float)Convert.ToDouble(match.Groups["XS"].Value),
									   (float)Convert.ToDouble(match.Groups["YS"].Value));
				macInfo.E = new PointF((float)Convert.ToDouble(match.Groups["XE"].Value),
									   (float)Convert.ToDouble(match.Groups["YE"].Value));
				
				listLinePos.Add(macInfo);
			}
			return;
		}
		/// <summary>
		/// Runs the layout engine again on every call and returns the two halves of each routed
		/// edge in layout units. Edges without a "P" helper node, such as neighbor edges, match
		/// neither pattern and are left out.
		/// </summary>
		protected List<LinePosition> Dot2LinePos(string dotPath, bool isMapposition)
		{ 
			List<LinePosition> listLinePos = new List<LinePosition>();
			ProcessStartInfo startInfo = new ProcessStartInfo();
			if (isMapposition)
			{
				startInfo.FileName = StartupPath + @"\graphviz\neato";
				startInfo.Arguments = "-s1 -n1 \"" + dotPath + "\"";
			}
			else
			{
				startInfo.FileName = StartupPath + @"\graphviz\dot";
				startInfo.Arguments = "\"" + dotPath + "\"";
			}

			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			string[] aryDotFile = ProcessStart(startInfo).StandardOutput.ReadToEnd().Replace("\r\n", "\n").Replace(",\n", "").Split('\n');

			Regex linepos_reg = new Regex(@"^\t+\""(?<from>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})\"" -> \""P(?<dest>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})\""\t+.+pos=\""(?<XS>[0-9\.-]+),(?<YS>[0-9\.-]+)( (?<XE>[0-9\.-]+),(?<YE>[0-9\.-]+)){1,}");
			Regex linepos_regIF = new Regex(@"^\t+\""P(?<from>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})\"" -> \""(?<dest>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})\""\t+.+pos=\""(?<XS>[0-9\.-]+),(?<YS>[0-9\.-]+)( (?<XE>[0-9\.-]+),(?<YE>[0-9\.-]+)){1,}");

			//一行ずつLineを見ていく
			foreach (string line in aryDotFile)
			{
				if (line.Contains("->"))
				{
					if (linepos_reg.IsMatch(line))
					{
						RegsToSet(linepos_reg, line, listLinePos);
					} else if (linepos_regIF.IsMatch(line))
					{
						RegsToSet(linepos_regIF, line, listLinePos);
					}
				}
			}

			return listLinePos;
		}
		//最小値がゼロになるように座標を補正
		protected void PosMinToZero(Dictionary<string, PointF> dict)
		{
			float min_x = 12742000f;
			float min_y = 12742000f;
			//Dictionary<>のforeachで要素を変更するとエラー発生
			List<string> keys = new List<string>();
			foreach (KeyValuePair<string, PointF> pair in dict)
			{
				if (pair.Value.X < min_x)
				{
					min_x = pair.Value.X;
				}
				if (pair.Value.Y < min_y)
				{
					min_y = pair.Value.Y;
				}
				keys.Add(pair.Key);
			}
			foreach (string key in keys)
			{
				dictNodePos[key] = new PointF(
						dictNodePos[key].X - min_x,
						dictNodePos[key].Y - min_y
					);
			}
		}
		protected bool Dot2Bmp(string dotPath, bool isMapposition)
		{
			return Dot2Bmp(dotPath, isMapposition, BmpPath, ref BmpSize);
		}
		/// <summary>
		/// Deletes every possible image file first, so WaitMakeBMPFile cannot mistake an old file
		/// for the new one. For example, "out\topology.bmp" removes out\topology.png, .bmp and
		/// .jpg, plus "out\topology." for the empty key. bmpPath needs a '.' or Substring throws.
		/// The process is started without waiting, and completion is judged only from the file
		/// size.
		/// </summary>
		protected bool Dot2Bmp(string dotPath, bool isMapposition, string bmpPath, ref Size bmpSize)
		{
			ProcessStartInfo startInfo;
			//画像ファイル削除(対応する全ての拡張子について削除する)
			if (bmpPath.Length > 0) {
				var imagefilepath = bmpPath.Substring(0, bmpPath.LastIndexOf("."));
				foreach (string key in dictType2GvOption.Keys) {
					var imagefile = imagefilepath + "." + key;
					try
					{
						ObjFile.Delete(imagefile);
					}
					catch
					{
					}
				}
			}
			
			// Clearing the size makes PositionInterporaration reload it from the new image.
			bmpSize = Size.Empty;
			startInfo = new ProcessStartInfo();
			if (isMapposition)
			{
				startInfo.FileName = StartupPath + @"\graphviz\neato";
				startInfo.Arguments = "-s1 -n1 \"" + dotPath + "\""
									  + dictType2GvOption[ImageType]
									  + "-o \"" + bmpPath + "\"";
			}
			else
			{
				startInfo.FileName = StartupPath + @"\graphviz\dot";
				startInfo.Arguments = "\"" + dotPath + "\""
									  + dictType2GvOption[ImageType]
									  + "-o \"" + bmpPath + "\"";
			}

			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			// ProcessStart clears this when it falls back to the system Graphviz.
			startInfo.WorkingDirectory = StartupPath + @"\graphviz\";
			ProcessStart(startInfo);
			return WaitMakeBMPFile(dotPath, bmpPath);
		}
		protected bool WaitMakeBMPFile(string dotPath)
		{
			return WaitMakeBMPFile(dotPath, BmpPath);
		}
		/// <summary>
		/// Returns false at once if the DOT file is missing or empty. Otherwise it polls every 10
		/// ms for up to 6000 rounds. Every 100th round it appends a dot to the label and pumps
		/// messages. A missing or zero-length image resets the counters. Sizes read in order as
		/// 1000, 2000, 2000, 2000, 2000 finish on the last read: 2000 is first stored, then three
		/// equal reads follow.
		/// </summary>
		protected bool WaitMakeBMPFile(string dotPath, string bmpPath)
		{
			//状態監視
			int beforeSize = 0;
			int nowSize = 0;
			int sameSizeCnt = 0;
			int i = 0;
			//dotファイルがなければ作成できない
			if (ObjFile.FileExists(dotPath) == false)
			{
				return false;
			}
			nowSize = ObjFile.GetFileSize(dotPath);
			//dotファイルが空なら作成しない
			if (nowSize == 0)
			{
				return false;
			}
			//グラフィックファイルが仕上がるのを最大60秒待つ
			for (i = 0; i < 6000; i++)
			{
				Thread.Sleep(10);
				if (i % 100 == 0)
				{
					ObjLabelStatus.Text += ".";
					ObjLabelStatus.Refresh();
					Application.DoEvents();
				}

				//ファイルサイズからグラフィックファイルが仕上がったかを確認
				//以下の条件でグラフィックファイルが仕上がったと判定する
				if (ObjFile.FileExists(bmpPath) == false)
				{
					//ファイル作成がまだ始まっていない
					beforeSize = 0;
					sameSizeCnt = 0;
				}
				else
				{
					nowSize = ObjFile.GetFileSize(bmpPath);
					if (nowSize == 0)
					{
						//作成途中
						beforeSize = 0;
						sameSizeCnt = 0;
					}
					else
					{
						if (nowSize == beforeSize)
						{
							sameSizeCnt++;
						}
						else
						{
							beforeSize = nowSize;
							sameSizeCnt = 0;
						}
						//3回続けてサイズが変わらなければ製作終了と判断
						if (sameSizeCnt >= 3)
						{
							break;
						}
					}
				}
			}
			//完了前にタイムアウト
			if (sameSizeCnt < 3)
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// 外部プロセスのキック・入力などは、個別にProject側で行うようにします。
		/// </summary>
		/// <param name="info">キックするプロセスの情報</param>
		/// <returns>起動したプロセス</returns>
		protected virtual Process ProcessStart(ProcessStartInfo info)
		{
			// プログラムの横に graphviz フォルダが無ければ、システムの Graphviz (PATH 上の dot/neato) を
			// システムのパス区切りで使う (Mono では '\' のパスがファイル操作でだけ読み替えられる)
			if (!System.IO.File.Exists(info.FileName) && !System.IO.File.Exists(info.FileName + ".exe")) {
				info.FileName = info.FileName.Substring(info.FileName.LastIndexOf('\\') + 1);
				// Debian の dot には bmp 出力が無い。画像は GDI+ が中身で判別して読むので png で描かせる
				info.Arguments = info.Arguments.Replace('\\', System.IO.Path.DirectorySeparatorChar).Replace(" -Tbmp ", " -Tpng ");
				info.WorkingDirectory = "";
			}
			return Process.Start(info);
		}

		/// <summary>
		/// Opens the digraph without closing it; GetFooter closes it. Map mode adds overlap=true
		/// and, when isTransparent, a blue background.
		/// </summary>
		protected string GetHeader(bool isMapposition, bool isTransparent)
		{
			if (isMapposition)
			{
				string str = "digraph hdplc_topology{\n"
							 + "\tsplines=polyline;\n"
							 + "\toverlap=true;\n";
				if (isTransparent)
				{
					str += "\tbgcolor = blue;\n";
				}
				return str;
			}
			else
			{
				return "digraph hdplc_topology{\n"
					   + "\tsplines=polyline\n";
			}
		}
		/// <summary>
		/// Returns one line with no trailing newline; CreateDotFile appends it to the header in a
		/// single WriteLine.
		/// </summary>
		protected string GetGraphParam(bool isMapposition)
		{
			if (isMapposition)
			{
				return "\tgraph [ranksep=0.5];";
			}
			else
			{
				return "\tgraph [rankdir=LR,ranksep=1];";
			}
		}
		/// <summary>
		/// The "cluster" name prefix makes Graphviz draw the group as a box. penwidth=0 hides that
		/// border in map mode. Callers increment cluster_idx so every subgraph name in a file is
		/// unique.
		/// </summary>
		protected string GetSubGraphHead(int cluster_idx, bool disableclusterbox)
		{
			if (disableclusterbox)
			{
				return "\tsubgraph cluster" + cluster_idx.ToString() + "{\n"
					   + "\tpenwidth=0;";
			}
			else
			{
				return "\tsubgraph cluster" + cluster_idx.ToString() + "{";
			}
		}
		protected string GetSubGraphFooter()
		{
			return "\t}";
		}
		/// <summary>
		/// The list must not be empty. The representative is the first master found, checking From
		/// before Dst per link; without one, a clone of the first FromMac is used. A found master
		/// is the shared object itself, so the changes below alter the topology data. IsGet becomes
		/// false if any end lacks data, and SuccessRateIdx drops to the lowest value among
		/// answering ends and link rate indices (for example, 3, 2, 1 gives 1).
		/// </summary>
		protected string GetCollapseNodeParam(List<DrawTopologyLinkInfo> list,
											  bool isRouteCost = false,
											  bool isMapposition = false,
											  TopologyPosition tp = null
											 )
		{
			DrawTopologyMacInfo mac_info = list[0].Clone().FromMac;
			foreach (var link in list)
			{
				if (link.FromMac.IsMaster())
				{
					mac_info = link.FromMac;
					break;
				}
				else if (link.DstMac.IsMaster())
				{
					mac_info = link.DstMac;
					break;
				}
			}

			foreach (var link in list)
			{
				if (!link.FromMac.IsGet)
				{
					mac_info.IsGet = false;
				}else if(mac_info.SuccessRateIdx > link.FromMac.SuccessRateIdx)
				{
					mac_info.SuccessRateIdx = link.FromMac.SuccessRateIdx;
				}
				if (!link.DstMac.IsGet)
				{
					mac_info.IsGet = false;
				}else if(mac_info.SuccessRateIdx > link.DstMac.SuccessRateIdx)
				{
					mac_info.SuccessRateIdx = link.DstMac.SuccessRateIdx;
				}
				if(mac_info.SuccessRateIdx > link.GetPhyRateIndex(PhyRateType))
				{
					mac_info.SuccessRateIdx = link.GetPhyRateIndex(PhyRateType);
				}
			}
			// Passing no link makes IsPhyRate false, so an unanswered merged node is filled gray,
			// never palegoldenrod.
			return GetNodeParam(mac_info, null, true, isRouteCost,
								isMapposition, tp
							   );
		}
		/// <summary>
		/// The DOT id is the MAC-address label, which Dot2Pos, the edges and TopologyPosition all
		/// look up. The visible label is the display name, plus " (n)" when route cost is on and
		/// above zero. Shape follows the node type, a collapsed node gets a thick double outline,
		/// and in map mode the "!" pins the position from tp. Example:
		/// "\t\"&lt;mac&gt;\"\t[style=filled,fillcolor=white,color=darkgreen,label=\"name
		/// (3)\",shape=ellipse];".
		/// </summary>
		protected string GetNodeParam(DrawTopologyMacInfo mac_info, DrawTopologyLinkInfo link,
									  bool is_comp = false, bool isRouteCost = false,
									  bool isMapposition = false, TopologyPosition tp = null
									 )
		{
			string strParam = "";
			string strNodeColorName = "";
			string strNodeLineColorName = "";
			string label = "";
			bool IsPhyRate = link != null && link.GetPhyRate(PhyRateType) != -1;

			strNodeLineColorName = GetNodeLineColorName(mac_info);
			strNodeColorName = GetNodeColorName(mac_info, IsPhyRate);
			//DOT記述形式は2文字区切りで階層を分けるっぽい動作となるので階層を作らないよう・が入らないように処理する
			//上記作業では対応できなかった
			//NW管理出力時に問題/正規式マッチングミスが発生するのでIEEEアドレスを先に取り出しても使う
			label = ObjDrawTopologyData.GetLabel(mac_info, DrawTopology.LABEL_TYPE.MAC_ADDR);
			strParam = "\t\"" + label + "\"" + "\t[";
			if (isMapposition)
			{
				strParam += "fontsize=10,margin=0.05,width=0,height=0,";
			}
			strParam += "style=filled,fillcolor=" + strNodeColorName
						+ ",color=" + strNodeLineColorName
						+ ",label=\"" + ObjDrawTopologyData.GetLabel(mac_info);
			if (isRouteCost)
			{
				if (mac_info.RouteCost > 0)
				{
					strParam += " (" + mac_info.RouteCost.ToString() + ")";
				}
			}
			strParam += "\"";

			//Node形状設定
			if (mac_info.Type == (int)DrawTopology.MAC_TYPE.MASTER)
			{
				strParam += ",shape=ellipse";
			}
			else if (mac_info.Type == (int)DrawTopology.MAC_TYPE.HOST)
			{
				strParam += ",shape=box";
			}
			else if ((mac_info.Type == (int)DrawTopology.MAC_TYPE.ENDDEVICE)
					 || (mac_info.Type == (int)DrawTopology.MAC_TYPE.REPEATER)
					)
			{
				strParam += ",shape=octagon";
			}
			else
			{//不明タイプ
				strParam += ",shape=box";
			}
			if (is_comp)
			{
				strParam += ",penwidth=3,peripheries=2";
			}
			if(isMapposition && tp != null){
				float x;
				float y;
				string name = "";
				// Only x and y are used; the returned name is ignored.
				tp.GetPosInfo(label, out name, out x, out y);
				strParam += string.Format(",pos=\"{0:f2},{1:f2}!\"", x, y);
			}
			strParam += "];";
			return strParam;
		}
		/// <summary>
		/// Each link becomes a chain through a point node "P"+destination. First comes
		/// "P&lt;dst&gt;" -&gt; "&lt;dst&gt;", which carries the rate label and style. Next is the
		/// point node's declaration, coloured from the terminal's state. Last comes "&lt;from&gt;"
		/// -&gt; "P&lt;dst&gt;" with the same style and no label. Because the point is named by
		/// destination only, links into one destination share it. A rate of 93.46 is labelled
		/// "93.5Mbps".
		/// </summary>
		protected string GetEdgeParam(DrawTopologyLinkInfo link, bool is_from_comp, bool is_dst_comp,
									  bool isMapposition = false, TopologyPosition tp = null
									 )
		{
			string strParam = "";
			string strFromNodeName = "";
			string strDstNodeName = "";

			string phyrate = string.Empty;
			
			//親ノードか、子ノードかの名前（MAC-ADDR)
			if (is_from_comp)
			{
				strFromNodeName = ObjDrawTopologyData.GetLabel(link.FromMasterMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}
			else
			{
				strFromNodeName = ObjDrawTopologyData.GetLabel(link.FromMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}
			if (is_dst_comp)
			{
				strDstNodeName = ObjDrawTopologyData.GetLabel(link.DstMasterMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}
			else
			{
				strDstNodeName = ObjDrawTopologyData.GetLabel(link.DstMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}

			strParam = "\t";
			
			//エッジはネットワーク管理を通る
			strParam = strParam
					   + "\"P" + strDstNodeName + "\"" + " -> "
					   + "\"" + strDstNodeName + "\""
					   + " [labeldistance=1";

			if (link.GetPhyRate(PhyRateType) != -1)
			{
				phyrate = 
						string.Format(
							"label=\"{0:F1}Mbps\",", 
							link.GetPhyRate(PhyRateType)
						);
			}
			
			if (isMapposition)
			{
				strParam = strParam + ",fontsize=10";
			}
			
			strParam = strParam
					   + "," + phyrate
					   + GetEdgeParamOption(link, phyrate != string.Empty);
			
			strParam = strParam + "];";
			
			//ネットワーク管理の位置を予め与える
			DrawTopologyMacInfo mac_info = GetTerminalMacInfo(link);
			string strColor = string.Empty;
			if (mac_info != null) {
				strColor = GetEdgeColorName(link, mac_info.IsGet);
				strParam = strParam
						   + "\n\t"
						   + "\"P" + strDstNodeName + "\"" + " [shape=point"
						   + ",color=" + strColor + ",fillcolor=" + strColor;
			}else{
				strParam = strParam
						   + "\n\t"
						   + "\"P" + strDstNodeName + "\"" + " [shape=point";
			}
			
			if(isMapposition && tp != null){
				float xfrom;
				float xto;
				float yfrom;
				float yto;
				string name = "";
				// The point sits at the midpoint of the two ends, so which variable holds which
				// end does not matter. For example, (100,40) and (300,80) give pos
				// "200.00,60.00!".
				tp.GetPosInfo(strDstNodeName, out name, out xfrom, out yfrom);
				tp.GetPosInfo(strFromNodeName, out name, out xto, out yto);

				strParam = strParam + string.Format(",pos=\"{0:f2},{1:f2}!\"", 
				                                    (xfrom + xto) / 2, 
				                                    (yfrom + yto) / 2);
			}
			
			strParam = strParam + "];";
			
			strParam = strParam + "\n\t";
			
			strParam = strParam
					   + "\"" + strFromNodeName + "\""
					   + " -> "
					   + "\"P" + strDstNodeName + "\""
					   + " [" + GetEdgeParamOption(link, phyrate != string.Empty)
					   + "];";

			return strParam;
		}
		/// <summary>
		/// Emits one undirected edge between the two ends. rank=same keeps nodes of equal Hop side
		/// by side in the dot layout. link is dereferenced in the condition, so it must not be
		/// null.
		/// </summary>
		protected string GetNeighborEdgeParam(DrawTopologyLinkInfo link, bool is_from_comp, bool is_dst_comp)
		{
			string strParam = "";
			string strFromNodeName = "";
			string strDstNodeName = "";

			//親ノードか、子ノードかの名前（MAC-ADDR)
			if (is_from_comp)
			{
				strFromNodeName = ObjDrawTopologyData.GetLabel(link.FromMasterMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}
			else
			{
				strFromNodeName = ObjDrawTopologyData.GetLabel(link.FromMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}
			if (is_dst_comp)
			{
				strDstNodeName = ObjDrawTopologyData.GetLabel(link.DstMasterMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}
			else
			{
				strDstNodeName = ObjDrawTopologyData.GetLabel(link.DstMac, DrawTopology.LABEL_TYPE.MAC_ADDR);
			}
			strParam = "\t";
			strParam = strParam
					   + "\"" + strFromNodeName + "\""
					   + " -> "
					   + "\"" + strDstNodeName + "\"";
			//お隣Macは死んでいる場合は黒、それ以外は緑
			if ((link != null && link.GetPhyRate(PhyRateType) != -1)
				|| (link.FromMac.IsGet == true && link.DstMac.IsGet == true)
			   )
			{
				strParam = strParam
						   + "[color=darkgreen,dir=none,penwidth=1,style=solid]; ";
			}
			else
			{
				strParam = strParam
						   + "[color=black,dir=none,penwidth=1,style=dotted]; ";
			}
			
			//Hopが同じなら横一列表示を維持する
			if (link.FromMac.Hop == link.DstMac.Hop)
			{
				strParam +=  "{ rank=\"same\";\"" + strFromNodeName + "\";" 
					+ "\"" + strDstNodeName + "\"; }";
			}
			return strParam;
		}
		/// <summary>
		/// Rules are checked in order. No terminal gives "". With no rate known and an end lacking
		/// data, the edge is thin and dotted. A SET_UP link is thin and solid. A recognised
		/// success-rate index gives a thick solid edge. Anything else is thick only when the rate
		/// is known, otherwise "". Colour counts as obtained if the terminal answered or a rate
		/// exists.
		/// </summary>
		protected string GetEdgeParamOption(DrawTopologyLinkInfo link, bool IsGet_phy_rate = false)
		{
			DrawTopologyMacInfo mac_info = GetTerminalMacInfo(link);
			if (mac_info == null)
			{
				return "";
			}
			string strEdgeColorName = GetEdgeColorName(
										link, (mac_info.IsGet | IsGet_phy_rate)
									  );
			//データリンクが正常でも物理疎通の取れてない物理リンクがあるため配下のマスターのみつながり表示ソフトとする
			if ((IsGet_phy_rate == false) 
				&& ( (link.FromMac.IsGet == false) || (link.DstMac.IsGet == false) )
			){
				return "color=" + strEdgeColorName + ",dir=none,penwidth=1,style=dotted";
			}
			if (link.ConnectType == (int)DrawTopologyLinkInfo.CONNECT_TYPE.SET_UP)
			{
				return "color=" + strEdgeColorName + ",dir=none,penwidth=1,style=solid";
			}
			switch (mac_info.SuccessRateIdx)
			{
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_NG_PLC_NG:
					return "color=" + strEdgeColorName + ",dir=none,penwidth=3,style=solid";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_OK_PLC_NG:
					return "color=" + strEdgeColorName + ",dir=none,penwidth=3,style=solid";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_NG_PLC_OK:
					return "color=" + strEdgeColorName + ",dir=none,penwidth=3,style=solid";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_OK_PLC_OK:
					return "color=" + strEdgeColorName + ",dir=none,penwidth=3,style=solid";
				default:
					if (IsGet_phy_rate)
					{
						return "color=" + strEdgeColorName + ",dir=none,penwidth=3,style=solid";
					}else{
						return "";
					}
			}
		}
		/// <summary>
		/// Black means no data. SET_UP links are blue. Otherwise the link's rate index for the
		/// chosen direction picks green, gold, orange or red, with black for LONELY and unknown
		/// values.
		/// </summary>
		protected string GetEdgeColorName(DrawTopologyLinkInfo link_info, bool is_get)
		{
			if (is_get == false)
			{
				return "black";
			}
			//限定的なFIから接続されているノード
			//枯れ木のマークの表示をするようにしたので色を気にしないようにすることになりました
			if (link_info.ConnectType == (int)DrawTopologyLinkInfo.CONNECT_TYPE.SET_UP)
			{
				return "blue";
			}
			switch (link_info.GetPhyRateIndex(PhyRateType))
			{
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_OK_PLC_OK:
					return "darkgreen";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_OK_PLC_NG:
					return "gold";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_NG_PLC_OK:
					return "darkorange";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_NG_PLC_NG:
					return "red";
				//Master-Masterなど疎通に関係しないLinkはBlackで表示
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.LONELY:
					return "black";
				default:
					return "black";
			}
		}
		/// <summary>
		/// Same colour scheme as edges, but based on the node's own SuccessRateIdx. Callers in this
		/// class never pass connect_type, so the default of 1 is what gets compared with SET_UP.
		/// </summary>
		protected string GetNodeLineColorName(DrawTopologyMacInfo mac_info, int connect_type = 1)
		{
			if (mac_info.IsGet == false)
			{
				return "black";
			}
			//限定的なFIから接続されているノード
			//枯れ木のマークの表示をするようにしたので色を気にしないようにすることになりました
			if (connect_type
				== (int)DrawTopologyLinkInfo.CONNECT_TYPE.SET_UP)
			{
				return "blue";
			}
			switch (mac_info.SuccessRateIdx)
			{
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_OK_PLC_OK:
					return "darkgreen";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_OK_PLC_NG:
					return "gold";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_NG_PLC_OK:
					return "darkorange";
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.REP_NG_PLC_NG:
					return "red";
				//Master-Masterなど疎通に関係しないLinkはBlackで表示
				case (int)DrawTopologyMacInfo.SUCCESS_RATE.LONELY:
					return "black";
				default:
					return "black";
			}
			
		}
		/// <summary>
		/// White means the node answered. Palegoldenrod means only the link rate is known. Gray
		/// means neither.
		/// </summary>
		protected string GetNodeColorName(DrawTopologyMacInfo mac_info, bool IsGet_phy_rate)
		{
			if(mac_info.IsGet)
			{
				return "white";
			}
			if (IsGet_phy_rate)
			{
				return "palegoldenrod";
			}
			else
			{
				return "gray";
			}
		}
		/// <summary>
		/// Prefers the end that is not a master, checking From first. When both ends are masters,
		/// FromMac is returned.
		/// </summary>
		protected DrawTopologyMacInfo GetTerminalMacInfo(DrawTopologyLinkInfo link_info)
		{
			if (link_info.FromMac.IsMaster() == false)
			{
				return link_info.FromMac;
			}
			if (link_info.DstMac.IsMaster() == false)
			{
				return link_info.DstMac;
			}
			return link_info.FromMac;
		}
		protected string GetFooter()
		{
			return "}";
		}
		/// <summary>
		/// Scales layout units to image pixels and flips Y, because Graphviz Y grows upward and
		/// image Y grows downward. For example, PosSize 400×200 with an 800×400 image maps (100,50)
		/// to (200,300). It returns false only when the image must be loaded but the file is
		/// missing. An empty PosSize gives infinite or NaN results, not an exception.
		/// </summary>
		public bool PositionInterporaration(double x, double y, out double ix, out double iy)
		{
			double factoryWidth;
			double factoryHeight;
			if (BmpSize.IsEmpty && BmpPath != string.Empty)
			{
				if (ObjFile.FileExists(BmpPath) == true)
				{
					// Backslashes become the platform separator so the stored path also opens
					// outside Windows.
					using (Bitmap img = new Bitmap(BmpPath.Replace('\\', System.IO.Path.DirectorySeparatorChar)))
					{
						BmpSize = new Size(img.Size.Width, img.Size.Height);
					}
				}
				else
				{
					BmpSize = Size.Empty;
					ix = iy = 0;
					return false;
				}
			}
			
			factoryWidth = (double)(BmpSize.Width) / (double)(PosSize.Width);
			factoryHeight = (double)(BmpSize.Height) / (double)(PosSize.Height);
				
			ix = (x * factoryWidth);
			iy = (PosSize.Height - y) * factoryHeight;
			return true;
		}
		/// <summary>
		/// name must be the MAC-address label used as the DOT id. If no positions are cached yet,
		/// it runs the layout engine synchronously. Empty name, unknown node or missing image all
		/// give (0,0).
		/// </summary>
		public PointF GetNodePos(string name)
		{
			if (name == string.Empty)
			{
				return PointF.Empty;
			}
			if (dictNodePos.Count == 0)
			{
				Dot2Pos(DotPath, TopologyMapPosition);
			}
			
			if (dictNodePos.Keys.Contains(name) == true)
			{
				double x, y;
				if(!PositionInterporaration(
									Convert.ToDouble(dictNodePos[name].X),
									Convert.ToDouble(dictNodePos[name].Y), 
									out x, out y)){
					return Point.Empty;
				}
				return new PointF((float)x, (float)y);
			}
			else
			{
				return PointF.Empty;
			}
		}
		/// <summary>
		/// Returns the node nearest to p by squared pixel distance, and only if it is strictly
		/// inside width²+height². With width 20 and height 10 the limit is 500, so an offset of
		/// (15,10) at 325 is accepted and (20,10) at 500 is not. Returns "" when nothing qualifies.
		/// </summary>
		public string GetMacFromPosition(Point p, int width, int height, float[] elements)
		{
			string ret = "";
			double tx, ty;
			int tdx, tdy, tlen;
			int len2 = width * width + height * height;

			foreach(var val in dictNodePos)
			{
				PositionInterporaration(val.Value.X, val.Value.Y, out tx, out ty);

				tdx = (int)(p.X - tx);
				tdy = (int)(p.Y - ty);
				tlen = tdx * tdx + tdy * tdy;
				if (len2 > tlen)
				{
					len2 = tlen;
					ret = val.Key;
				}
			}
			return ret;
		}

		/// <summary>
		/// Runs the layout again through Dot2LinePos on every call. Each edge half counts as a
		/// straight line from its first to last point. A half is skipped unless p lies in its box
		/// widened by pn pixels, which is 5, or 5×elements[0] rounded when elements[0] exceeds 1
		/// (2.0 gives 10). elements must have at least one entry. The best half below width×height
		/// wins, and a distance under 3 wins at once.
		/// </summary>
		public void GetMacFromPosition(Point p, int width, int height,
		                              float[] elements, out string fromMac, out string destMac)
		{
			string retFrom = "";
			string retDest = "";

			double xfrom, xdest, yfrom, ydest, dist;
			int pn = (elements[0] > 1.0f) ? (int)(5 * elements[0] + 0.5) : 5;

			List<LinePosition> lst = Dot2LinePos(DotPath, TopologyMapPosition);

			//選択用なので幅は不要だが、円で選択させるのもいやだなぁ…
			double dst = width * height;
			
			foreach(var lp in lst)
			{
				PositionInterporaration(lp.S.X, lp.S.Y, out xfrom, out yfrom);
				PositionInterporaration(lp.E.X, lp.E.Y, out xdest, out ydest);
				
				double wkxfrom, wkxdest, wkyfrom, wkydest;
				if (xfrom <= xdest) {
					wkxfrom = xfrom;
					wkxdest = xdest;
				}else{
					wkxdest = xfrom;
					wkxfrom = xdest;
				}
				if(p.X < wkxfrom - pn || p.X > wkxdest + pn) {
					continue;
				}

				if (yfrom <= ydest) {
					wkyfrom = yfrom;
					wkydest = ydest;
				}else{
					wkydest = yfrom;
					wkyfrom = ydest;
				}
				if(p.Y < wkyfrom - pn || p.Y > wkydest + pn) {
					continue;
				}

				//垂直
				if ((int)xdest == (int)xfrom) {
					dist = Math.Abs(xfrom - p.X);
				}else{
					//傾き k
					double k = (ydest - yfrom) / (xdest - xfrom);
					//切片 y -k x
					double c = yfrom - k * xfrom;
					
					// This is the vertical offset from the line, not the perpendicular distance.
					// For S(0,0), E(100,50) and a click at (40,25): k=0.5, c=0, dist=|20−25|=5.
					dist = Math.Abs(k * p.X + c - p.Y);
				}
				
				// A close enough hit stops the scan. Later halves are not checked even if they are
				// closer.
				if (dist < 3) {
					retFrom = lp.fromMac;
					retDest = lp.destMac;
					break;
				}else if(dist < dst){
					retFrom = lp.fromMac;
					retDest = lp.destMac;
					dst = dist;
				}
			}
			fromMac = retFrom;
			destMac = retDest;
		}
	}
}
