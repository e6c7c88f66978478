/*
 * Shows an enlarged copy of a graph bitmap owned by an OLDfrmCameraView in a scrollable window. On
 * load, and on each tick of timer1 while Start has it enabled, the form asks that view to redraw
 * through DrawBigGraph and then shows the view's GraphBigMap. The view does the rendering and this
 * form only displays it. ZoomRatio resizes the picture and calls SetPosition to keep the same
 * point centred. Closing the form clears the view's pFrmBigGraph link to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace welmeTix
{
    public class OLDfrmBigGraph : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer1;

        public OLDfrmCameraView pFrmCameraView;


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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OLDfrmBigGraph));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(2048, 512);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmBigGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(708, 378);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBigGraph";
            this.Text = "확대창";
            this.Load += new System.EventHandler(this.frmBigGraph_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBigGraph_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}

        #endregion

        public OLDfrmBigGraph(OLDfrmCameraView p)
        {
            pFrmCameraView = p;
            InitializeComponent();
        }

        public void Start()
        {
            this.timer1.Enabled = true;
        }

        public void Stop()
        {
            this.timer1.Enabled = false;
        }

        private void frmBigGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            pFrmCameraView.trackBarZoomDisable();
            // Clearing the view's link here lets the view see that this window is gone; it must
            // come before pFrmCameraView is set to null.
            pFrmCameraView.pFrmBigGraph = null;
            pFrmCameraView = null;
        }

        private void frmBigGraph_Load(object sender, EventArgs e)
        {
            pFrmCameraView.DrawBigGraph();
            this.pictureBox1.Image = pFrmCameraView.GraphBigMap;
        }

        public void SetPosition(int x, int y)
        {
            Point p = new Point();
            // Subtracting half the form size turns the wanted centre point into the top-left
            // scroll offset.
            p.X = x - Width / 2;
            p.Y = y - Height / 2;

            this.AutoScrollPosition = p;

        }

        public void ZoomRatio(int z)
        {

            int width = pictureBox1.Width;
            int x, y;

            // AutoScrollPosition reads back as negative offsets, so Math.Abs recovers the scrolled
            // distance before half the form size is added to get the visible centre.
            Point p = AutoScrollPosition;

            x = Math.Abs(p.X) + Width / 2;
            y = Math.Abs(p.Y) + Height / 2;

            // The centre is rescaled from the current zoom to z with integer division. At the
            // designer width of 2048 the factor is 2, so for z = 3 a centre x of 1000 becomes 1000
            // / 2 * 3 = 1500, which matches the new 3072-pixel width.
            x = x / (width / 1024) * z;
            y = y / (width / 1024) * z;


            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.Width = 1024 * z;
            pictureBox1.Height = 256 * z;

            pictureBox1.Update();

            SetPosition(x, y);

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            pFrmCameraView.DrawBigGraph();
            this.pictureBox1.Image = pFrmCameraView.GraphBigMap;
        }
    }
}
