/*
 * Runs a full-screen touch calibration session and shows a target under the pointer while the
 * device calibrates. Load builds a red and a gray target bitmap and starts three timers: timer3
 * drives the session, timer2 samples whether the pointer has stayed still, and timer1 redraws the
 * target from that flag. The device's replies arrive in IncommingDataHandler, which sets the mode
 * flags that timer3 reads. The form closes itself once those flags report that calibration ended
 * or the device was reset, or when Escape is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace alneMex
{
    public partial class frmTouchCalibration : Form
    {
        /// <summary>
        /// Only one of the two parent fields is set, depending on which constructor ran; both
        /// supply the shared hgUSB link.
        /// </summary>
        private frmMain hgFrmMain;
        private frmMainEasy hgFrmMainEasy;
        private hgComm hgUSB;

        /// <summary>
        /// Built once in Load and swapped into pictureBox1, so redrawing only moves the box and
        /// changes its Image.
        /// </summary>
        private Bitmap RedTargetBoard = null;
        private Bitmap GrayTargetBoard = null;

        /// <summary>
        /// Size unit for the target: the box is 12 units square, the dot 2 units across and the
        /// rings 5 and 9 units.
        /// </summary>
        private int redGrayPenWidth;
        private int blackPenWidth;
        /// <summary>
        /// Pointer position from the previous timer2 sample.
        /// </summary>
        private Point preMousePosition;

        /// <summary>
        /// True when the pointer did not move between two timer2 samples, 300 ms apart; timer1 then
        /// draws red instead of gray.
        /// </summary>
        private bool bMousePositionEqual;
        private bool bCalibrationMode; 
        private bool bCalibrationModeStarted;
        private bool bCalibrationModeEnded;

        /// <summary>
        /// The first calibration value reported after Load is the baseline, and a later value that
        /// differs from it ends the session; bsaved tells whether the baseline has been captured
        /// yet.
        /// </summary>
        private double datavalue;
        private double datavalueNew;
        private bool bsaved;
        public frmTouchCalibration(frmMain pParent)
        {
            hgFrmMain = pParent;
            hgUSB = hgFrmMain.hgUSB;
            // Subscribing here means the form receives device data from construction onward;
            // FormClosing removes the handler again.
            hgUSB.OnDataReceived += new DataReceivedEventHandler(this.IncommingDataHandler);
            InitializeComponent();
        }
        public frmTouchCalibration(frmMainEasy pParent)
        {
            hgFrmMainEasy = pParent;
            hgUSB = hgFrmMainEasy.hgUSB;
            hgUSB.OnDataReceived += new DataReceivedEventHandler(this.IncommingDataHandler);
            InitializeComponent();
        }

        private void IncommingDataHandler(Object sender, hgData e)
        {
            switch (e.Module)
            {
                case (int)MODULE_ID_LIST.MODULE_COMMAND:
                    switch (e.Mode)
                    {
                        case (int)DATA_TOUCH.EV_CALIBRATION:
                            if (e.Status == DataStatusType.Received)
                            {
                                // The first EV_CALIBRATION reply only records the baseline and
                                // marks calibration as running and started.
                                if(bsaved == false)
                                {
                                    datavalue = e.Data;
                                    bsaved = true;

                                    bCalibrationMode = true;
                                    bCalibrationModeStarted = true;
                                    bCalibrationModeEnded = false;
                                }
                                else
                                {
                                    datavalueNew = e.Data;

                                    // A changed value while calibration is running ends it.
                                    // bCalibrationModeStarted is always true in this branch,
                                    // because it is set together with bsaved.
                                    if((bCalibrationMode == true) && (datavalue != datavalueNew))
                                    {
                                        bCalibrationMode = false;
                                        if(bCalibrationModeStarted == true)
                                        {
                                            bCalibrationModeEnded = true;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    break;
                case (int)MODULE_ID_LIST.MODULE_SYSTEM:
                    switch (e.Mode)
                    {
                        case (int)DATA_SYSTEM.EV_SYSTEM_RESET:
                            if (e.Status == DataStatusType.Received)
                            {
                                // A device reset also ends the session, so timer3 closes the form
                                // on its next tick.
                                bCalibrationModeEnded = true;
                            }
                            break;
                    }
                    break;
            }
        }

        private void frmTouchCalibration_Load(object sender, EventArgs e)
        {
            // Hidden here and shown again in FormClosing; the target drawn by timer1 takes the
            // cursor's place.
            Cursor.Hide();
            redGrayPenWidth = 10;
            // Scales the target with the form: a form 1920 pixels wide gives a unit of 12, so the
            // box is 144 by 144.
            redGrayPenWidth = this.Width / 150;
            blackPenWidth = 1;
            bMousePositionEqual = false;
            bCalibrationMode = false;
            bCalibrationModeStarted = false;
            bCalibrationModeEnded = false;
            bsaved = false;
            pictureBox1.Width = redGrayPenWidth * 12;
            pictureBox1.Height = redGrayPenWidth * 12;
            RedTargetBoard = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            Graphics g = Graphics.FromImage(RedTargetBoard);
            g.Clear(Color.Transparent);
            SolidBrush sbRed = new SolidBrush(Color.Red);
            Pen penRed = new Pen(sbRed, redGrayPenWidth);
            Pen penBlack = new Pen(Color.Black, blackPenWidth);

            // With W as the box size and u as the unit, every shape is centred at W/2. For u = 12
            // and W = 144: the dot is at 60 and 24 wide; the inner ring is at (144-12)/2-24 = 42
            // and 60 wide; the outer ring is at 66-48 = 18 and 108 wide. All three are centred at
            // 72.
            g.FillEllipse(sbRed, (pictureBox1.Width - (redGrayPenWidth * 2)) / 2, (pictureBox1.Height - (redGrayPenWidth * 2)) / 2, redGrayPenWidth * 2, redGrayPenWidth * 2);
            g.DrawEllipse(penRed, (pictureBox1.Width - redGrayPenWidth) / 2 - (redGrayPenWidth * 2), (pictureBox1.Height - redGrayPenWidth) / 2 - (redGrayPenWidth * 2), redGrayPenWidth * 5, redGrayPenWidth * 5);
            g.DrawEllipse(penRed, (pictureBox1.Width - redGrayPenWidth) / 2 - (redGrayPenWidth * 4), (pictureBox1.Height - redGrayPenWidth) / 2 - (redGrayPenWidth * 4), redGrayPenWidth * 9, redGrayPenWidth * 9);

            // The black cross spans 6 units either side of the centre, which is the full width and
            // height of the box.
            g.DrawLine(penBlack, pictureBox1.Width / 2 - redGrayPenWidth * 6, pictureBox1.Height / 2, pictureBox1.Width / 2 + redGrayPenWidth * 6, pictureBox1.Height / 2);
            g.DrawLine(penBlack, pictureBox1.Width / 2, pictureBox1.Height / 2 - redGrayPenWidth * 6, pictureBox1.Width / 2, pictureBox1.Height / 2 + redGrayPenWidth * 6);

            g.Dispose();
            sbRed.Dispose();
            penRed.Dispose();
            //////////////////////////////
            GrayTargetBoard = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            g = Graphics.FromImage(GrayTargetBoard);
            g.Clear(Color.Transparent);
            SolidBrush sbGray = new SolidBrush(Color.Gray);
            Pen penGray = new Pen(sbGray, redGrayPenWidth);
            // The gray board repeats the red geometry exactly, so switching images never shifts
            // the target.
            g.FillEllipse(sbGray, (pictureBox1.Width - (redGrayPenWidth * 2)) / 2, (pictureBox1.Height - (redGrayPenWidth * 2)) / 2, redGrayPenWidth * 2, redGrayPenWidth * 2);
            g.DrawEllipse(penGray, (pictureBox1.Width - redGrayPenWidth) / 2 - (redGrayPenWidth * 2), (pictureBox1.Height - redGrayPenWidth) / 2 - (redGrayPenWidth * 2), redGrayPenWidth * 5, redGrayPenWidth * 5);
            g.DrawEllipse(penGray, (pictureBox1.Width - redGrayPenWidth) / 2 - (redGrayPenWidth * 4), (pictureBox1.Height - redGrayPenWidth) / 2 - (redGrayPenWidth * 4), redGrayPenWidth * 9, redGrayPenWidth * 9);

            g.DrawLine(penBlack, pictureBox1.Width / 2 - redGrayPenWidth * 6, pictureBox1.Height / 2, pictureBox1.Width / 2 + redGrayPenWidth * 6, pictureBox1.Height / 2);
            g.DrawLine(penBlack, pictureBox1.Width / 2, pictureBox1.Height / 2 - redGrayPenWidth * 6, pictureBox1.Width / 2, pictureBox1.Height / 2 + redGrayPenWidth * 6);

            g.Dispose();
            sbGray.Dispose();
            penGray.Dispose();
            penBlack.Dispose();
            // Timers start only after both bitmaps exist, because timer1 may assign them on its
            // first tick.
            timer1.Enabled = true;
            timer2.Enabled = true;
            timer3.Enabled = true;
        }

        private void DrawTargetBoardRed(int x, int y)
        {
            // Centres the box on the given point. The box is placed with screen cursor
            // coordinates, which match form coordinates while the borderless maximized form covers
            // its screen from the origin.
            pictureBox1.Left = x - (pictureBox1.Width / 2);
            pictureBox1.Top = y - (pictureBox1.Height / 2);
            pictureBox1.Image = RedTargetBoard;
        }

        private void DrawTargetBoardGray(int x, int y)
        {
            pictureBox1.Left = x - (pictureBox1.Width / 2);
            pictureBox1.Top = y - (pictureBox1.Height / 2);
            pictureBox1.Image = GrayTargetBoard;
        }

        private void Run_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        {
                            // Escape resets the device before closing, so the device leaves
                            // calibration as well as the window.
                            ResetDevice();

                            Close();
                        }
                        break;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void frmTouchCalibration_KeyDown(object sender, KeyEventArgs e)
        {
            Run_KeyDown(null, e);

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The target shows only while calibration is running.
            if(bCalibrationMode == true)
            {
                if(bMousePositionEqual == true )
                {
                    DrawTargetBoardRed(Control.MousePosition.X, Control.MousePosition.Y);
                }
                else
                {
                    DrawTargetBoardGray(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // Compares against the sample taken one interval earlier.
            if (preMousePosition == Control.MousePosition)
            {
                bMousePositionEqual = true;
            }
            else
            {
                bMousePositionEqual = false;
            }

            preMousePosition = Control.MousePosition;
        }

        private void CalibrationOn()
        {
            try
            {
                // Does nothing unless the device is connected and calibration is not already on.
                // bCalibrationMode is set locally, so the request is sent only once, even before
                // the device answers.
                if ((hgUSB.Connected == true) && (bCalibrationMode == false))
                {
                    hgData tmpData = hgUSB.FindData((int)MODULE_ID_LIST.MODULE_SYSTEM, (int)DATA_SYSTEM.SET_CALIBRATION);
                    // Writing 1 to the SET_CALIBRATION item asks the device to enter calibration.
                    tmpData.SetDataUser(1);
                    bCalibrationMode = true;
                }
            }
            catch (Exception ee)
            {
            }
        }

        private void ResetDevice()
        {
            try
            {
                hgData tmpData = hgUSB.FindData((int)MODULE_ID_LIST.MODULE_SYSTEM, (int)DATA_SYSTEM.SET_SYSTEM_RESET);
                // Writing 1 to the SET_SYSTEM_RESET item asks the device to reset; any failure is
                // ignored.
                tmpData.SetDataUser(1);
            }
            catch (Exception ee)
            {
            }
        }

        private void timer3_Tick(object sender, EventArgs e)
        {
            try 
            { 
                // Steps through the session every 500 ms. Trace: tick 1 calls CalibrationOn, which
                // sets the mode flag; later ticks poll GET_CALIBRATION; the first reply sets the
                // baseline; a reply with a different value sets the ended flag; the next tick
                // closes the form.
                if ((bCalibrationMode == false) && (bCalibrationModeStarted == false))
            {
                CalibrationOn();
            }
            else if(bCalibrationModeEnded == true)
            {
                Close();
            }
            else
            {
                hgUSB.SendRequest((int)MODULE_ID_LIST.MODULE_COMMAND, (int)DATA_TOUCH.GET_CALIBRATION);
            }
            }
            catch (Exception ee)
            {
            }
        }

        /// <summary>
        /// Stops the timers and detaches from device data so nothing runs against a closing form,
        /// then releases the target bitmaps made in Load.
        /// </summary>
        private void frmTouchCalibration_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
            // Closing order matters: the timers stop and the handler detaches first, so nothing
            // redraws during teardown.
            Cursor.Show();
            timer1.Enabled = false;
            timer2.Enabled = false;
            timer3.Enabled = false;
            //EventHander del for incomming data
            hgUSB.OnDataReceived -= new DataReceivedEventHandler(this.IncommingDataHandler);
            // The image is cleared before the bitmaps are disposed, so the picture box never
            // paints a disposed bitmap.
            pictureBox1.Image = null;
            RedTargetBoard.Dispose();
            GrayTargetBoard.Dispose();
            }
            catch (Exception ee)
            {
            }

        }
    }
}
