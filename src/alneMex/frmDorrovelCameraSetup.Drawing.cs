/*
 * Draws the camera-setup form's two pictures and handles its buttons. One picture is a 715 x 100
 * camera image with an optional mask overlay, and the other is a 1430 x 256 graph of per-camera
 * curves. The Load handler must run first: it builds the bitmaps, pens and grid, sends the initial
 * device requests through hgUSB and starts timer1. From then on, each tick redraws the graph from
 * a fresh copy of GridMap. The camera flags bLT, bRT, bRB and bLB and the curve flags bDf, bCt and
 * bFd are shared state: the buttons toggle them and call RequestGraph/RequestCameraImage, and
 * DrawGraph reads them to choose curves, enable buttons and fill labels.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace alneMex
{
    public partial class frmDorrovelCameraSetup : Form
    {
        /// <summary>
        /// Copies as many bytes as the shorter array holds, so entries past that in the longer
        /// array stay as they were. For example, a 5-byte source into a 3-byte destination copies
        /// indexes 0..2. Any exception, such as from a null array, is swallowed and leaves the
        /// destination partly or wholly untouched.
        /// </summary>
        private void CopyArray(byte[] SourceArray, byte[] destinationArray)
        {
            try
            {
                int imax = SourceArray.Length;

                if (destinationArray.Length < imax)
                    imax = destinationArray.Length;

                for (int i = 0; i < imax; i++)
                {
                    destinationArray[i] = SourceArray[i];
                }
            }
            catch (Exception)
            {

            }
        }

        private void DrawCameraImage()
        {
            try
            {
                int y;
                int x;

                // The mask layer is rebuilt only after a mask has arrived. A pixel with a nonzero
                // mask byte is fully transparent, and a zero byte gives half-transparent red
                // (alpha 128), so zero areas show tinted red over the image.
                if (ShowMask && ReceivedMask)
                {
                    for (y = 0; y < CameraHeight; y++)
                    {
                        for (x = 0; x < CameraWidth; x++)
                        {
                            if (ImageMask[x, y] > 0)
                            {
                                ImageMaskMap.SetPixel(x, y, Color.FromArgb(0, 0, 0, 0));
                            }
                            else
                            {
                                ImageMaskMap.SetPixel(x, y, Color.FromArgb(128, 255, 0, 0));
                            }
                        }
                    }

                    // MaskReady is never reset in this method, so the last mask drawn keeps being
                    // overlaid while ShowMask is off, as long as ShowCameraImage is on.
                    MaskReady = true;
                }

                Graphics g = Graphics.FromImage(ImageMap);

                // Camera pixels are painted only when showing is switched on, a small image has
                // been received and CheckOnlyOneCamera passes. Each byte in ImageValue becomes a
                // gray level with equal R, G and B, for example 200 -> (200,200,200).
                if (ShowCameraImage && ReceivedCameraImageSmall && CheckOnlyOneCamera())
                {
                    for (y = 0; y < CameraHeight; y++)
                    {
                        for (x = 0; x < CameraWidth; x++)
                        {
                            ImageMap.SetPixel(x, y, Color.FromArgb(ImageValue[x, y], ImageValue[x, y], ImageValue[x, y]));
                        }
                    }
                }
                else
                {
                    // The Graphics is disposed before its bitmap is disposed. ImageMap is then
                    // replaced by a copy of the navy blank bitmap, and a new Graphics is opened on
                    // that copy so the rectangle and overlay below still have a surface to draw
                    // on.
                    g.Dispose();
                    ImageMap.Dispose();
                    ImageMap = (Bitmap)ImageBlankMap.Clone();
                    g = Graphics.FromImage(ImageMap);
                }

                CameraImageReady = true;

                // The green frame spans the full width (x 0..714). In 10-line mode it covers rows
                // 39..60; otherwise it covers rows 49..60.
                if (bIsUsing10Lines)
                {
                    g.DrawRectangle(GreenPen, 0, 39, 714, 21);
                }
                else
                {
                    g.DrawRectangle(GreenPen, 0, 49, 714, 11);
                }

                // The mask is drawn on top last, so its red tint also covers the green frame.
                if (ShowCameraImage && ShowMask && MaskReady)
                {
                    g.DrawImage(ImageMaskMap, 0, 0);
                }

                g.Dispose();

                // A new bitmap may be set here on each call, because the else branch replaces
                // ImageMap.
                pictureBox2.Image = ImageMap;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Swallowing exceptions here keeps a failed redraw from escaping the timer event, so the
        /// next tick simply tries again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                DrawGraph();
            }
            catch (Exception)
            {

            }
        }

        private void frmDorrovelCameraSetup_Load(object sender, EventArgs e)
        {
            // Both display options start switched off, and their check boxes are set to match so
            // the UI agrees with the flags.
            ShowMask = false;
            ShowCameraImage = false;
            checkBoxCameraImageSmall.Checked = false;
            checkBoxShowMask.Checked = false;

            // These sizes fix the bounds of every x/y loop in DrawCameraImage, and ImageValue and
            // ImageMask are indexed [x, y] within them.
            CameraWidth = 715;
            CameraHeight = 100;

            ImageValue = new byte[CameraWidth, CameraHeight];
            ImageMap = new Bitmap(CameraWidth, CameraHeight);    // DORROVEL SMALL CAMERA: 715 x 100

            ImageMask = new byte[CameraWidth, CameraHeight];
            ImageMaskMap = new Bitmap(CameraWidth, CameraHeight);    // DORROVEL SMALL CAMERA: 715 x 100

            // The navy blank is the picture DrawCameraImage falls back to whenever no camera image
            // is shown.
            ImageBlankMap = new Bitmap(CameraWidth, CameraHeight);    
            Graphics g = Graphics.FromImage(ImageBlankMap);
            g.FillRectangle(Brushes.Navy, 0, 0, 714, 99);
            g.Dispose();

            // Set Array to 1430

            SetArray(1430);

            // Enable/Disable Buttons

            label36.Visible = false;
            // These device parameters are hidden on this form, while the min/max group and the
            // Send button stay visible.
            numAGC.Visible = false;

            label32.Visible = false;
            numXRESOL.Visible = false;

            label2.Visible = false;
            numHBLANK.Visible = false;

            label35.Visible = false;
            numYRESOL.Visible = false;

            label31.Visible = false;
            numVBLANK.Visible = false;

            groupBox2.Visible = true;  // MIN/MAX
            btnSend.Visible = true;		// Send Button

            groupBox1.Visible = false;	// WAVE BLOCK OUT

            // btnTuning is shown only when hgFrmMain reports a Dorrovel setup without four
            // cameras; outside Dorrovel both extra buttons are hidden.
            if (hgFrmMain.bIsDorrovel)
            {
                btnAutoWave.Visible = true;
                if (hgFrmMain.bIs4Cams)
                    btnTuning.Visible = false;
                else
                    btnTuning.Visible = true;
            }
            else
            {
                btnAutoWave.Visible = false;
                btnTuning.Visible = false;
            }

            // Request current settings from the device

            hgUSB.SendRequest(224, 33);
            hgUSB.SendRequest(0xF0, 64);
            hgUSB.SendRequest(0xF0, 65);
            hgUSB.SendRequest(0xF0, 66);
            hgUSB.SendRequest(0xF0, 145);
            hgUSB.SendRequest(0xF0, 120);
            hgUSB.SendRequest(0xF0, 251);

            // Each group is sent to every camera id from 245 to 248 before the next group starts.
            // The first requests go (245,66), (245,80), (245,81), (245,82), (246,66), and so on.
            // With 4 + 2 + 10 requests per camera and 4 cameras, the loop sends 64 requests.
            byte[][] cameraRequestGroups = new byte[][]
            {
                new byte[] { 66, 80, 81, 82 },
                new byte[] { 160, 161 },
                new byte[] { 146, 147, 148, 149, 150, 151, 152, 153, 154, 157 }
            };

            foreach (byte[] requestGroup in cameraRequestGroups)
            {
                for (int camera = 245; camera <= 248; camera++)
                {
                    foreach (byte request in requestGroup)
                    {
                        hgUSB.SendRequest((byte)camera, request);
                    }
                }
            }

            // Setup variables

            bLT = false;
            // All cameras and curve types start deselected, so DrawGraph first draws only the grid
            // and gray lines, and it disables the per-camera min/max buttons.
            bRT = false;
            bLB = false;
            bRB = false;

            bDf = false;
            bCt = false;
            bFd = false;

            // Create Pens

            this.GridMap = new Bitmap(1430, 256);
            this.GraphMap = new Bitmap(1430, 256);
            this.GridPen = new Pen(Color.LightGray);
            this.GrayPen = new Pen(Color.DarkGray);
            this.BlackPen = new Pen(Color.Black);
            this.RedPen = new Pen(Color.Red);
            // Each camera has three pens. The plain pen draws the DF curve, the pen with alpha 100
            // draws the semi-transparent CT curve, and the 1.5-wide pen draws the FD curve.
            this.Red2Pen = new Pen(Color.FromArgb(100, Color.Red));  // Semi-transparency of color Red.
            this.Red3Pen = new Pen(Color.Red, 1.5f);
            this.BluePen = new Pen(Color.Blue);
            this.Blue2Pen = new Pen(Color.FromArgb(100, Color.Blue));  // Semi-transparency of color Blue.
            this.Blue3Pen = new Pen(Color.Blue, 1.5f);
            this.OrangePen = new Pen(Color.Orange);
            this.Orange2Pen = new Pen(Color.FromArgb(100, Color.Orange));  // Semi-transparency of color Orange.
            this.Orange3Pen = new Pen(Color.Orange, 1.5f);
            this.VioletPen = new Pen(Color.Violet);
            this.Violet2Pen = new Pen(Color.FromArgb(100, Color.Violet));  // Semi-transparency of color Violet.
            this.Violet3Pen = new Pen(Color.Violet, 1.5f);
            this.GreenPen = new Pen(Color.Green);

            // Draw Grid
            this.GridPen_Min = new Pen(Color.Green);
            // Both level lines in the grid are drawn with GridPen_Min, because DrawGrid receives
            // only that pen.
            this.GridPen_Max = new Pen(Color.Green);
            g = Graphics.FromImage(GridMap);
            DrawGrid(g, GridPen, GridPen_Min);

            g.Dispose();

            // The bare grid stays on screen until the first timer tick puts a GraphMap in its
            // place.
            pictureBox1.Image = GridMap;

            // Initialize Graph Min and Max

            SetLabelInvoke(lblMin, "0");
            // DrawGraph parses these labels on each tick, so "0" draws a gray line at x = 0 until
            // the labels change.
            SetLabelInvoke(lblMax, "0");

            // The min/max adjust buttons start disabled, and nothing in this file enables them.
            btnMin.Enabled = false;
            btnMinMinus.Enabled = false;
            btnMinPlus.Enabled = false;
            btnMax.Enabled = false;
            btnMaxMinus.Enabled = false;
            btnMaxPlus.Enabled = false;

            // Enable timer
            timer1.Enabled = true;

            // The form is narrowed when it would extend past the primary screen's right edge. For
            // example, with X = 1000, Width = 1200 and a 1920-wide screen, 2200 > 1920, so Width
            // becomes 1920 - 1000 - 50 = 870.
            if (this.Location.X + this.Width > Screen.PrimaryScreen.Bounds.Width)
            {
                this.Width = Screen.PrimaryScreen.Bounds.Width - this.Location.X - 50;     //50 is just in case
            }

        }

        /// <summary>
        /// Draws the empty 1430 x 256 graph: frame, x-axis numbers, grid lines and the two green
        /// level lines. frmCameraViewGraph draws saved curves on the same grid.
        /// </summary>
        internal static void DrawGrid(Graphics g, Pen GridPen, Pen GridPen_Min)
        {
            g.Clear(Color.White);
            // Width 1429 and height 255 put the frame on the last pixel column and row of a 1430 x
            // 256 bitmap.
            g.DrawRectangle(GridPen, 0, 0, 1429, 255);

            Font font = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;

            // writing numbers for x axis
            for (int i = 100; i < 1401; i += 100)
            {
                // Each label starts 10 pixels left of its value, so 100..1400 (14 labels) sit
                // roughly centered over their x positions at y = 240.
                float pos = i - 10;
                g.DrawString(i.ToString(), font, Brushes.Black,  pos, 240);
            }

            // Vertical lines fall at x = 49, 99, ..., 1399, every 50 pixels, which makes 28 lines;
            // the next step, 1449, fails the <= 1429 test.
            for (int i = 49; i <= 1429; i += 50)
            {
                g.DrawLine(GridPen, i, 0, i, 255);
            }
            // Horizontal lines fall at y = 205, 155, 105, 55 and 5.
            for (int i = 205; i >= 0; i -= 50)
            {
                g.DrawLine(GridPen, 0, i, 1429, i);
            }

            // draw lines for min and max
            g.DrawLine(GridPen_Min, 0, 225, 1429, 225);
            g.DrawLine(GridPen_Min, 0, 40, 1429, 40);
        }

        private void DrawGraph()
        {
            // The previous graph bitmap is disposed and a new copy of the grid is taken, so curves
            // from earlier ticks never build up.
            GraphMap.Dispose();
            GraphMap = (Bitmap)GridMap.Clone();

            Graphics g = Graphics.FromImage(GraphMap);

            // A label's text is parsed as an unsigned 16-bit number and drawn as a full-height
            // gray vertical line at that x. For example, "350" draws at x = 350. Text that fails
            // to parse, such as a negative number, text above 65535 or non-numeric text, draws no
            // line.
            if (lblMin.Text != "")
            {
                try
                {
                    ushort cal_min = ushort.Parse(lblMin.Text, System.Globalization.NumberStyles.Number);
                    g.DrawLine(GrayPen, cal_min, 0, cal_min, 255);
                }
                catch (Exception)
                {

                }
            }

            if (lblMax.Text != "")
            {
                try
                {
                    ushort cal_max = ushort.Parse(lblMax.Text, System.Globalization.NumberStyles.Number);
                    g.DrawLine(GrayPen, cal_max, 0, cal_max, 255);
                }
                catch (Exception)
                {

                }
            }


            // Each selected camera's Min and Max are drawn as black vertical lines, but only when
            // CheckOnlyOneCamera passes.
            if (CheckOnlyOneCamera()) // draw lines for min and max for calculated fake data DF
            {
                if (bLT)
                {
                    g.DrawLine(BlackPen, (float)Cam0_Min, 0, (float)Cam0_Min, 255);
                    g.DrawLine(BlackPen, (float)Cam0_Max, 0, (float)Cam0_Max, 255);
                }
                if (bRT)
                {
                    g.DrawLine(BlackPen, (float)Cam1_Min, 0, (float)Cam1_Min, 255);
                    g.DrawLine(BlackPen, (float)Cam1_Max, 0, (float)Cam1_Max, 255);
                }
                if (bRB)
                {
                    g.DrawLine(BlackPen, (float)Cam2_Min, 0, (float)Cam2_Min, 255);
                    g.DrawLine(BlackPen, (float)Cam2_Max, 0, (float)Cam2_Max, 255);
                }
                if (bLB)
                {
                    g.DrawLine(BlackPen, (float)Cam3_Min, 0, (float)Cam3_Min, 255);
                    g.DrawLine(BlackPen, (float)Cam3_Max, 0, (float)Cam3_Max, 255);
                } 
            }


            // writing the data to picturebox
            for (int i = 0; i <= 1428; i++)
            {
                if (bLT)
                {
                    if (bDf)
                    {
                        g.DrawLine(RedPen, i, 255 - Cam0_DF[i], i + 1, 255 - Cam0_DF[i + 1]);
                    }

                    if (bCt)
                    {
                        g.DrawLine(Red2Pen, i, 255 - Cam0_CT[i], i + 1, 255 - Cam0_CT[i + 1]);
                    }

                    if (bFd)
                    {
                        g.DrawLine(Red3Pen, i, 255 - Cam0_FD[i], i + 1, 255 - Cam0_FD[i + 1]);
                    }

                }
                if (bRT)
                {
                    if (bDf)
                    {
                        g.DrawLine(BluePen, i, 255 - Cam1_DF[i], i + 1, 255 - Cam1_DF[i + 1]);
                    }
                    if (bCt)
                    {
                        g.DrawLine(Blue2Pen, i, 255 - Cam1_CT[i], i + 1, 255 - Cam1_CT[i + 1]);
                    }
                    if (bFd)
                    {
                        g.DrawLine(Blue3Pen, i, 255 - Cam1_FD[i], i + 1, 255 - Cam1_FD[i + 1]);
                    }

                }
                if (bRB)
                {
                    if (bDf)
                    {
                        g.DrawLine(OrangePen, i, 255 - Cam2_DF[i], i + 1, 255 - Cam2_DF[i + 1]);
                    }

                    if (bCt)
                    {
                        g.DrawLine(Orange2Pen, i, 255 - Cam2_CT[i], i + 1, 255 - Cam2_CT[i + 1]);
                    }

                    if (bFd)
                    {
                        g.DrawLine(Orange3Pen, i, 255 - Cam2_FD[i], i + 1, 255 - Cam2_FD[i + 1]);
                    }
                }
                if (bLB)
                {
                    if (bDf)
                    { 
                        g.DrawLine(VioletPen, i, 255 - Cam3_DF[i], i + 1, 255 - Cam3_DF[i + 1]);
                    }
                    if (bCt)
                    {
                        g.DrawLine(Violet2Pen, i, 255 - Cam3_CT[i], i + 1, 255 - Cam3_CT[i + 1]);
                    }
                    if (bFd)
                    {
                        g.DrawLine(Violet3Pen, i, 255 - Cam3_FD[i], i + 1, 255 - Cam3_FD[i + 1]);
                    }
                }
            }

            // For each camera, the MinMax button follows its camera flag, while its separate Min
            // and Max buttons need both DF and CT to be on. A camera that is switched off has all
            // three disabled, and its labels are left unchanged.
            if (bLT)
            {
                btnLTMinMax.Enabled = true;
                if (bDf && bCt)  // using fake data
                {
                    btnLTMin.Enabled = true;
                    btnLTMax.Enabled = true;
                }
                else
                {
                    btnLTMin.Enabled = false;
                    btnLTMax.Enabled = false;
                }

                // When FD is on it takes priority over DF for the labels. Min and max are then
                // searched within the camera's own Min..Max range, cast to ushort, and the average
                // label is fixed at "0". Only DF fills in a real average.
                if (bFd)    // real data
                {
                    SetLabelInvoke(lblWaveMinLT, Detect_Min(Cam0_FD, (ushort)Cam0_Min, (ushort)Cam0_Max).ToString());
                    SetLabelInvoke(lblWaveMaxLT, Detect_Max(Cam0_FD, (ushort)Cam0_Min, (ushort)Cam0_Max).ToString());
                    SetLabelInvoke(lblWaveAvgLT, "0");
                }
                else if (bDf) // calculated fake data
                {
                    SetLabelInvoke(lblWaveMinLT, Detect_Min(Cam0_DF, (ushort)Cam0_Min, (ushort)Cam0_Max).ToString());
                    SetLabelInvoke(lblWaveMaxLT, Detect_Max(Cam0_DF, (ushort)Cam0_Min, (ushort)Cam0_Max).ToString());
                    SetLabelInvoke(lblWaveAvgLT, Detect_Avg(Cam0_DF, (ushort)Cam0_Min, (ushort)Cam0_Max).ToString());
                }
                else
                {
                    SetLabelInvoke(lblWaveMinLT, "0");
                    SetLabelInvoke(lblWaveMaxLT, "0");
                    SetLabelInvoke(lblWaveAvgLT, "0");
                }
            }
            else
            {
                btnLTMinMax.Enabled = false;
                btnLTMin.Enabled = false;
                btnLTMax.Enabled = false;
            }

            if (bRT)
            {
                btnRTMinMax.Enabled = true;
                if (bDf && bCt)  // using fake data
                {
                    btnRTMin.Enabled = true;
                    btnRTMax.Enabled = true;
                }
                else
                {
                    btnRTMin.Enabled = false;
                    btnRTMax.Enabled = false;
                }

                if (bFd)
                {
                    SetLabelInvoke(lblWaveMinRT, Detect_Min(Cam1_FD, (ushort)Cam1_Min, (ushort)Cam1_Max).ToString());
                    SetLabelInvoke(lblWaveMaxRT, Detect_Max(Cam1_FD, (ushort)Cam1_Min, (ushort)Cam1_Max).ToString());
                    SetLabelInvoke(lblWaveAvgRT, "0");
                }
                else if (bDf)
                {
                    SetLabelInvoke(lblWaveMinRT, Detect_Min(Cam1_DF, (ushort)Cam1_Min, (ushort)Cam1_Max).ToString());
                    SetLabelInvoke(lblWaveMaxRT, Detect_Max(Cam1_DF, (ushort)Cam1_Min, (ushort)Cam1_Max).ToString());
                    SetLabelInvoke(lblWaveAvgRT, Detect_Avg(Cam1_DF, (ushort)Cam1_Min, (ushort)Cam1_Max).ToString());
                }
                else
                {
                    SetLabelInvoke(lblWaveMinRT, "0");
                    SetLabelInvoke(lblWaveMaxRT, "0");
                    SetLabelInvoke(lblWaveAvgRT, "0");
                }
            }
            else
            {
                btnRTMinMax.Enabled = false;
                btnRTMin.Enabled = false;
                btnRTMax.Enabled = false;
            }

            if (bRB)
            {
                btnRBMinMax.Enabled = true;
                if (bDf && bCt)  // using fake data
                {
                    btnRBMin.Enabled = true;
                    btnRBMax.Enabled = true;
                }
                else
                {
                    btnRBMin.Enabled = false;
                    btnRBMax.Enabled = false;
                }

                if (bFd)
                {
                    SetLabelInvoke(lblWaveMinRB, Detect_Min(Cam2_FD, (ushort)Cam2_Min, (ushort)Cam2_Max).ToString());
                    SetLabelInvoke(lblWaveMaxRB, Detect_Max(Cam2_FD, (ushort)Cam2_Min, (ushort)Cam2_Max).ToString());
                    SetLabelInvoke(lblWaveAvgRB, "0");
                }
                else if (bDf)
                {
                    SetLabelInvoke(lblWaveMinRB, Detect_Min(Cam2_DF, (ushort)Cam2_Min, (ushort)Cam2_Max).ToString());
                    SetLabelInvoke(lblWaveMaxRB, Detect_Max(Cam2_DF, (ushort)Cam2_Min, (ushort)Cam2_Max).ToString());
                    SetLabelInvoke(lblWaveAvgRB, Detect_Avg(Cam2_DF, (ushort)Cam2_Min, (ushort)Cam2_Max).ToString());
                }
                else
                {
                    SetLabelInvoke(lblWaveMinRB, "0");
                    SetLabelInvoke(lblWaveMaxRB, "0");
                    SetLabelInvoke(lblWaveAvgRB, "0");
                }
            }
            else
            {
                btnRBMinMax.Enabled = false;
                btnRBMin.Enabled = false;
                btnRBMax.Enabled = false;
            }

            if (bLB)
            {
                btnLBMinMax.Enabled = true;
                if (bDf && bCt)  // using fake data
                {
                    btnLBMin.Enabled = true;
                    btnLBMax.Enabled = true;
                }
                else
                {
                    btnLBMin.Enabled = false;
                    btnLBMax.Enabled = false;
                }

                if (bFd)
                {
                    SetLabelInvoke(lblWaveMinLB, Detect_Min(Cam3_FD, (ushort)Cam3_Min, (ushort)Cam3_Max).ToString());
                    SetLabelInvoke(lblWaveMaxLB, Detect_Max(Cam3_FD, (ushort)Cam3_Min, (ushort)Cam3_Max).ToString());
                    SetLabelInvoke(lblWaveAvgLB, "0");
                }
                else if (bDf)
                {
                    SetLabelInvoke(lblWaveMinLB, Detect_Min(Cam3_DF, (ushort)Cam3_Min, (ushort)Cam3_Max).ToString());
                    SetLabelInvoke(lblWaveMaxLB, Detect_Max(Cam3_DF, (ushort)Cam3_Min, (ushort)Cam3_Max).ToString());
                    SetLabelInvoke(lblWaveAvgLB, Detect_Avg(Cam3_DF, (ushort)Cam3_Min, (ushort)Cam3_Max).ToString());
                }
                else
                {
                    SetLabelInvoke(lblWaveMinLB, "0");
                    SetLabelInvoke(lblWaveMaxLB, "0");
                    SetLabelInvoke(lblWaveAvgLB, "0");
                }
            }
            else
            {
                btnLBMinMax.Enabled = false;
                btnLBMin.Enabled = false;
                btnLBMax.Enabled = false;
            }



            // The Graphics is released before the finished bitmap is handed to pictureBox1.
            g.Dispose();
            pictureBox1.Image = GraphMap;   // paint the graph onto the box

        }

        private void btnSaveNow_Click(object sender, EventArgs e)
        {
            // This writes 0 to entry (224, 18), the same write that the flash prompts in Reset and
            // Close make when answered Yes.
            hgData data = hgUSB.FindData(224, 18);
            data.SetDataUser(0);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            hgData data;

            // The flash prompt only decides whether (224, 18) is written first; entry (224, 16) is
            // written afterward whatever the answer.
            if (hgUSB.NeedToWriteFlash == true)
            {
                if (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? ", "Write Flash?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    data = hgUSB.FindData(224, 18);
                    data.SetDataUser(0);
                }
            }

            data = hgUSB.FindData(224, 16);
            data.SetDataUser(0);
        }

        private void btnUSB_Click(object sender, EventArgs e)
        {
            // Toggles entry (0xF0, 145): a value of 0 becomes 1, and any nonzero value becomes 0.
            hgData data = hgUSB.FindData(0xF0, 145);
            if (data.Data == 0)
            {
                data.SetDataUser(1);
            }
            else
            {
                data.SetDataUser(0);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped and every camera flag is cleared before RequestGraph and
                // RequestCameraImage run, so those requests go out with no camera selected and no
                // tick redraws the graph during shutdown.
                this.timer1.Enabled = false;
                this.bLT = false;
                this.bRT = false;
                this.bLB = false;
                this.bRB = false;

                RequestGraph();
                RequestCameraImage();

                // Unsubscribing before the form closes means later hgUSB events no longer call
                // into this form's handlers.
                this.hgUSB.OnDataReceived -= IncommingDataHandler;
                this.hgUSB.OnDataStartStop -= IncommingStartStopHandler;

                if (hgUSB.NeedToWriteFlash == true)
                {
                    if (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? ", "Write Flash?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        hgData data = hgUSB.FindData(224, 18);
                        data.SetDataUser(0);
                    }
                }
            }
            catch (Exception)
            {

            }

            // The form closes even when any step above throws, because the catch swallows the
            // exception.
            this.Close();
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            // This tests only the two top cameras. If both are on, both are turned off; otherwise
            // both are turned on together with the DF curve. The bottom-camera flags are not
            // changed either way.
            if (this.bLT && this.bRT)
            {
                this.bLT = false;
                this.bRT = false;
            }
            else
            {
                this.bLT = true;
                this.bRT = true;
                bDf = true;
            }

            RequestGraph();
        }

        private void btnLeftTop_Click(object sender, EventArgs e)
        {
            this.bLT = !this.bLT;
            // The device write happens only when the camera is being switched on in cross wave
            // mode. When Cross_data is nonzero, entry (0xF0, 120) is first set to 0 and then to
            // this camera's code. Left top writes 1, right top 2, right bottom 3 and left bottom
            // 4.
            if ((this.bLT)&&(rbWaveModeCross.Checked))
            {
                if (Cross_data != 0)
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(0);

                    data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(1);
                }
                else
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(1);
                }
            }

            RequestGraph();
            RequestCameraImage();
        }

        private void btnRightTop_Click(object sender, EventArgs e)
        {
            // Same sequence as left top, but it writes code 2 to entry (0xF0, 120).
            this.bRT = !this.bRT;
            if ((this.bRT) && (rbWaveModeCross.Checked))
            {
                if (Cross_data != 0)
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(0);

                    data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(2);
                }
                else
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(2);
                }
            }
            RequestGraph();
            RequestCameraImage();
        }

        private void btnLeftBottom_Click(object sender, EventArgs e)
        {
            // Same sequence, but it writes code 4 to entry (0xF0, 120).
            this.bLB = !this.bLB;
            if ((this.bLB) && (rbWaveModeCross.Checked))
            {
                if (Cross_data != 0)
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(0);

                    data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(4);
                }
                else
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(4);
                }
            }
            RequestGraph();
            RequestCameraImage();
        }

        private void btnRightBottom_Click(object sender, EventArgs e)
        {
            // Same sequence, but it writes code 3 to entry (0xF0, 120).
            this.bRB = !this.bRB;
            if ((this.bRB) && (rbWaveModeCross.Checked))
            {
                if (Cross_data != 0)
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(0);

                    data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(3);
                }
                else
                {
                    hgData data = hgUSB.FindData(0xF0, 120);
                    data.SetDataUser(3);
                }
            }
            RequestGraph();
            RequestCameraImage();
        }

        private void btnDf_Click(object sender, EventArgs e)
        {
            // The curve-type flags apply to every selected camera together, so turning DF on shows
            // the DF curve of every camera that is on.
            this.bDf = !this.bDf;
            RequestGraph();
        }

        private void btnCt_Click(object sender, EventArgs e)
        {
            this.bCt = !this.bCt;
            RequestGraph();
        }

        private void btnFd_Click(object sender, EventArgs e)
        {
            this.bFd = !this.bFd;
            RequestGraph();
        }
    }
}
