using System;
using System.Drawing;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// Shows a waveform table saved by frmDorrovelCameraSetup (btnOpen fills the arrays, then
    /// calls DrawGraph): the curves on the setup form's grid, in its camera colours.
    /// </summary>
    public class frmCameraViewGraph : Form
    {
        public byte[] tmpCam0_DF = new byte[1430], tmpCam0_CT = new byte[1430], tmpCam0_FD = new byte[1430];
        public byte[] tmpCam1_DF = new byte[1430], tmpCam1_CT = new byte[1430], tmpCam1_FD = new byte[1430];
        public byte[] tmpCam2_DF = new byte[1430], tmpCam2_CT = new byte[1430], tmpCam2_FD = new byte[1430];
        public byte[] tmpCam3_DF = new byte[1430], tmpCam3_CT = new byte[1430], tmpCam3_FD = new byte[1430];
        public byte tmpCam0_OnTime, tmpCam1_OnTime, tmpCam2_OnTime, tmpCam3_OnTime;
        public bool isDorrovel;
        public double tmpCam0_Gain, tmpCam1_Gain, tmpCam2_Gain, tmpCam3_Gain;
        public double tmpCam0_Exposure, tmpCam1_Exposure, tmpCam2_Exposure, tmpCam3_Exposure;

        private PictureBox pictureBox1;
        private Label label1;

        public frmCameraViewGraph()
        {
            pictureBox1 = new PictureBox();
            pictureBox1.Location = new Point(10, 10);
            pictureBox1.Size = new Size(1230, 256);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            label1 = new Label();
            label1.Location = new Point(10, 272);
            label1.Size = new Size(1230, 20);
            AutoScroll = true;
            ClientSize = new Size(1250, 300);
            Controls.Add(pictureBox1);
            Controls.Add(label1);
            Name = "frmCameraViewGraph";
            Text = "Graph";
        }

        /// <summary>
        /// Draws DF, CT and FD of the four cameras as the setup form draws them live (LT red, RT
        /// blue, RB orange, LB violet; CT semi-transparent, FD thick). A curve the file holds no
        /// data for (all 0) is left out.
        /// </summary>
        public void DrawGraph()
        {
            byte[][] curves = { tmpCam0_DF, tmpCam0_CT, tmpCam0_FD, tmpCam1_DF, tmpCam1_CT, tmpCam1_FD,
                                tmpCam2_DF, tmpCam2_CT, tmpCam2_FD, tmpCam3_DF, tmpCam3_CT, tmpCam3_FD };
            Color[] colors = { Color.Red, Color.Blue, Color.Orange, Color.Violet };

            Bitmap GraphMap = new Bitmap(1430, 256);
            Graphics g = Graphics.FromImage(GraphMap);
            frmDorrovelCameraSetup.DrawGrid(g, new Pen(Color.LightGray), new Pen(Color.Green));
            for (int c = 0; c < 12; c++)
            {
                if (Array.TrueForAll(curves[c], v => v == 0))
                    continue;
                Color cor = colors[c / 3];
                Pen pen = c % 3 == 0 ? new Pen(cor) : c % 3 == 1 ? new Pen(Color.FromArgb(100, cor)) : new Pen(cor, 1.5f);
                for (int i = 0; i <= 1428; i++)
                    g.DrawLine(pen, i, 255 - curves[c][i], i + 1, 255 - curves[c][i + 1]);
                pen.Dispose();
            }
            g.Dispose();
            pictureBox1.Image = GraphMap;

            label1.Text = "OnTime " + tmpCam0_OnTime + " / " + tmpCam1_OnTime + " / " + tmpCam2_OnTime + " / " + tmpCam3_OnTime;
            if (isDorrovel)
                label1.Text += "    Gain " + tmpCam0_Gain + " / " + tmpCam1_Gain + " / " + tmpCam2_Gain + " / " + tmpCam3_Gain
                    + "    Exposure " + tmpCam0_Exposure + " / " + tmpCam1_Exposure + " / " + tmpCam2_Exposure + " / " + tmpCam3_Exposure;
        }
    }
}
