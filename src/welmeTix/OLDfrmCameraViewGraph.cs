/*
 * Plots up to six byte series of 1024 samples each as line graphs over a fixed grid in a 1024 by
 * 256 picture. The series are the left and right camera values plus their Ct and Fd variants. The
 * constructor draws the grid once into GridMap. Callers fill the public arrays, set the matching
 * boolean flags and then call DrawGraph, which copies the grid, draws each series whose flag is
 * set and puts the result in the picture box. A sample value v is drawn at row 255 - v, so 0 lies
 * on the bottom edge and 255 on the top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace welmeTix
{
    public class OLDfrmCameraViewGraph : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Each array must hold at least 1024 entries, since DrawGraph reads indexes 0 through
        /// 1023.
        /// </summary>
        public byte[] LeftCamera, RightCamera, LeftCameraCt, RightCameraCt, LeftCameraFd, RightCameraFd;

        private Bitmap GridMap;
        private Bitmap GraphMap;

        private Pen GridPen, GrayPen, BlackPen, RedPen, BluePen, Red2Pen, Blue2Pen, GridPen_Min, GridPen_Min_1;
        /// <summary>
        /// Each flag switches on drawing of the array with the matching name.
        /// </summary>
        public bool LCamera, RCamera, LCameraCt, RCameraCt, LCameraFd, RCameraFd;

        /// <summary>
        /// 리소스를 사용하는 모든 항목을 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Margin = new Padding(0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(1024, 256);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // frmCameraViewGraph
            // 
            AutoScaleDimensions = new SizeF(7F, 12F);
            AutoScaleMode = AutoScaleMode.None;
            AutoScroll = true;
            ClientSize = new Size(1034, 275);
            Controls.Add(pictureBox1);
            Name = "frmCameraViewGraph";
            Text = "Graph";
            Load += new EventHandler(frmCameraViewGraph_Load);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        public OLDfrmCameraViewGraph()
        {
            InitializeComponent();

            LeftCamera = new byte[1024];
            LeftCameraCt = new byte[1024];
            LeftCameraFd = new byte[1024];
            RightCamera = new byte[1024];
            RightCameraCt = new byte[1024];
            RightCameraFd = new byte[1024];


            GridMap = new Bitmap(1024, 256);
            GridPen = new Pen(Color.LightGray);
            GrayPen = new Pen(Color.DarkGray);
            BlackPen = new Pen(Color.Black);
            RedPen = new Pen(Color.Red);
            BluePen = new Pen(Color.Blue);
            Red2Pen = new Pen(Color.FromArgb(100, Color.Red));
            Blue2Pen = new Pen(Color.FromArgb(100, Color.Blue));
            GridPen_Min = new Pen(Color.Green);
            GridPen_Min_1 = new Pen(Color.Green);

            Graphics grid = Graphics.FromImage(GridMap);
            grid.Clear(Color.White);
            grid.DrawRectangle(GridPen, 0, 0, 1023, 255);

            // Vertical lines fall at x = 49, 99, ... 999, one every 50 samples.
            for (int i = 49; i <= 1023; i += 50)
                grid.DrawLine(GridPen, i, 0, i, 255);

            // Rows 205, 155, 105, 55 and 5 mark the sample values 50, 100, 150, 200 and 250.
            for (int j = 205; j >= 0; j -= 50)
                grid.DrawLine(GridPen, 0, j, 1023, j);

            // The two green lines mark the values 30 (row 225) and 20 (row 235).
            grid.DrawLine(GridPen_Min, 0, 225, 1023, 225);
            grid.DrawLine(GridPen_Min_1, 0, 235, 1023, 235);

            // GridPen is only needed for this one-time grid, so it is released here.
            grid.Dispose();
            GridPen.Dispose();

        }

        public void DrawGraph()
        {
            // Drawing on a copy keeps GridMap free of curves for the next redraw; the copy shown
            // before is released once the new one is in the picture.
            Bitmap old = GraphMap;
            GraphMap = (Bitmap)GridMap.Clone();
            Graphics graph = Graphics.FromImage(GraphMap);

            // Each pass joins sample x to x + 1, so x stops at 1022 and 1023 segments cover all
            // 1024 samples. Series drawn later overlap earlier ones, and the Ct series use
            // half-transparent pens (alpha 100).
            for (int x = 0; x <= 1022; x++)
            {
                if (LCamera)
                    graph.DrawLine(RedPen, x, 255 - LeftCamera[x], x + 1, 255 - LeftCamera[x + 1]);
                if (RCamera)
                    graph.DrawLine(BluePen, x, 255 - RightCamera[x], x + 1, 255 - RightCamera[x + 1]);
                if (LCameraCt)
                    graph.DrawLine(Red2Pen, x, 255 - LeftCameraCt[x], x + 1, 255 - LeftCameraCt[x + 1]);
                if (RCameraCt)
                    graph.DrawLine(Blue2Pen, x, 255 - RightCameraCt[x], x + 1, 255 - RightCameraCt[x + 1]);
                if (LCameraFd)
                    graph.DrawLine(RedPen, x, 255 - LeftCameraFd[x], x + 1, 255 - LeftCameraFd[x + 1]);
                if (RCameraFd)
                    graph.DrawLine(BluePen, x, 255 - RightCameraFd[x], x + 1, 255 - RightCameraFd[x + 1]);
            }
            graph.Dispose();
            pictureBox1.Image = GraphMap;
            if (old != null) old.Dispose();
        }

        private void frmCameraViewGraph_Load(object sender, EventArgs e)
        {

        }
    }
}
