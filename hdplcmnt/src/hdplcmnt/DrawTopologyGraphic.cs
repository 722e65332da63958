/*
 * Draws a topology bitmap, optionally over a background image, into a PictureBox, and pans and
 * zooms the two through separate GDI+ matrices. The caller supplies the PictureBox and image
 * paths, then calls Start. Start loads both bitmaps and creates a 2048x2048 canvas that two
 * Graphics objects share, plus the identity matrices Mat and BackGroundMat. Mouse handlers and
 * zoom or fit calls change Mat, BackGroundMat or both, as Is_zoom selects, and then redraw through
 * DrawImage. Default_Mat and Default_BGMat hold six-element matrix snapshots that callers read and
 * write apart from the live matrices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace hdplcmnt
{
    public class DrawTopologyGraphic : IDisposable
    {
        /// <summary>
        /// Checks whether BmpPath exists and its size. Once Dispose clears it, CreateBitmap does
        /// nothing and NewBitmap returns a blank 2048x2048 bitmap.
        /// </summary>
        protected FileAccesser ObjFile;
        /// <summary>
        /// Topology image, cloned from the loaded file without its rightmost three pixel columns.
        /// Its size drives centring and fitting.
        /// </summary>
        protected Bitmap ObjBitMap;
        protected Bitmap ObjBackGroundBitMap;
        /// <summary>
        /// Set by NotifyPictureBox; Start, Move, zoom, fit and drawing calls all dereference it.
        /// </summary>
        protected PictureBox ObjPictureBox;
        protected string BmpPath = "";
        protected string BackGroundBmpPath = "";
        /// <summary>
        /// ObjGraphics and ObjBackGroundGraphics draw on the same canvas image. Each takes its own
        /// transform, Mat or BackGroundMat, before drawing.
        /// </summary>
        protected Graphics ObjGraphics;
        protected Matrix Mat;
        protected Graphics ObjBackGroundGraphics;
        protected Matrix BackGroundMat;
        protected int Width, Height;
        /// <summary>
        /// Drag state: Move(MouseEventArgs) pans only while this is true.
        /// </summary>
        protected bool IsMove = false;
        /// <summary>
        /// Last mouse position, so each mouse event pans only by the distance moved since the
        /// previous one.
        /// </summary>
        protected Point OldPoint;
        /// <summary>
        /// Pointer icon copied from resources and drawn in topology coordinates, so it scales with
        /// Mat.
        /// </summary>
        protected Bitmap topology_point;
        /// <summary>
        /// Top-left corner where the pointer icon was last drawn. PointF.Empty means no pointer, so
        /// a pin at exactly (0,0) also counts as none. Redraws without a pin repeat the old one
        /// until Clear or ResetDrawParam empties it.
        /// </summary>
        protected PointF OldPin = PointF.Empty;
        protected Label ObjLabelStatus;
        /// <summary>
        /// Chooses which matrices pan, zoom, centre and reset change: TOPOLOGY changes Mat only,
        /// BACKGROUND changes BackGroundMat only, and TOPOLOGY_AND_BACKGOUNRD changes both.
        /// </summary>
        protected ZOOM_TYPE Is_zoom = ZOOM_TYPE.TOPOLOGY;
        /// <summary>
        /// Matrices captured on the first TopologyClickPointEnlarge. While Save_Mat is non-null,
        /// further enlargements keep that first state, and TopologyClickPointEnlargeRestore returns
        /// to it.
        /// </summary>
        protected Matrix Save_Mat, Save_BGMat;
        /// <summary>
        /// Six values in Matrix.Elements order (m11, m12, m21, m22, dx, dy). They start as
        /// identity.
        /// </summary>
        protected float[] Default_Mat = { 1, 0, 0, 1, 0, 0 };
        protected float[] Default_BGMat = { 1, 0, 0, 1, 0, 0 };
        /// <summary>
        /// Bounds on the x scale factor, Elements[0], applied by UpdateZoom(float,bool),
        /// FitToCanvas, TopologyClickPointEnlarge and SetDefaultDrawParam.
        /// </summary>
        readonly float MAX_SCALE = 3.0f;
        readonly float MIN_SCALE = 0.01f;

        public enum ZOOM_TYPE
        {
            TOPOLOGY,
            BACKGROUND,
            TOPOLOGY_AND_BACKGOUNRD
        }

        public DrawTopologyGraphic()
        {
            ObjFile = new FileAccesser();
            var asm = Assembly.GetExecutingAssembly();
            topology_point = new Bitmap(Properties.Resources.topology_pointer);
        }
        /// <summary>
        /// Passes false, so nothing is disposed here; references are only cleared.
        /// </summary>
        ~DrawTopologyGraphic()
        {
            Dispose(false);
        }
        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
            // Disposes every held resource through Dispose(true).
            Dispose(true);
        }
        /// <summary>
        /// Each resource is disposed only when disposing is true, and its field is set to null
        /// either way. A second call therefore finds nulls and does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (topology_point != null)
            {
                if (disposing)
                {
                    topology_point.Dispose();
                }
                topology_point = null;
            }
            if (ObjFile != null)
            {
                if (disposing)
                {
                    ObjFile.Dispose();
                }
                ObjFile = null;
            }
            if (Mat != null)
            {
                if (disposing)
                {
                    Mat.Dispose();
                }
                Mat = null;
            }
            if (BackGroundMat != null)
            {
                if (disposing)
                {
                    BackGroundMat.Dispose();
                }
                BackGroundMat = null;
            }
            if (ObjBitMap != null)
            {
                if (disposing)
                {
                    ObjBitMap.Dispose();
                }
                ObjBitMap = null;
            }
            if (ObjBackGroundBitMap != null)
            {
                if (disposing)
                {
                    ObjBackGroundBitMap.Dispose();
                }
                ObjBackGroundBitMap = null;
            }
        }
        /// <summary>
        /// Has no effect after Dispose has cleared ObjFile.
        /// </summary>
        public void ChangePath(string path)
        {
            if (ObjFile != null)
            {
                ObjFile.SetPath(path);
            }
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Initial()
        {
        }
        /// <summary>
        /// グラフィックハンドラの作成
        /// </summary>
        public void Start()
        {
            // Loads the background before the topology. CreateGraphics then makes fresh identity
            // matrices, so calling Start again drops any pan or zoom.
            CreateBackGroundBitMap();
            CreateBitmap();
            CreateGraphics();
        }
        /// <summary>
        /// PictureBoxのSizeを設定
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetCanvasSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
        /// <summary>
        /// ビットマップと関連リソースの破棄
        /// </summary>
        public void Clear()
        {
            // Keeps the matrices and canvas. DrawImage returns early until Draw or Start loads
            // ObjBitMap again.
            if (ObjBitMap != null)
            {
                ObjBitMap.Dispose();
                ObjBitMap = null;
            }
            if (ObjBackGroundBitMap != null)
            {
                ObjBackGroundBitMap.Dispose();
                ObjBackGroundBitMap = null;
            }
            OldPin = PointF.Empty;
        }
        /// <summary>
        /// ビットマップ画像を一時的にメモリに保存する
        /// </summary>
        public void Draw(bool doDraw)
        {
            // Reloads both bitmaps from the current paths and leaves the matrices alone, so the
            // present pan and zoom apply to the new images.
            CreateBackGroundBitMap();
            CreateBitmap();
            if (doDraw)
            {
                DrawImage();
            }
        }
        /// <summary>
        /// 画像の移動の開始の処理
        /// </summary>
        /// <param name="e"></param>
        public void MoveStart(MouseEventArgs e)
        {
            //他コントロールからフォーカスを奪って右クリックメニューが表示されないようにする
            ObjPictureBox.Focus();
            // Records the drag anchor in PictureBox client pixels.
            OldPoint.X = e.X;
            OldPoint.Y = e.Y;
            IsMove = true;
        }
        /// <summary>
        /// 画像の移動
        /// </summary>
        /// <param name="p">現在表示するべきランドマークの座標</param>
        public void Move(PointF p)
        {
            // Keeps the landmark p on screen. With a background, p is moved just inside a margin
            // of one tenth of the box. Without one, p is centred.
            if (Mat == null)
            {
                return;
            }
            // Example for a 500-pixel-wide box: limit is 50. A landmark mapped to x 20 gives movex
            // 30, moving it to 50. One mapped to x 470 gives movex -20, moving it to 450.
            int limit = ObjPictureBox.Width / 10;
            int limit2 = ObjPictureBox.Height / 10;
            // Screen position of p under Mat's scale and offset. Rotation and shear terms are not
            // used.
            float cx = p.X * Mat.Elements[0] + Mat.OffsetX;
            float cy = p.Y * Mat.Elements[3] + Mat.OffsetY;
            float movex = 0;
            float movey = 0;
            if (ObjBackGroundBitMap != null)
            {
                if (cx < limit)
                {
                    movex = limit - cx;
                }
                else if (cx > ObjPictureBox.Width - limit)
                {
                    movex = (ObjPictureBox.Width - limit) - cx;
                }
                if (cy < limit2)
                {
                    movey = limit2 - cy;
                }
                else if (cy > ObjPictureBox.Height - limit2)
                {
                    movey = (ObjPictureBox.Height - limit2) - cy;
                }
            }
            else
            {
                // For a 500x400 box, a landmark at screen (100,300) gives a shift of (150,-100),
                // which lands it at (250,200).
                movex = ObjPictureBox.Width / 2 - cx;
                movey = ObjPictureBox.Height / 2 - cy;
            }
            if (movex != 0 || movey != 0)
            {
                if (Is_zoom == ZOOM_TYPE.TOPOLOGY || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
                {
                    // Appending the translation after the scale keeps movex and movey in screen
                    // pixels.
                    Mat.Translate(movex, movey, MatrixOrder.Append);
                }
                if (BackGroundMat != null)
                {
                    if (Is_zoom == ZOOM_TYPE.BACKGROUND || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
                    {
                        BackGroundMat.Translate(movex, movey, MatrixOrder.Append);
                    }
                }
            }
            // Passes p so the pointer icon is drawn there and remembered in OldPin.
            DrawImage(p);
        }
        /// <summary>
        /// 画像の移動
        /// </summary>
        /// <param name="e"></param>
        public void Move(MouseEventArgs e)
        {
            // Only acts between MoveStart and MoveEnd.
            if (Mat == null)
            {
                return;
            }
            if (IsMove)
            {
                // The mouse delta is in screen pixels. Appending it after the scale pans at the
                // same speed at any zoom.
                int dx = e.X - OldPoint.X;
                int dy = e.Y - OldPoint.Y;
                if (Is_zoom == ZOOM_TYPE.TOPOLOGY || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
                {
                    Mat.Translate(dx, dy, MatrixOrder.Append);
                }
                if (BackGroundMat != null)
                {
                    if (Is_zoom == ZOOM_TYPE.BACKGROUND || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
                    {
                        BackGroundMat.Translate(dx, dy, MatrixOrder.Append);
                    }
                }
                DrawImage();
                // Updated after drawing, so the next event measures its delta from this position.
                OldPoint.X = e.X;
                OldPoint.Y = e.Y;
            }
        }

        /// <summary>
        /// Inverts Mat's scale and offset, then truncates to int. Example: with scale 2 and offset
        /// 100, screen x 300 gives (300-100)/2 = 100.
        /// </summary>
        public Point PointToOriginal(Point p)
        {
            var cp = new Point();
            cp.X = (int)((p.X - Mat.OffsetX) / Mat.Elements[0]);
            cp.Y = (int)((p.Y - Mat.OffsetY) / Mat.Elements[3]);
            return cp;
        }
        /// <summary>
        /// 画像の移動の終了の処理
        /// </summary>
        public void MoveEnd(MouseEventArgs e)
        {
            // Ends the drag; later mouse moves no longer pan.
            IsMove = false;
        }

        /// <summary>
        /// 画像の拡大・縮小の処理
        /// </summary>
        /// <param name="e"></param>
        public void UpdateZoom(MouseEventArgs e)
        {
            // A positive wheel delta zooms in by 1.5 and any other delta zooms out by 1/1.5, with
            // a redraw.
            UpdateZoom((e.Delta > 0) ? true : false, 1.5f, true);
        }

        /// <summary>
        /// 画像の拡大・縮小の処理
        /// </summary>
        /// <param name="is_zoom"></param>
        public void UpdateZoom(bool is_zoom)
        {
            // Scales Mat about the box centre: it moves the centre to the origin, scales, and
            // moves it back. The limits are tested against the scale before the step, and Is_zoom
            // is not consulted.
            if (Mat == null)
            {
                return;
            }
            Mat.Translate(-ObjPictureBox.Width / 2, -ObjPictureBox.Height / 2, MatrixOrder.Append);
            if (is_zoom)
            {
                if (Mat.Elements[0] < 3.0)
                {
                    Mat.Scale(1.5f, 1.5f, MatrixOrder.Append);
                }
            }
            else
            {
                if (Mat.Elements[0] > 0.01)
                {
                    Mat.Scale(1.0f / 1.5f, 1.0f / 1.5f, MatrixOrder.Append);
                }
            }
            Mat.Translate(ObjPictureBox.Width / 2, ObjPictureBox.Height / 2, MatrixOrder.Append);
            DrawImage();
        }
        public void UpdateZoom(bool is_zoom, float ratio, bool isDoDraw)
        {
            // Zooming out uses the reciprocal, so ratio 1.5 becomes about 0.667.
            if (is_zoom == false)
            {
                ratio = 1.0f / ratio;
            }
            UpdateZoom(ratio, isDoDraw);
        }
        /// <summary>
        /// Tests the limits for every selected matrix before scaling either one, so a rejected step
        /// changes neither. Example: Mat at 2.5 with ratio 1.5 would reach 3.75, above MAX_SCALE,
        /// so nothing happens.
        /// </summary>
        public void UpdateZoom(float ratio, bool isDoDraw)
        {
            if (Mat == null)
            {
                return;
            }
            if (Is_zoom == ZOOM_TYPE.TOPOLOGY || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
            {
                if (ratio > 1.0)
                {
                    if (Mat.Elements[0] * ratio > MAX_SCALE)
                    {
                        return;
                    }
                }
                else
                {
                    if (Mat.Elements[0] * ratio < MIN_SCALE)
                    {
                        return;
                    }
                }
            }
            if (BackGroundMat != null)
            {
                if (Is_zoom == ZOOM_TYPE.BACKGROUND || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
                {
                    if (ratio > 1.0)
                    {
                        if (BackGroundMat.Elements[0] * ratio > MAX_SCALE)
                        {
                            // Returning here comes before Mat is scaled, so in
                            // TOPOLOGY_AND_BACKGOUNRD mode the two matrices keep the same
                            // relative scale.
                            return;
                        }
                    }
                    else
                    {
                        if (BackGroundMat.Elements[0] * ratio < MIN_SCALE)
                        {
                            return;
                        }
                    }
                    BackGroundMat.Scale(ratio, ratio, MatrixOrder.Append);
                }
            }
            if (Is_zoom == ZOOM_TYPE.TOPOLOGY || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
            {
                Mat.Scale(ratio, ratio, MatrixOrder.Append);
            }
            if (ObjBitMap != null)
            {
                // Scaling was about the origin; this puts the topology back in the middle of the
                // box, so the zoom keeps the image centred rather than following the mouse.
                MoveToCenter(ObjBitMap.Width, ObjBitMap.Height);
            }

            if (isDoDraw)
            {
                DrawImage();
            }
        }
        /// <summary>
        /// Sets the scale of the selected matrices back to 1 and keeps their current offsets. It
        /// does not redraw.
        /// </summary>
        public void ZoomScaleReset()
        {
            float cx, cy;
            if (Is_zoom == ZOOM_TYPE.TOPOLOGY || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
            {
                cx = Mat.OffsetX;
                cy = Mat.OffsetY;
                Mat.Reset();
                Mat.Translate(cx, cy, MatrixOrder.Append);
            }
            if (BackGroundMat != null)
            {
                if (Is_zoom == ZOOM_TYPE.BACKGROUND || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
                {
                    cx = BackGroundMat.OffsetX;
                    cy = BackGroundMat.OffsetY;
                    BackGroundMat.Reset();
                    BackGroundMat.Translate(cx, cy, MatrixOrder.Append);
                }
            }
        }
        /// <summary>
        /// Returns the x scale of BackGroundMat in BACKGROUND mode and of Mat otherwise, including
        /// the combined mode, or 1.0 when that matrix is null.
        /// </summary>
        public float CurrentZoomValue
        {
            get
            {
                if (Is_zoom == ZOOM_TYPE.BACKGROUND)
                {
                    if (BackGroundMat == null)
                    {
                        return 1.0f;
                    }
                    else
                    {
                        return BackGroundMat.Elements[0];
                    }
                }
                else
                {
                    if (Mat == null)
                    {
                        return 1.0f;
                    }
                    else
                    {
                        return Mat.Elements[0];
                    }
                }
            }
        }
        /// <summary>
        /// Picks the smaller of the box/bitmap width and height ratios, the scale at which the
        /// whole topology fits. Example: a 800x600 box and a 2045x2048 bitmap give 0.391 and 0.293,
        /// so 0.293.
        /// </summary>
        public void FitToCanvas(bool isDoDraw)
        {
            if (ObjBitMap == null || ObjPictureBox == null)
            {
                return;
            }
            float currentratio = 1.0f;
            if (Is_zoom != ZOOM_TYPE.BACKGROUND)
            {
                // The ratio acts as a factor on the current scale, so it gives an exact fit from
                // scale 1, as ResetImage arranges. In BACKGROUND mode the ratio stays 1, so only
                // the background is recentred.
                float cw = (float)ObjPictureBox.Width / (float)ObjBitMap.Width;
                float ch = (float)ObjPictureBox.Height / (float)ObjBitMap.Height;
                if (cw < ch)
                {
                    currentratio = cw;
                }
                else
                {
                    currentratio = ch;
                }
            }
            if (currentratio > 1.0f)
            {
                if (currentratio > MAX_SCALE)
                {
                    currentratio = MAX_SCALE;
                }
                UpdateZoom(true, currentratio, isDoDraw);
            }
            else
            {
                if (currentratio < MIN_SCALE)
                {
                    currentratio = MIN_SCALE;
                }
                // Passing the reciprocal with false flips it back: 0.293 becomes 3.41 and then
                // 0.293 again inside UpdateZoom.
                UpdateZoom(false, 1.0f / currentratio, isDoDraw);
            }
        }
        /// <summary>
        /// Doubles or halves Mat's x scale, clamped to the limits, and moves the clicked screen
        /// point (x,y) to the box centre. The background is rescaled by the same relative factor.
        /// </summary>
        public void TopologyClickPointEnlarge(int x, int y, bool isEnlarge)
        {
            if (ObjBitMap == null || ObjPictureBox == null)
            {
                return;
            }
            float currentratio = 1.0f;
            if (isEnlarge)
            {
                currentratio = 2.0f * Mat.Elements[0];
                if (currentratio > MAX_SCALE)
                {
                    currentratio = MAX_SCALE;
                }
            }
            else
            {
                currentratio = Mat.Elements[0] / 2.0f;
                if (currentratio < MIN_SCALE)
                {
                    currentratio = MIN_SCALE;
                }
            }
            // Captures state only on the first enlargement, so the restore goes back to the view
            // before any of them.
            if (Save_Mat == null)
            {
                Save_Mat = Mat.Clone();
                if (BackGroundMat != null)
                {
                    Save_BGMat = BackGroundMat.Clone();
                    // The background matrix keeps its offset and scale for the offset computed
                    // below.
                }
            }
            // (x - OffsetX)/scale is the topology coordinate under the click; multiplied by the
            // new scale it is the new screen distance. Example: scale 1, offset 0, click at 100,
            // box 400 wide, new scale 2 gives cx = -200 + 200 = 0, and topology 100 maps to 200,
            // the centre.
            float cx = -(((float)(x - Mat.OffsetX) * currentratio) / Mat.Elements[0]) + ObjPictureBox.Width / 2;
            float cy = -(((float)(y - Mat.OffsetY) * currentratio) / Mat.Elements[0]) + ObjPictureBox.Height / 2;
            // The background is enlarged by the same factor as the topology, so the two stay aligned.
            float bgratio = currentratio / Mat.Elements[0];
            Mat.Reset();
            Mat.Scale(currentratio, currentratio, MatrixOrder.Append);
            Mat.Translate(cx, cy, MatrixOrder.Append);
            if (BackGroundMat != null)
            {
                cx = -((float)(x - BackGroundMat.OffsetX) * bgratio) + ObjPictureBox.Width / 2;
                cy = -((float)(y - BackGroundMat.OffsetY) * bgratio) + ObjPictureBox.Height / 2;
                float[] bgscale = BackGroundMat.Elements;
                BackGroundMat.Reset();
                BackGroundMat.Scale(bgscale[0] * bgratio, bgscale[3] * bgratio, MatrixOrder.Append);
                BackGroundMat.Translate(cx, cy, MatrixOrder.Append);
            }
            DrawImage();
        }
        /// <summary>
        /// Rebuilds both matrices from the saved x scale, used for both axes, and the saved
        /// offsets. It then clears the snapshots so the next enlargement captures anew.
        /// </summary>
        public void TopologyClickPointEnlargeRestore()
        {
            if (Save_Mat == null)
            {
                return;
            }
            Mat.Reset();
            Mat.Scale(Save_Mat.Elements[0], Save_Mat.Elements[0], MatrixOrder.Append);
            Mat.Translate(Save_Mat.OffsetX, Save_Mat.OffsetY, MatrixOrder.Append);
            if (Save_BGMat != null)
            {
                BackGroundMat.Reset();
                BackGroundMat.Scale(Save_BGMat.Elements[0], Save_BGMat.Elements[0], MatrixOrder.Append);
                BackGroundMat.Translate(Save_BGMat.OffsetX, Save_BGMat.OffsetY, MatrixOrder.Append);
            }
            DrawImage();
            Save_Mat = null;
            Save_BGMat = null;
        }
        public void MoveToCenter(float width,float height)
        {
            // The translation that moves the scaled image's left edge from its current offset to
            // (box width - scaled width)/2. Example: box 800, width 2045, scale 0.293 gives about
            // 599 scaled and a target of 100, so an offset of 30 shifts by 70, truncated to int.
            int cx = (int)(-Mat.OffsetX + (ObjPictureBox.Width - width * Mat.Elements[0]) / 2);
            int cy = (int)(-Mat.OffsetY + (ObjPictureBox.Height - height * Mat.Elements[0]) / 2);
            if (Is_zoom == ZOOM_TYPE.TOPOLOGY || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
            {
                Mat.Translate(cx, cy, MatrixOrder.Append);
            }
            if (ObjBackGroundBitMap != null && BackGroundMat != null)
            {
                if (Is_zoom == ZOOM_TYPE.BACKGROUND || Is_zoom == ZOOM_TYPE.TOPOLOGY_AND_BACKGOUNRD)
                {
                    // The background is centred from its own size and scale, apart from the
                    // topology.
                    cx = (int)(-BackGroundMat.OffsetX + (ObjPictureBox.Width -
                        ObjBackGroundBitMap.Width * BackGroundMat.Elements[0]) / 2);
                    cy = (int)(-BackGroundMat.OffsetY + (ObjPictureBox.Height -
                        ObjBackGroundBitMap.Height * BackGroundMat.Elements[0]) / 2);
                    BackGroundMat.Translate(cx, cy, MatrixOrder.Append);
                }
            }
        }
        public void SetZoomType(ZOOM_TYPE zoomtype)
        {
            Is_zoom = zoomtype;
        }
        public ZOOM_TYPE GetZoomType()
        {
            return Is_zoom;
        }
        //サイズパラメータなどのリセット（レスポンスが悪いので注意する）
        public void ResetImage(bool isDoDraw)
        {
            // Sets the matrices back to identity before fitting, so FitToCanvas starts from scale
            // 1.
            ResetDrawParam();
            FitToCanvas(isDoDraw);
        }

        /// <summary>
        /// Saves ObjBitMap only, not the composed canvas with background or pointer. Only the exact
        /// string "png" selects PNG; any other type writes BMP. Save errors are caught and ignored,
        /// so the caller gets no failure signal.
        /// </summary>
        public void SaveBitmap(string path,string type)
        {
            if (ObjBitMap != null)
            {
                try
                {
                    if (type == "png")
                    {
                        ObjBitMap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    else
                    {
                        ObjBitMap.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 指定した建物内位置を建物画像スクリーンの同じ位置に変換フィット表示を行う
        /// </summary>
        /// <param name="p1">アラインメント1</param>
        /// <param name="p2">アラインメント2</param>
        /// <param name="ps_x">スタートのスクリーン座標x</param>
        /// <param name="ps_y">スタートのスクリーン座標y</param>
        /// <param name="pe_x">エンドのスクリーン座標x</param>
        /// <param name="pe_y">エンドのスクリーン座標y</param>
        public void AutoFittingToBack(PointF p1, PointF p2, int ps_x, int ps_y, int pe_x, int pe_y)
        {
            // Sets BackGroundMat so background pixel (ps_x,ps_y) lands where topology point p1
            // lands under Mat, and the background span ps..pe covers the topology span p1..p2.
            if (ObjBackGroundBitMap == null)
            {
                return;
            }
            float DefDotw, DefDoth, LocDotw, LocDoth;
            double Ratiow, Ratioh;
            float X_s = ps_x, Y_s = ps_y, X_e = pe_x, Y_e = pe_y;

            BackGroundMat.Reset();
            DefDotw = Math.Abs(X_e - X_s);
            DefDoth = Math.Abs(Y_e - Y_s);
            LocDotw = Math.Abs(p2.X - p1.X);
            LocDoth = Math.Abs(p2.Y - p1.Y);
            // Example with an identity Mat: p1 (0,0), p2 (200,100), ps (10,20), pe (110,70) give
            // ratios 200/100 = 2 and 100/50 = 2. The moves are then -20 and -40, and background
            // pixel 10 maps to 10*2 - 20 = 0. Equal start and end screen coordinates divide by
            // zero.
            Ratiow = ((double)(LocDotw / DefDotw)) * Mat.Elements[0];
            Ratioh = ((double)(LocDoth / DefDoth)) * Mat.Elements[3];
            float MapMoveOffset_X = p1.X * Mat.Elements[0] + Mat.OffsetX;
            float MapMoveOffset_Y = p1.Y * Mat.Elements[3] + Mat.OffsetY;
            float MoveX = (float)(MapMoveOffset_X - X_s * Ratiow);
            float MoveY = (float)(MapMoveOffset_Y - Y_s * Ratioh);
            // The scale is appended before the translation, so MoveX and MoveY stay in screen
            // pixels.
            BackGroundMat.Scale((float)Ratiow, (float)Ratioh, MatrixOrder.Append);
            BackGroundMat.Translate(MoveX, MoveY, MatrixOrder.Append);
            // Stores the fitted matrices as the defaults.
            Mat.Elements.CopyTo(Default_Mat, 0);
            BackGroundMat.Elements.CopyTo(Default_BGMat, 0);
            DrawImage();
        }
        /// <summary>
        /// Reloads only when the path changes. An empty path skips loading, so ObjBackGroundBitMap
        /// stays as it was.
        /// </summary>
        public void SetBackGroundBmpPath(string bgpath)
        {
            if (bgpath != BackGroundBmpPath)
            {
                BackGroundBmpPath = bgpath;
                CreateBackGroundBitMap();
            }
        }
        /// <summary>
        /// Uses its own FileAccesser and disposes it at the end. A missing or empty file gives a
        /// blank 2048x2048 background.
        /// </summary>
        public void CreateBackGroundBitMap()
        {
            if (BackGroundBmpPath == "")
            {
                return;
            }
            Rectangle imgrect;
            FileAccesser fa = new FileAccesser();
            if (fa == null)
            {
                return;
            }
            if (ObjBackGroundBitMap != null)
            {
                ObjBackGroundBitMap.Dispose();
            }
            Bitmap temp;
            if (!fa.FileExists(BackGroundBmpPath) ||
                fa.GetFileSize(BackGroundBmpPath) <= 0)
            {
                temp = NewBitmap();
            }
            else
            {
                temp = NewBitmap(BackGroundBmpPath);
            }
            // Keeps all but the rightmost three columns, so a 1024-pixel-wide file becomes 1021.
            // Cloning and then disposing temp releases the source file, which a Bitmap built from
            // a path keeps open.
            imgrect = new Rectangle(0, 0, temp.Width - 3, temp.Height);
            ObjBackGroundBitMap = temp.Clone(imgrect, temp.PixelFormat);
            temp.Dispose();
            fa.Dispose();
        }
        /// <summary>
        /// Sets both default arrays back to identity.
        /// </summary>
        public void ResetDefaultDrawParam()
        {
            for (int i = 0; i < 6; i++)
            {
                Default_Mat[i] = 0;
                Default_BGMat[i] = 0;
            }
            Default_Mat[0] = Default_Mat[3] = 1;
            Default_BGMat[0] = Default_BGMat[3] = 1;
        }
        /// <summary>
        /// Copies the live matrices into the defaults; both matrices must exist.
        /// </summary>
        public void SetToDefaultDrawParam()
        {
            Array.Copy(Mat.Elements, Default_Mat, 6);
            Array.Copy(BackGroundMat.Elements, Default_BGMat, 6);
        }
        /// <summary>
        /// Copies into caller arrays, which need at least six elements.
        /// </summary>
        public void GetDefaultDrawParam(ref float[] mat, ref float[] bgmat)
        {
            for (int i = 0; i < 6; ++i)
            {
                mat[i] = Default_Mat[i];
                bgmat[i] = Default_BGMat[i];
            }

        }
        /// <summary>
        /// Changes the caller's arrays in place before storing them. A scale above MAX_SCALE or
        /// below 0 sets both scales to 1. An offset outside 0..box size sets both offsets to 0.
        /// Example: {4,0,0,4,10,10} becomes {1,0,0,1,10,10}. ObjPictureBox must be set.
        /// </summary>
        public void SetDefaultDrawParam(float[] mat,float[] bgmat)
        {
            if (mat[0] > MAX_SCALE || mat[3] > MAX_SCALE || mat[0] < 0 || mat[3] < 0)
            {
                mat[0] = mat[3] = 1;
            }
            if (mat[4] > ObjPictureBox.Width || mat[5] > ObjPictureBox.Height || mat[4] < 0 || mat[5] < 0)
            {
                mat[4] = mat[5] = 0;
            }
            if (bgmat[0] > MAX_SCALE || bgmat[3] > MAX_SCALE || bgmat[0] < 0 || bgmat[3] < 0)
            {
                bgmat[0] = bgmat[3] = 1;
            }
            if (bgmat[4] > ObjPictureBox.Width || bgmat[5] > ObjPictureBox.Height || bgmat[4] < 0 || bgmat[5] < 0)
            {
                bgmat[4] = bgmat[5] = 0;
            }
            for (int i = 0; i < 6; ++i)
            {
                Default_Mat[i] = mat[i];
                Default_BGMat[i] = bgmat[i];
            }
        }
        /// <summary>
        /// Returns zero size and six zeros when no topology bitmap is loaded, and otherwise its
        /// size and Mat's elements.
        /// </summary>
        public void GetBitmapMetrix(out int width, out int height, out float[] element)
        {
            element = new float[6];
            if (ObjBitMap == null)
            {
                width = 0;
                height = 0;
                for (int i = 0; i < element.Length; ++i)
                {
                    element[i] = 0;
                }
            }
            else
            {
                width = ObjBitMap.Width;
                height = ObjBitMap.Height;
                Mat.Elements.CopyTo(element, 0);
            }
        }
        /// <summary>
        /// Same as GetBitmapMetrix, for the background bitmap and BackGroundMat.
        /// </summary>
        public void GetBackGroundMetrix(out int width, out int height, out float[] element)
        {
            element = new float[6];
            if (ObjBackGroundBitMap == null)
            {
                width = 0;
                height = 0;
                for (int i = 0; i < element.Length; ++i)
                {
                    element[i] = 0;
                }
            }
            else
            {
                width = ObjBackGroundBitMap.Width;
                height = ObjBackGroundBitMap.Height;
                BackGroundMat.Elements.CopyTo(element, 0);
            }
        }
        /// <summary>
        /// Based on the path alone, not on whether a background bitmap is loaded.
        /// </summary>
        public bool IsBackGround()
        {
            return BackGroundBmpPath != "";
        }

        /// <summary>
        /// 画像ファイルのパスを指定する
        /// </summary>
        /// <param name="path"></param>
        public void SetBmpPath(string path)
        {
            // Takes effect on the next Start or Draw.
            BmpPath = path;
        }

        /// <summary>
        /// API：PictureBoxで使用するControlの参照を受け取る
        /// </summary>
        /// <param name="obj"></param>
        public void NotifyPictureBox(PictureBox obj)
        {
            // Must come before Start, which puts the canvas into this PictureBox.
            ObjPictureBox = obj;
        }
        public void NotifyStatusLabel(Label obj)
        {
            ObjLabelStatus = obj;
        }
        /// <summary>
        /// グラフィックハンドラ作成APIを発行する
        /// Graphics オブジェクトを作成して取得する
        /// </summary>
        protected void CreateGraphics()
        {
            //リサイズされたPictureBoxに合わせて画像が表示できるよう2048*2048の
            //Bitmapを作成し、それを元に画像を表示する
            Bitmap WorkBit = new Bitmap(2048, 2048);
            // Both Graphics objects target this one image, so the background drawn first ends up
            // under the topology. Each call creates new identity matrices.
            ObjPictureBox.Image = WorkBit;
            ObjGraphics = Graphics.FromImage(ObjPictureBox.Image);
            ObjBackGroundGraphics = Graphics.FromImage(ObjPictureBox.Image);
            Mat = new Matrix();
            BackGroundMat = new Matrix();
        }

        ///<summary>
        ///描画を行う
        ///</summary>
        protected void DrawImage()
        {
            // Draws without a new pin; the pointer reappears at OldPin when that is set.
            DrawImage(PointF.Empty);
        }
        /// <summary>
        /// 描画を行う
        /// </summary>
        /// <param name="Pin"></param>
        protected void DrawImage(PointF Pin)
        {
            // Clears the canvas, then draws the background, the topology and the pointer, in that
            // order. Clear ignores the transform and fills the whole canvas.
            if (Mat == null || ObjBitMap == null)
            {
                return;
            }
            ObjPictureBox.SuspendLayout();
            ObjGraphics.Transform = Mat;
            ObjGraphics.Clear(ObjPictureBox.BackColor);
            if (ObjBackGroundBitMap != null)
            {
                ObjBackGroundGraphics.Transform = BackGroundMat;
                ObjBackGroundGraphics.DrawImage(ObjBackGroundBitMap, 0, 0);
                // Changes ObjBitMap in place so its blue pixels let the background show through. A
                // later SaveBitmap therefore writes that change too.
                ObjBitMap.MakeTransparent(Color.Blue);
            }
            ObjGraphics.DrawImage(ObjBitMap, 0, 0);
            if (Pin.IsEmpty == false)
            {
                // Places the icon's bottom-right corner at Pin. Example: a 16x16 icon at pin
                // (100,50) has its top-left at (84,34).
                OldPin.X = Pin.X - topology_point.Width;
                OldPin.Y = Pin.Y - topology_point.Height;
                ObjGraphics.DrawImage(topology_point, OldPin.X, OldPin.Y);

            }
            else if (OldPin.IsEmpty == false)
            {
                ObjGraphics.DrawImage(topology_point, OldPin.X, OldPin.Y);
            }
            // Refresh repaints the box so the new canvas contents appear.
            ObjPictureBox.Refresh();
            ObjPictureBox.ResumeLayout();

        }
        /// <summary>
        /// イメージから Bitmap を作成する
        /// </summary>
        protected void CreateBitmap()
        {
            // A missing or zero-size file gives a blank 2048x2048 bitmap, which the crop makes
            // 2045 wide.
            if (ObjFile == null)
            {
                return;
            }
            if (ObjBitMap != null)
            {
                // The old bitmap is disposed before its replacement is assigned.
                ObjBitMap.Dispose();
            }
            Rectangle imgrect;
            Bitmap temp;
            if (!ObjFile.FileExists(BmpPath))
            {
                temp = NewBitmap();
            }
            else if (ObjFile.GetFileSize(BmpPath) <= 0)
            {
                temp = NewBitmap();
            }
            else
            {
                temp = NewBitmap(BmpPath);
            }
            imgrect = new Rectangle(0, 0, temp.Width - 3, temp.Height);
            ObjBitMap = temp.Clone(imgrect, temp.PixelFormat);
            temp.Dispose();
        }
        public void GetBitMapSize(out int width, out int height)
        {
            if (ObjBitMap == null)
            {
                width = 0;
                height = 0;
            }
            else
            {
                width = ObjBitMap.Width;
                height = ObjBitMap.Height;
            }
        }
        /// <summary>
        /// Virtual, so a derived class can replace how images are loaded. A failed load or missing
        /// file gives a blank 2048x2048 bitmap instead of an exception.
        /// </summary>
        protected virtual Bitmap NewBitmap(string path = null)
        {
            if (ObjFile == null)
            {
                return new Bitmap(2048, 2048);
            }
            Bitmap temp;
            if (ObjFile.FileExists(path))
            {
                try
                {
                    // libgdiplus (Mono) は '\' のパスを読み替えないので、システムの区切りにして渡す
                    temp = new Bitmap(path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                }
                catch
                {
                    temp = new Bitmap(2048, 2048);
                }
            }
            else
            {
                temp = new Bitmap(2048, 2048);
            }
            return temp;
        }
        /// <summary>
        /// Sets Mat to identity and clears the pointer. It returns before doing either when Mat or
        /// ObjBitMap is null. The background matrix is reset only when both BackGroundMat and its
        /// bitmap exist.
        /// </summary>
        protected void ResetDrawParam()
        {
            float x = 0;
            float y = 0;
            float srx = 1;
            float sry = 1;
            if (Mat == null || ObjBitMap == null)
            {
                return;
            }
            Mat.Reset();
            Mat.Scale(srx, sry, MatrixOrder.Append);
            Mat.Translate(x, y, MatrixOrder.Append);
            OldPin = PointF.Empty;
            if (BackGroundMat == null || ObjBackGroundBitMap == null)
            {
                return;
            }
            BackGroundMat.Reset();
            x = 0;
            y = 0;
            srx = 1;
            sry = 1;
            BackGroundMat.Scale(srx, sry, MatrixOrder.Append);
            BackGroundMat.Translate(x, y, MatrixOrder.Append);
        }
    }
}
