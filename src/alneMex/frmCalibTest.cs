/*
 * Shows a borderless, maximized calibration test pattern for a touch device: crosshair lines at
 * fixed points of the active touch area, each labelled with its screen position and the angle it
 * makes at each of the four area corners. The constructor sends six size requests over the
 * parent's hgComm object, and IncommingDataHandler stores each reply and raises a flag once six
 * have been counted. Load first shows a modal input dialog, then enables timer1, which polls that
 * flag. When it is set, timer1 derives the area size and pixel ratios from the replies and
 * margins, draws once into a bitmap shown in pictureBox1, and stops listening. Escape closes the
 * form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace alneMex
{
    public partial class frmCalibTest : Form
    {
        /// <summary>
        /// hgSystem is the module code sent with every request and the only module
        /// IncommingDataHandler accepts. The six constants after it are mode codes, one per size
        /// value; each is sent once in the constructor and matched to its own field in the reply
        /// handler.
        /// </summary>
        private const byte hgSystem = 240;
        private const byte calteMexWidth = 148;
        private const byte calteMexHeight = 149;
        private const byte hgLSpace = 152;
        private const byte hgRSpace = 153;
        private const byte hgBSpace = 154;
        private const byte hgTSpace = 155;

        /// <summary>
        /// Only the field matching the parent's type is set, and the other stays null. Both serve
        /// only to reach the parent's hgUSB.
        /// </summary>
        private frmMain hgFrmMain;
        private frmMainEasy hgFrmMainEasy;

        /// <summary>
        /// Taken from the parent form, not created here. This form adds IncommingDataHandler to its
        /// OnDataReceived event and removes it on Escape, on a cancelled dialog, or once the
        /// pattern has been drawn.
        /// </summary>
        private hgComm hgUSB;

        /// <summary>
        /// Screen margins inside the touch extent, in the same units as TouchWidth and TouchHeight,
        /// since timer1_Tick subtracts them from those. They are public, and no code in this class
        /// assigns them; timer1_Tick first reads them after the input dialog has been accepted.
        /// </summary>
        public Double LMargin;
        public Double RMargin;
        public Double TMargin;
        public Double BMargin;

        // touch area size (unit char = pixel)
        private Double TouchWidth;
        private Double TouchHeight;
        /// <summary>
        /// Unused border on each side between the full touch extent and the active area. All four
        /// start at zero and are replaced by device replies.
        /// </summary>
        private Double TouchLSpace;
        private Double TouchRSpace;
        private Double TouchTSpace;
        private Double TouchBSpace;

        /// <summary>
        /// Size of the active area, which is the touch extent minus the spaces on both sides.
        /// Points passed to the angle helpers and to TouchArea2ScreenX/Y are measured from this
        /// area's top-left corner.
        /// </summary>
        private Double AreaWidth;
        private Double AreaHeight;

        /// <summary>
        /// Touch units per form pixel. Both ratios are zero until timer1_Tick sets them, so drawing
        /// must not start earlier.
        /// </summary>
        private Double PixelRatioX;
        private Double PixelRatioY;

        /// <summary>
        /// Touch units covered by the visible screen, which is the touch extent with the margins
        /// removed.
        /// </summary>
        private Double ScreenWidth;
        private Double ScreenHeight;

        /// <summary>
        /// Set by IncommingDataHandler and polled by timer1_Tick. It is never cleared once set.
        /// </summary>
        private Boolean BasicSizeInfoReceived;
        /// <summary>
        /// Counts accepted replies, not distinct modes, so a repeated reply for one mode also moves
        /// it toward six.
        /// </summary>
        private int BasicSizeInfoReceivedCnt;

        /// <summary>
        /// The parent must be a frmMain or frmMainEasy, because hgUSB comes only from one of those
        /// and is used right after the two checks.
        /// </summary>
        public frmCalibTest(Form pParent)
        {
            if (pParent is frmMainEasy)
            {
                hgFrmMainEasy = (frmMainEasy)pParent;
                hgUSB = hgFrmMainEasy.hgUSB;
            }
            if (pParent is frmMain)
            {
                hgFrmMain = (frmMain)pParent;
                hgUSB = hgFrmMain.hgUSB;
            }
            // Subscribing before the requests are sent means a reply cannot arrive before the
            // handler is attached.
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            // touch area size (unit char = pixel)
            BasicSizeInfoReceived = false;
            BasicSizeInfoReceivedCnt = 0;
            // Until replies arrive, the touch extent defaults to the primary screen's pixel size
            // and the spaces default to zero. The matching replies overwrite these defaults.
            TouchWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            TouchHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            TouchLSpace = 0;
            TouchRSpace = 0;
            TouchTSpace = 0;
            TouchBSpace = 0;

            // One request per size value, all with module hgSystem. The handler accepts the
            // replies in any order and counts them rather than waiting for a particular one.
            hgUSB.SendRequest(hgSystem, calteMexWidth);
            hgUSB.SendRequest(hgSystem, calteMexHeight);
            hgUSB.SendRequest(hgSystem, hgLSpace);
            hgUSB.SendRequest(hgSystem, hgRSpace);
            hgUSB.SendRequest(hgSystem, hgBSpace);
            hgUSB.SendRequest(hgSystem, hgTSpace);

            // The reply handler only writes fields, so replies handled before InitializeComponent
            // runs do not touch pictureBox1 or timer1.
            InitializeComponent();
        }

        /// <summary>
        /// Only Escape is handled, and other keys do nothing. Any exception from unsubscribing or
        /// closing is shown in a message box instead of propagating.
        /// </summary>
        private void frmCalibTest_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                Keys keycode = e.KeyCode;
                switch (keycode)
                {
                    case Keys.Escape:
                        // Escape is the only way out once the grid is shown, because the form is
                        // maximized and has no border. Replies still due no longer reach it.
                        hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
                        Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The form stays hidden while the modal input dialog, which receives this form as its
        /// argument, is open. On Cancel the form unsubscribes and closes without drawing; otherwise
        /// it reappears and timer1 starts polling for the device replies.
        /// </summary>
        private void frmCalibTest_Load(object sender, EventArgs e)
        {
            this.Hide();
            frmDistortionUserInputBasicInfo f = new frmDistortionUserInputBasicInfo(this);
            DialogResult result = f.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
                Close();
                return;
            }
            this.Show();
            // InitializeComponent sets no Interval on timer1, so it ticks at the WinForms default
            // of 100 ms until all replies are in.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Converts an area x to a form pixel x. LMargin - TouchLSpace is how far the screen's left
        /// edge lies from the area's left edge in touch units, and dividing by PixelRatioX turns
        /// touch units into pixels. Example: LMargin 50, TouchLSpace 20, PixelRatioX 2 and x = 230
        /// give (230 - 30) / 2 = 100.
        /// </summary>
        private Double TouchArea2ScreenX(Double x)
        {
            return (x - (LMargin - TouchLSpace)) / PixelRatioX;
        }

        /// <summary>
        /// Same conversion vertically, using the top margin, the top space and PixelRatioY.
        /// </summary>
        private Double TouchArea2ScreenY(Double y)
        {
            return (y - (TMargin - TouchTSpace)) / PixelRatioY;
        }

        /// <summary>
        /// Draws sixteen reference points into a new bitmap the size of the form and shows it
        /// through pictureBox1. Each point gets a full-width horizontal line and a full-height
        /// vertical line through it, plus a label with its form pixel position and its four corner
        /// angles. Points are chosen in area coordinates and converted with TouchArea2ScreenX/Y, so
        /// PixelRatioX/Y, AreaWidth and AreaHeight must already be set.
        /// </summary>
        private void drawLines()
        {
            int thickness = 1;
            System.Drawing.Pen blackPen = new System.Drawing.Pen(Color.Black, thickness);
            System.Drawing.Pen redPen = new System.Drawing.Pen(Color.Red, thickness);
            System.Drawing.Pen greenPen = new System.Drawing.Pen(Color.Green, thickness);

            // The bitmap takes the form's current size, which is the maximized size here, because
            // Load shows the form before timer1 starts.
            Bitmap bmp = new Bitmap(this.Width, this.Height); //设置画板的大小
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp); //获取这个画板的句柄
            System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            System.Drawing.SolidBrush greenBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Green);
            System.Drawing.SolidBrush redBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
            String topLineValueString;
            String leftTopString;
            String rightTopString;
            String rightBottomString;
            String leftBottomString;
            Double y;
            Double x;

            //100 mm
            y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
            // The y above lies 100 form pixels (100 * PixelRatioY touch units) above the area's
            // bottom, shifted further up by the top offset TMargin - TouchTSpace. x is where a ray
            // from the top-left corner, 88.75 degrees below the top edge, reaches that depth: y /
            // tan(88.75°), roughly y / 45.8. This puts the point just inside the left edge.
            x = GetLeftTopX(y, 88.75);

            g.DrawLine(blackPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(blackPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            // Each label starts with a line break, so its first text line sits one line below the
            // drawing position. The printed x,y are form pixels with four decimals, while the
            // angles are computed from area coordinates.
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            // The -95 lifts the label above the horizontal line. Other points use their own
            // vertical offsets, and an x offset of -140 places a label to the left of the vertical
            // line.
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, blackBrush, (float)TouchArea2ScreenX(x), (float)(TouchArea2ScreenY(y)) - 95);

            y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
            // Mirror of the first point about the area's vertical centre: same y, with x measured
            // back from the right edge.
            x = AreaWidth - GetLeftTopX(y, 88.75);

            g.DrawLine(blackPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(blackPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, blackBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 95);

            //45 angle
            x = AreaWidth / 2;
            // With x at half the area width, tan 45° = 1 gives y = x, so in an area 1000 wide the
            // point is (500, 500).
            y = GetLeftTopY(x, 45);
            g.DrawLine(greenPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(greenPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, greenBrush, (float)TouchArea2ScreenX(x), (float)(TouchArea2ScreenY(y)) - 85);

            //1.25 angle
            x = AreaWidth / 2;
            // tan 1.25° is about 0.0218, so at x = 500 this point is only about 10.9 units below
            // the top edge.
            y = GetLeftTopY(x, 1.25);
            g.DrawLine(greenPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(greenPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, greenBrush, (float)TouchArea2ScreenX(x), (float)(TouchArea2ScreenY(y)) - 10);

            //100 mm
            y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
            // The y on the line above only serves to find the same x as the first point; the next
            // line replaces it.
            x = GetLeftTopX(y, 88.75);

            // This y equals AreaHeight minus the first point's y, mirroring it about the
            // horizontal centre, so this point is the top-left counterpart of the first.
            y = 100 * PixelRatioY + (TMargin - TouchTSpace);

            g.DrawLine(blackPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(blackPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, blackBrush, (float)TouchArea2ScreenX(x), (float)(TouchArea2ScreenY(y)));

            y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
            // Top-right counterpart: the mirrored x of the second point combined with the mirrored
            // y above.
            x = AreaWidth - GetLeftTopX(y, 88.75);

            y = 100 * PixelRatioY + (TMargin - TouchTSpace);

            g.DrawLine(blackPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(blackPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, blackBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)));

            //45 angle
            x = AreaWidth / 2;
            y = GetLeftTopY(x, 45);
            // Reflecting y through the area height moves the 45-degree point to the same distance
            // from the bottom edge that it had from the top.
            y = AreaHeight - y;
            g.DrawLine(greenPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(greenPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, greenBrush, (float)TouchArea2ScreenX(x), (float)(TouchArea2ScreenY(y)) - 10);

            //1.25 angle
            x = AreaWidth / 2;
            y = GetLeftTopY(x, 1.25);
            // Same reflection for the 1.25-degree point, which now lies about 10.9 units above the
            // bottom edge in the 1000-wide example.
            y = AreaHeight - y;
            g.DrawLine(greenPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(greenPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, greenBrush, (float)TouchArea2ScreenX(x), (float)(TouchArea2ScreenY(y)) - 85);

            //1/6 angle
            x = AreaWidth / 6;
            // The red points form a grid with columns at 1/6, 1/3, 2/3 and 5/6 of the area width
            // and rows at 1/4 and 3/4 of its height. They use plain fractions, not angles;
            // AreaWidth / 6 * 4 below is the two-thirds column.
            y = AreaHeight / 4;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y) - 0));

            //1/3 angle
            x = AreaWidth / 3;
            y = AreaHeight / 4;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 0);

            //2/3 angle
            x = AreaWidth / 6 * 4;
            y = AreaHeight / 4;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 0);

            //5/6 angle
            x = AreaWidth / 6 * 5;
            y = AreaHeight / 4;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 0);

            //1/6 angle
            x = AreaWidth / 6;
            // The second row repeats the four columns at three quarters of the area height.
            y = AreaHeight / 4 * 3;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 0);

            //1/3 angle
            x = AreaWidth / 3;
            y = AreaHeight / 4 * 3;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 0);

            //2/3 angle
            x = AreaWidth / 6 * 4;
            y = AreaHeight / 4 * 3;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 0);

            //5/6 angle
            x = AreaWidth / 6 * 5;
            y = AreaHeight / 4 * 3;
            g.DrawLine(redPen, (float)TouchArea2ScreenX(x), 0, (float)TouchArea2ScreenX(x), this.Height);
            g.DrawLine(redPen, 0, (float)TouchArea2ScreenY(y), this.Width, (float)TouchArea2ScreenY(y));
            topLineValueString = System.Environment.NewLine + " x,y = ( " + TouchArea2ScreenX(x).ToString("F4") + " , " + TouchArea2ScreenY(y).ToString("F4") + " )";
            leftTopString = System.Environment.NewLine + " LT = ( " + GetLeftTopAngle(x, y).ToString("F4") + " )";
            rightTopString = System.Environment.NewLine + " RT = ( " + GetRightTopAngle(x, y).ToString("F4") + " )";
            rightBottomString = System.Environment.NewLine + " RB = ( " + GetRightBottomAngle(x, y).ToString("F4") + " )";
            leftBottomString = System.Environment.NewLine + " LB = ( " + GetLeftBottomAngle(x, y).ToString("F4") + " )";
            g.DrawString(topLineValueString + leftTopString + rightTopString + rightBottomString + leftBottomString, this.Font, redBrush, (float)TouchArea2ScreenX(x) - 140, (float)(TouchArea2ScreenY(y)) - 0);

            // The Graphics, pens and brushes are released here. The bitmap stays in use as
            // pictureBox1's image.
            g.Dispose();
            blackPen.Dispose();
            redPen.Dispose();
            greenPen.Dispose();
            blackBrush.Dispose();
            greenBrush.Dispose();
            redBrush.Dispose();

            // pictureBox1 is stretched over the whole form before the bitmap is assigned, so the
            // image's pixels line up with form pixels from the top-left corner.
            pictureBox1.Left = 0;
            pictureBox1.Top = 0;
            pictureBox1.Width = this.Width;
            pictureBox1.Height = this.Height;
            pictureBox1.Image = bmp;

        }

        /// <summary>
        /// Scales a form x to the range 0 to 0x8000 by its fraction of the form width, then
        /// truncates toward zero. Example: x = 450 on a 900-pixel-wide form gives 0.5 * 32768 =
        /// 16384, returned as the text "16384".
        /// </summary>
        private String ToUsbX(Double x)
        {
            return ((int)(x / this.Width * 0x8000)).ToString();
        }

        /// <summary>
        /// Same scaling vertically against the form height.
        /// </summary>
        private String ToUsbY(Double y)
        {
            return ((int)(y / this.Height * 0x8000)).ToString();
        }

        /// <summary>
        /// Degree/radian conversions used by the angle helpers. For example, ToAngle(Math.PI / 4)
        /// is 45.
        /// </summary>
        private Double ToAngle(Double radian)
        {
            return radian * (180 / Math.PI);
        }

        private Double ToRadian(Double angle)
        {
            return Math.PI / 180 * angle;
        }

        /// <summary>
        /// Angle in degrees at the area's top-left corner, between the top edge and the line to (x,
        /// y); for example, (100, 100) gives 45. LT and RB are measured from a horizontal edge, and
        /// RT and LB from a vertical edge. For points inside the area, each result lies between 0
        /// and 90.
        /// </summary>
        private Double GetLeftTopAngle(Double x, Double y)
        {
            return ToAngle(Math.Atan2(y, x));
        }

        /// <summary>
        /// Divides the distance to the right edge by the depth from the top, so the angle is taken
        /// from the right edge. Example: in a 1000-wide area, (900, 100) gives 45.
        /// </summary>
        private Double GetRightTopAngle(Double x, Double y)
        {
            return ToAngle(Math.Atan2(AreaWidth - x, y));
        }

        /// <summary>
        /// Divides the distance from the left edge by the height above the bottom, so the angle is
        /// taken from the left edge.
        /// </summary>
        private Double GetLeftBottomAngle(Double x, Double y)
        {
            return ToAngle(Math.Atan2(x, AreaHeight - y));
        }

        /// <summary>
        /// Divides the height above the bottom by the distance to the right edge, so the angle is
        /// taken from the bottom edge.
        /// </summary>
        private Double GetRightBottomAngle(Double x, Double y)
        {
            return ToAngle(Math.Atan2(AreaHeight - y, AreaWidth - x));
        }

        /// <summary>
        /// Inverse of GetLeftTopAngle for a given depth: the x at which a ray from the top-left
        /// corner, at the given angle below the top edge, reaches y. An angle of 0 makes the
        /// tangent zero and the result infinite for a positive y.
        /// </summary>
        private Double GetLeftTopX(Double y, Double angle)
        {
            return y / Math.Tan(ToRadian(angle));
        }

        /// <summary>
        /// The y that a ray from the top-left corner at the given angle reaches at x.
        /// GetLeftTopAngle of that point returns the same angle.
        /// </summary>
        private Double GetLeftTopY(Double x, Double angle)
        {
            return x * Math.Tan(ToRadian(angle));
        }

        /// <summary>
        /// Polls until all six replies have been counted, then derives sizes and draws once. The
        /// area, screen size and ratios must be set before drawLines, which divides by the ratios.
        /// Disabling the timer and removing the handler stop further redraws and any later change
        /// to the touch fields.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (BasicSizeInfoReceived == true)
            {
                AreaWidth = TouchWidth - TouchLSpace - TouchRSpace;
                AreaHeight = TouchHeight - TouchTSpace - TouchBSpace;
                // Example: TouchWidth 2000 with margins of 100 on each side and a 900-pixel-wide
                // form gives ScreenWidth 1800 and PixelRatioX 2.0. At that ratio, 100 form pixels
                // span 200 touch units.
                ScreenWidth = TouchWidth - LMargin - RMargin;
                ScreenHeight = TouchHeight - TMargin - BMargin;
                PixelRatioX = ScreenWidth / (this.Width);
                PixelRatioY = ScreenHeight / (this.Height);
                drawLines();
                timer1.Enabled = false;
                hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
            }
        }

        /// <summary>
        /// Ignores every module except hgSystem, then routes each reply by mode to its size field.
        /// Only replies with status Received store a value and count. Any other status is dropped,
        /// so if a request never gets a Received reply the count stays below six, the timer keeps
        /// polling and nothing is drawn.
        /// </summary>
        private void IncommingDataHandler(object sender, hgData e)
        {
            switch (e.Module)
            {
                case hgSystem:
                    break;

                default:
                    return;
            }
            switch (e.Mode)
            {
                case calteMexWidth:
                    if (e.Status == DataStatusType.Received)
                    {
                        TouchWidth = e.Data;
                        BasicSizeInfoReceivedCnt++;
                    }
                    break;
                case calteMexHeight:
                    if (e.Status == DataStatusType.Received)
                    {
                        TouchHeight = e.Data;
                        BasicSizeInfoReceivedCnt++;
                    }
                    break;
                case hgLSpace:
                    if (e.Status == DataStatusType.Received)
                    {
                        TouchLSpace = e.Data;
                        BasicSizeInfoReceivedCnt++;
                    }
                    break;
                case hgRSpace:
                    if (e.Status == DataStatusType.Received)
                    {
                        TouchRSpace = e.Data;
                        BasicSizeInfoReceivedCnt++;
                    }
                    break;
                case hgBSpace:
                    if (e.Status == DataStatusType.Received)
                    {
                        TouchBSpace = e.Data;
                        BasicSizeInfoReceivedCnt++;
                    }
                    break;
                case hgTSpace:
                    if (e.Status == DataStatusType.Received)
                    {
                        TouchTSpace = e.Data;
                        BasicSizeInfoReceivedCnt++;
                    }
                    break;
            }
            // Six is the number of requests sent. Once the flag is set, the next timer1 tick picks
            // it up.
            if (BasicSizeInfoReceivedCnt >= 6)
            {
                BasicSizeInfoReceived = true;
            }
        }
    }
}
