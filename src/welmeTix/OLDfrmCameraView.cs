/*
 * Draws, five times a second, one chosen curve type for the left camera, the right camera or both,
 * as the device streams it, and can mark a cut at each camera's Ct peak. Loading the form turns
 * the stream on under 0x50 and starts the timer. Closing stops both and clears the main form's
 * reference to this view. DataReceived writes samples into the curves table, which is filled from
 * the graph's six array properties when the form is built. The buttons only set selection fields
 * that the next tick reads. DrawBigGraph scales the current image for the zoom window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace welmeTix
{
    /// <summary>
    /// The camera view: the 1024-sample raw, Ct and Fd curves of the left and right camera that
    /// the device streams while 0x50 is on, drawn by OLDfrmCameraViewGraph, with the zoom window
    /// OLDfrmBigGraph. Curve reports come under 0x51 to 0x56 (left raw, Ct, Fd, right raw, Ct,
    /// Fd): [4..5] the first sample's index, then up to 56 samples.
    /// </summary>
    public class OLDfrmCameraView : Form
    {
        private System.ComponentModel.IContainer components;
        private OLDfrmMain pFrmMain;
        private OLDfrmCameraViewGraph graph;
        /// <summary>
        /// Indexed as report byte 2 minus 0x51, so entries 0 to 2 are the left raw, Ct and Fd
        /// curves and entries 3 to 5 the right ones.
        /// </summary>
        private byte[][] curves;
        private Timer timer1;
        private TrackBar trackBarZoom;
        public OLDfrmBigGraph pFrmBigGraph;
        public Bitmap GraphBigMap;
        private bool mLeft = true, mRight = true;
        /// <summary>
        /// mCurve picks the curve type for both cameras: 0 raw, 1 Ct, 2 Fd. A cut of -1 means no
        /// mark is drawn.
        /// </summary>
        private int mCurve, mLeftCut = -1, mRightCut = -1;

        public OLDfrmCameraView(OLDfrmMain p)
        {
            pFrmMain = p;
            InitializeComponent();
            graph = new OLDfrmCameraViewGraph();
            graph.TopLevel = false;
            graph.FormBorderStyle = FormBorderStyle.None;
            graph.Location = new Point(0, 40);
            Controls.Add(graph);
            graph.Show();
            curves = new byte[][] { graph.LeftCamera, graph.LeftCameraCt, graph.LeftCameraFd, graph.RightCamera, graph.RightCameraCt, graph.RightCameraFd };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void AddButton(string name, string text, int x, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new Point(x, 8);
            button.Size = new Size(84, 26);
            button.Click += click;
            Controls.Add(button);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new Timer(this.components);
            this.trackBarZoom = new TrackBar();
            this.SuspendLayout();
            AddButton("btnLeft", "Left", 8, btnLeft_Click);
            AddButton("btnRight", "Right", 96, btnRight_Click);
            AddButton("btnBoth", "Both", 184, btnBoth_Click);
            AddButton("btnRaw", "Raw", 272, btnRaw_Click);
            AddButton("btnCt", "Ct", 360, btnCt_Click);
            AddButton("btnFd", "Fd", 448, btnFd_Click);
            AddButton("btnLeftCut_Max", "L Cut Max", 536, btnLeftCut_Max_Click);
            AddButton("btnRightCut_Max", "R Cut Max", 624, btnRightCut_Max_Click);
            AddButton("btnZoom", "Zoom", 712, btnZoom_Click);
            this.trackBarZoom.Name = "trackBarZoom";
            this.trackBarZoom.Location = new Point(804, 4);
            this.trackBarZoom.Size = new Size(200, 30);
            this.trackBarZoom.Minimum = 1;
            this.trackBarZoom.Maximum = 4;
            this.trackBarZoom.Value = 2;
            this.trackBarZoom.Enabled = false;
            this.trackBarZoom.Scroll += new EventHandler(this.trackBarZoom_Scroll);
            this.Controls.Add(this.trackBarZoom);
            this.timer1.Interval = 200;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1034, 300);
            this.Name = "OLDfrmCameraView";
            this.Text = "Camera View";
            this.Load += new EventHandler(this.OLDfrmCameraView_Load);
            this.FormClosed += new FormClosedEventHandler(this.OLDfrmCameraView_FormClosed);
            this.ResumeLayout(false);
        }

        private void OLDfrmCameraView_Load(object sender, EventArgs e)
        {
            // BitConverter.GetBytes(true) is the single byte 1, so the device gets a one-byte on
            // flag before the timer starts drawing.
            pFrmMain.SendData(hgV2Report.Write, 0x50, BitConverter.GetBytes(true));
            timer1.Enabled = true;
        }

        private void OLDfrmCameraView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The timer stops before the stream is turned off. The main form's reference is
            // cleared only if it still points at this view, so a later sweep start builds a new
            // view.
            timer1.Enabled = false;
            pFrmMain.SendData(hgV2Report.Write, 0x50, BitConverter.GetBytes(false));
            if (pFrmBigGraph != null) pFrmBigGraph.Close();
            if (pFrmMain.pFrmCameraView == this) pFrmMain.pFrmCameraView = null;
        }

        /// <summary>Takes a curve report into its samples (called on the port's thread).</summary>
        public void DataReceived(byte[] report)
        {
            // Example: byte 2 is 0x54, byte 3 is 58 and bytes 4 and 5 read 1000 in the machine's
            // byte order. The right raw curve is offered 56 samples, but only 1024 - 1000 = 24
            // fit, so samples 1000 to 1023 are written and the rest are dropped. A length under 2
            // or an id outside 0x51 to 0x56 is ignored, and a start index of 1024 or more copies
            // nothing.
            int curve = report[2] - 0x51;
            if (curve < 0 || curve > 5 || report[3] < 2) return;
            int at = BitConverter.ToUInt16(report, 4);
            if (at < 1024) Array.Copy(report, 6, curves[curve], at, Math.Min(report[3] - 2, 1024 - at));
        }

        /// <summary>Shows the chosen curve (raw, Ct or Fd) of the chosen cameras, with the cut marks.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // At most one flag per camera is true, so each shown camera draws only the selected
            // curve type, and a camera that is switched off draws none.
            graph.LCamera = mLeft && mCurve == 0;
            graph.LCameraCt = mLeft && mCurve == 1;
            graph.LCameraFd = mLeft && mCurve == 2;
            graph.RCamera = mRight && mCurve == 0;
            graph.RCameraCt = mRight && mCurve == 1;
            graph.RCameraFd = mRight && mCurve == 2;
            graph.DrawGraph();
            // The cut lines go onto the image pictureBox1 holds after DrawGraph, at the sample
            // index as x and from y 0 to 255. Refresh then repaints it.
            Image map = ((PictureBox)graph.Controls["pictureBox1"]).Image;
            using (Graphics g = Graphics.FromImage(map))
            {
                if (mLeftCut >= 0) g.DrawLine(Pens.Green, mLeftCut, 0, mLeftCut, 255);
                if (mRightCut >= 0) g.DrawLine(Pens.DarkCyan, mRightCut, 0, mRightCut, 255);
            }
            graph.Refresh();
        }

        /// <summary>
        /// These handlers only change the selection, and the next tick applies it. The sweep in
        /// OLDfrmDistortion2 calls btnLeft, btnRight and btnCt directly with null arguments.
        /// </summary>
        public void btnLeft_Click(object sender, EventArgs e) { mLeft = true; mRight = false; }
        public void btnRight_Click(object sender, EventArgs e) { mLeft = false; mRight = true; }
        private void btnBoth_Click(object sender, EventArgs e) { mLeft = mRight = true; }
        private void btnRaw_Click(object sender, EventArgs e) { mCurve = 0; }
        public void btnCt_Click(object sender, EventArgs e) { mCurve = 1; }
        private void btnFd_Click(object sender, EventArgs e) { mCurve = 2; }

        /// <summary>Marks the cut at the column of the left Ct curve's maximum (the touch seen now).</summary>
        public void btnLeftCut_Max_Click(object sender, EventArgs e)
        {
            // Max followed by IndexOf gives the first index of the largest sample, so on a tie the
            // leftmost wins: Ct samples 3, 9, 9 put the mark at column 1. The mark stays until the
            // next call.
            mLeftCut = Array.IndexOf(graph.LeftCameraCt, graph.LeftCameraCt.Max());
        }

        public void btnRightCut_Max_Click(object sender, EventArgs e)
        {
            mRightCut = Array.IndexOf(graph.RightCameraCt, graph.RightCameraCt.Max());
        }

        private void btnZoom_Click(object sender, EventArgs e)
        {
            // One zoom window is kept and reused, and the zoom slider (1 to 4, starting at 2)
            // stays disabled until it opens.
            if (pFrmBigGraph == null) pFrmBigGraph = new OLDfrmBigGraph(this);
            pFrmBigGraph.Show();
            pFrmBigGraph.Start();
            trackBarZoom.Enabled = true;
        }

        private void trackBarZoom_Scroll(object sender, EventArgs e)
        {
            if (pFrmBigGraph != null) pFrmBigGraph.ZoomRatio(trackBarZoom.Value);
        }

        /// <summary>
        /// Public, so code outside this form can switch the slider off again.
        /// </summary>
        public void trackBarZoomDisable()
        {
            trackBarZoom.Enabled = false;
        }

        /// <summary>The graph as the view shows it, at twice the size, for the zoom window.</summary>
        public void DrawBigGraph()
        {
            Image map = ((PictureBox)graph.Controls["pictureBox1"]).Image;
            if (map == null) return;
            // The new bitmap is stored before the old one is disposed, so GraphBigMap never holds
            // a disposed bitmap. If the graph has no image yet, the previous bitmap is kept.
            Bitmap old = GraphBigMap;
            GraphBigMap = new Bitmap(map, 2048, 512);
            if (old != null) old.Dispose();
        }
    }
}
