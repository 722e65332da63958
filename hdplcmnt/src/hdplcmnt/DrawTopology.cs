/*
 * Acts as a facade over four helpers: topology data, an image creator, a graphic viewer that
 * handles zoom and panning, and a tree view. The constructor links them and builds dot and image
 * file paths from the two FileAccesser file names. ChangePath and SetImageType rebuild those paths
 * and push them again to the creator and the viewer. Draw clears the viewer, has the creator build
 * the image and then has the viewer show it. RequiresUpdating and EnableUpdating let callers ask
 * whether the data needs rebuilding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace hdplcmnt
{
	public class DrawTopology : IDisposable
	{
		protected FileAccesser ObjFileAccesser;
		protected FileAccesser ObjFileAccesserNeighbor;


		protected DrawTopologyData ObjDrawTopologyData;
		protected DrawTopologyBMPCreator ObjDrawTopologyBMPCreator;
		protected DrawTopologyGraphic ObjDrawTopologyGraphic;
		protected DrawTopologyTreeView ObjDrawTopologyTreeView;

		/// <summary>
		/// Set by NotifyUpdate while updating is enabled, and by DataCreate when the data build
		/// returns false. A successful build clears it.
		/// </summary>
		protected bool RequiresUpdating;
		protected bool EnableUpdating = true;

		protected string ImageType = "";
		// 値は DrawTopologyMacInfo.Type (端末の Mode) と比較する
		public enum MAC_TYPE { HOST = 0, MASTER = 1, ENDDEVICE = 2, REPEATER = 3 }
		public enum LABEL_TYPE { MAC_ADDR,
								 MACHINE_NAME,
								 SIMPLE_NAME };

		public DrawTopology()
		{
			ObjFileAccesser = new FileAccesser();
			ObjFileAccesser.SetFileName("topology.dot");
			ObjFileAccesserNeighbor = new FileAccesser();
			ObjFileAccesserNeighbor.SetFileName("neighbor_topology.dot");

			ObjDrawTopologyData = new DrawTopologyData();
			ObjDrawTopologyBMPCreator = new DrawTopologyBMPCreator();
			ObjDrawTopologyGraphic = new DrawTopologyGraphic();
			ObjDrawTopologyTreeView = new DrawTopologyTreeView();

			// This must run after the helpers exist, because it also hands the image paths to the
			// creator and the viewer. "png" turns topology.dot into topology.png.
			SetImageType("png");

			ObjDrawTopologyBMPCreator.NotifyDrawTopologyData(ObjDrawTopologyData);
			ObjDrawTopologyBMPCreator.NotifyDrawTopologyTreeView(ObjDrawTopologyTreeView);
			// Both dot paths use ObjFileAccesser's directory. Only the file name comes from the
			// neighbor accesser.
			ObjDrawTopologyBMPCreator.SetDotPath(GetDotPath(), GetNeighborDotPath());
			ObjDrawTopologyBMPCreator.SetBmpPath(GetImagePath(), GetNeighborImagePath());

			ObjDrawTopologyGraphic.SetBmpPath(GetImagePath());

			ObjDrawTopologyTreeView.NotifyTopologyData(ObjDrawTopologyData);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Each helper is disposed only when disposing is true, but its reference is set to null
		/// either way. A repeated call therefore finds nulls and does nothing. The data and tree
		/// view helpers are not disposed here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (ObjDrawTopologyGraphic != null)
			{
				if (disposing)
				{
					ObjDrawTopologyGraphic.Dispose();
				}
				ObjDrawTopologyGraphic = null;
			}
			if (ObjFileAccesser != null)
			{
				if (disposing)
				{
					ObjFileAccesser.Dispose();
				}
				ObjFileAccesser = null;
			}
			if (ObjFileAccesserNeighbor != null)
			{
				if (disposing)
				{
					ObjFileAccesserNeighbor.Dispose();
				}
				ObjFileAccesserNeighbor = null;
			}
			if (ObjDrawTopologyBMPCreator != null)
			{
				if (disposing)
				{
					ObjDrawTopologyBMPCreator.Dispose();
				}
				ObjDrawTopologyBMPCreator = null;
			}
		}

		~DrawTopology()
		{
			Dispose(false);
		}

		public void ChangePath(string path)
		{
			// The new directory must be set before the paths below are rebuilt. The neighbor
			// accesser's path is not changed, yet the neighbor paths still follow because they
			// read ObjFileAccesser's directory.
			ObjFileAccesser.SetPath(path);
			ObjDrawTopologyBMPCreator.ChangePath(path);
			ObjDrawTopologyBMPCreator.SetDotPath(GetDotPath(), GetNeighborDotPath());
			ObjDrawTopologyBMPCreator.SetBmpPath(GetImagePath(), GetNeighborImagePath());
			ObjDrawTopologyGraphic.ChangePath(path);
			ObjDrawTopologyGraphic.SetBmpPath(GetImagePath());
		}

		public void SetBackGroundPath(string bgpath)
		{
			ObjDrawTopologyGraphic.SetBackGroundBmpPath(bgpath);
		}

		public void Init()
		{
			ObjDrawTopologyData.SetLabelType(LABEL_TYPE.SIMPLE_NAME);
			ObjDrawTopologyGraphic.Initial();
		}

		public void SetPhyRateLevel(int[] phy_rate_level)
		{
			ObjDrawTopologyData.SetPhyRateLevel(phy_rate_level);
		}

		public void SetSuccessRateLevel(int[] success_rate_level)
		{
			ObjDrawTopologyData.SetSuccessRateLevel(success_rate_level);
		}
		public void SetUseSendPHYRate(bool is_use)
		{
			ObjDrawTopologyBMPCreator.SetUseSendPHYRate(is_use);
		}

		public void Start()
		{
			ObjDrawTopologyGraphic.Start();
		}

		public void DataCreate()
		{
			// Create's result is inverted: a failed build leaves an update pending and a
			// successful one clears it.
			RequiresUpdating = !ObjDrawTopologyData.Create();
		}

		public List<List<DrawTopologyLinkInfo>> GetTopologyDataLinklist()
		{
			return ObjDrawTopologyData.LinkList;
		}

		public void SetTopologyDataHop(string mac, int hop)
		{
			// リストを総なめしてリンク情報を書き換えていく。
			// ホップ数が未知な場合は-1が入ってるのでそれを書き換えるだけで対応可能。
			foreach (List<DrawTopologyLinkInfo> linklist in ObjDrawTopologyData.LinkList)
			{
				foreach (DrawTopologyLinkInfo hlinfo in linklist)
				{
					// The destination endpoint is checked first, so a link whose two endpoints
					// both match only gets its destination hop updated. The MAC comparison is an
					// exact, case-sensitive string match.
					if (hlinfo.DstMac.Mac == mac)
						hlinfo.DstMac.Hop = hop;
					else if (hlinfo.FromMac.Mac == mac)
						hlinfo.FromMac.Hop = hop;
				}
			}
		}

		public void Draw(bool isMapposition, bool isDrawNeighbor, bool isRouteCost, TopologyPosition tp, bool doDraw)
		{
			// After Dispose the viewer is null, so drawing does nothing.
			if (ObjDrawTopologyGraphic == null)
				return;

			ObjDrawTopologyTreeView.SuspendLayout();

			ObjDrawTopologyGraphic.Clear();
			// The creator is told whether the viewer has a background image, and the viewer draws
			// only after the creator has built the image.
			ObjDrawTopologyBMPCreator.Create(isMapposition, isDrawNeighbor, tp, ObjDrawTopologyGraphic.IsBackGround(), isRouteCost);
			ObjDrawTopologyGraphic.Draw(doDraw);

			ObjDrawTopologyTreeView.ResumeLayout();
		}
		public void SetTreeView()
		{
			ObjDrawTopologyTreeView.SuspendLayout();
			ObjDrawTopologyTreeView.Create();
			ObjDrawTopologyTreeView.ResumeLayout();
		}

		public void SetTreeViewItemChecked(List<string> maclist, bool checkState)
		{
			ObjDrawTopologyTreeView.SetTreeViewItemCheck(maclist, checkState);
		}

		public List<string> GetTreeViewCheckedMac()
        {
			return ObjDrawTopologyTreeView.GetCheckedMacList(true);
        }

		public int GetTreeViewCheckedMacCount()
		{
			return ObjDrawTopologyTreeView.GetCheckedMacListCount(true);
		}

		public void SetCanvasSize(int width, int height)
		{
			ObjDrawTopologyGraphic.SetCanvasSize(width, height);
		}

		public void MoveStart(MouseEventArgs e)
		{
			ObjDrawTopologyGraphic.MoveStart(e);
		}

		public void Move(MouseEventArgs e)
		{
			ObjDrawTopologyGraphic.Move(e);
		}

		public void Move(PointF p)
		{
			ObjDrawTopologyGraphic.Move(p);
		}

		public void MoveEnd(MouseEventArgs e)
		{
			ObjDrawTopologyGraphic.MoveEnd(e);
		}

		public void UpdateZoom(MouseEventArgs e)
		{
			ObjDrawTopologyGraphic.UpdateZoom(e);
		}

		public void UpdateZoom(bool is_zoom)
		{
			ObjDrawTopologyGraphic.UpdateZoom(is_zoom);
		}

		public void UpdateZoom(bool is_zoom, float ratio)
		{
			ObjDrawTopologyGraphic.UpdateZoom(is_zoom, ratio, true);
		}

		public void UpdateZoom(float ratio)
		{
			// The zoom scale is reset first, so ratio is applied to the reset scale.
			ObjDrawTopologyGraphic.ZoomScaleReset();
			ObjDrawTopologyGraphic.UpdateZoom(ratio, true);
		}
		public float CurrentZoomValue { get { return ObjDrawTopologyGraphic.CurrentZoomValue; } }

		public void SetZoomType(DrawTopologyGraphic.ZOOM_TYPE zoomtype)
		{
			ObjDrawTopologyGraphic.SetZoomType(zoomtype);
		}

		public DrawTopologyGraphic.ZOOM_TYPE GetZoomType()
		{
			return ObjDrawTopologyGraphic.GetZoomType();
		}

		public void ResetImage(bool isDoDraw)
		{
			ObjDrawTopologyGraphic.ResetImage(isDoDraw);
		}

		public void TopologyClickPointEnlarge(int x, int y, bool isEnlarge)
		{
			ObjDrawTopologyGraphic.TopologyClickPointEnlarge(x, y, isEnlarge);
		}

		public string GetMacFromPosition(Point p)
		{
			int width = 0;
			int height = 0;
			float[] matrix = null;

			// The clicked point is converted to original image coordinates, and the bitmap size
			// and transform matrix are passed on, so the creator can hit-test in image space.
			ObjDrawTopologyGraphic.GetBitmapMetrix(out width, out height, out matrix);
			return ObjDrawTopologyBMPCreator.GetMacFromPosition(ObjDrawTopologyGraphic.PointToOriginal(p),
											   width, height, matrix);
		}

		public void GetMacFromPosition(Point p, out string fromMac, out string destMac)
		{
			int width = 0;
			int height = 0;
			float[] matrix = null;

			ObjDrawTopologyGraphic.GetBitmapMetrix(out width, out height, out matrix);
			ObjDrawTopologyBMPCreator.GetMacFromPosition(ObjDrawTopologyGraphic.PointToOriginal(p),
											   width, height, matrix, out fromMac, out destMac);
		}


		public void NeighborTopologyDraw(string mac, bool isRouteCost)
		{
			ObjDrawTopologyBMPCreator.CreateNeighbor(mac, isRouteCost);
		}

		public void TopologyClickPointEnlargeRestore()
		{
			ObjDrawTopologyGraphic.TopologyClickPointEnlargeRestore();
		}

		public void ResetDefaultDrawParam()
		{
			ObjDrawTopologyGraphic.ResetDefaultDrawParam();
		}

		public void SetToDefaultDrawParam()
		{
			ObjDrawTopologyGraphic.SetToDefaultDrawParam();
		}

		public void GetDefaultDrawParam(ref float[] mat, ref float[] bgmat)
		{
			ObjDrawTopologyGraphic.GetDefaultDrawParam(ref mat, ref bgmat);
		}

		public void GetBitmapMetrix(out int width, out int height, out float[] element)
		{
			ObjDrawTopologyGraphic.GetBitmapMetrix(out width, out height, out element);
		}

		public void GetBackGroundMetrix(out int width, out int height, out float[] element)
		{
			ObjDrawTopologyGraphic.GetBackGroundMetrix(out width, out height, out element);
		}

		public void SetDefaultDrawParam(float[] mat, float[] bgmat)
		{
			ObjDrawTopologyGraphic.SetDefaultDrawParam(mat, bgmat);
		}

		public List<SQLITE_ACCESS.SQLiteDataItemLink> GetLinkList()
		{
			return ObjDrawTopologyData.GetLinkList();
		}

		public void NotifySQLiteManager(SQLITE_MANAGER.SQLiteManager obj)
		{
			ObjDrawTopologyData.NotifySQLiteManager(obj);
		}

		public void NotifyStartupPath(string startup_path)
		{
			ObjDrawTopologyBMPCreator.NotifyStartupPath(startup_path);
		}
		public void NotifyTreeView(TreeView obj)
		{
			ObjDrawTopologyTreeView.NotifyTreeView(obj);
		}

		public void NotifyPictureBox(PictureBox obj)
		{
			ObjDrawTopologyGraphic.NotifyPictureBox(obj);
		}

		public void NotifyStatusLabel(Label obj)
		{
			ObjDrawTopologyGraphic.NotifyStatusLabel(obj);
			ObjDrawTopologyBMPCreator.NotifyStatusLabel(obj);
		}

		public void SetLabelType(LABEL_TYPE label_type)
		{
			ObjDrawTopologyData.SetLabelType(label_type);
		}

		public LABEL_TYPE GetLabelType()
		{
			return ObjDrawTopologyData.GetLabelType();
		}

		public string LabelToMac(string label)
		{
			return ObjDrawTopologyTreeView.LabelToMac(label);
		}

		// CMSR0-129 CMSRv3.00.03 高優先ルートコスト表示対応 -s
		public string GetLinkupperHighPriority(string mac)
		{
			return ObjDrawTopologyTreeView.GetLinkupperHighPriority(mac);
		}
		// CMSR0-129 CMSRv3.00.03 高優先ルートコスト表示対応 -e

		public string GetBeforeMacAddr(string mac)
		{
			return ObjDrawTopologyTreeView.GetBeforeMacAddr(mac);
		}

		public List<string> GetSameNetworkMacList(string from_mac)
		{
			return ObjDrawTopologyTreeView.GetSameNetworkMacList(from_mac);
		}

		public List<string> GetDstMacLabelList(List<string> mac_list)
		{
			return ObjDrawTopologyTreeView.GetDstMacLabelList(mac_list);
		}

		public string GetDstMacLabel(string dstmac)
		{
			return ObjDrawTopologyTreeView.GetDstMacLabel(dstmac);
		}

		public void NotifyUpdate()
		{
			// Calls made while updating is suspended are dropped and are not remembered for later.
			if (EnableUpdating)
				RequiresUpdating = true;
		}

		public bool IsNeedUpdate()
		{
			return (RequiresUpdating == true);
		}

		public void SuspendUpdate()
		{
			// A flag that is already set stays set, so IsNeedUpdate can still return true.
			EnableUpdating = false;
		}
		public void ResumeUpdate()
		{
			EnableUpdating = true;
		}

		#region G_007_提案(2015-10-23) Add
		public void AutoFitting(PointF p1, PointF p2, int ps_x, int ps_y, int pe_x, int pe_y)
		{
			ObjDrawTopologyGraphic.AutoFittingToBack(p1, p2, ps_x, ps_y, pe_x, pe_y);
		}
		#endregion G_007_提案 Add

		protected string GetDotPath()
		{
			return ObjFileAccesser.GetFilePath() + "\\" + ObjFileAccesser.GetFileName();
		}

		protected string GetNeighborDotPath()
		{
			// For example, a directory C:\work gives C:\work\neighbor_topology.dot.
			return ObjFileAccesser.GetFilePath() + "\\" + ObjFileAccesserNeighbor.GetFileName();
		}
		public string GetBmpPath()
		{
			return GetImagePath();
		}

		public string GetNeigbhrBmpPath()
		{
			return GetNeighborImagePath();
		}

		public void SetImageType(string type)
		{
			ImageType = type;

			string new_path = GetImagePath();

			ObjDrawTopologyBMPCreator.SetImageType(type);
			ObjDrawTopologyBMPCreator.SetBmpPath(new_path, GetNeighborImagePath());

			ObjDrawTopologyGraphic.SetBmpPath(new_path);
		}

		public string GetImageType()
		{
			return ImageType;
		}

		public void Save(string path, string type)
		{
			ObjDrawTopologyGraphic.SaveBitmap(path, type);
		}

		public string GetTreeViewSelectedMac()
		{
			return ObjDrawTopologyTreeView.GetSelectedMac();
		}

		public PointF GetNodePosition(string name)
		{
			return ObjDrawTopologyBMPCreator.GetNodePos(name);
		}

		protected string GetImagePath()
		{
			// With the default name and type "png" this yields directory\topology.png.
			return ObjFileAccesser.GetFilePath() + "\\" + ObjFileAccesser.GetFileName().Replace(".dot", "." + ImageType);
		}

		protected string GetNeighborImagePath()
		{
			// This is derived from ObjFileAccesser's name, not the neighbor accesser's name:
			// topology.dot becomes neighbortopology.dot and then neighbortopology.png, while the
			// neighbor dot file is neighbor_topology.dot.
			return ObjFileAccesser.GetFilePath() + "\\" + ObjFileAccesser.GetFileName().Replace("topology", "neighbortopology").Replace(".dot", "." + ImageType);
		}
	}
}
