/*
 * Runs a full-screen, timer-driven check and calibration of a corner-camera touch frame over the
 * parent's hgComm link. On load it confirms that the device answers, requests the frame geometry
 * and the stored per-camera shift angles, and writes 1 to value 65 on the four camera modules.
 * Replies arrive in IncommingDataHandler, which stores them and, once the required angles are in
 * while a red target is shown, calls ReceivedAngles. timer1_Tick drives the phase held in
 * TargetLocation: it draws red or green targets, commits a phase once angles have stopped arriving
 * for two timer intervals, and in the last phase draws each camera's view wedge. ReceivedAngles
 * turns angles into touch coordinates through CalcTouchXY, writes shift angles and calibration
 * values back to the device, and moves to the next phase.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace alneMex
{   
    public class frmInstallerConfig4CamCheck : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stroke width of the target rings, and every target dimension is a multiple of it. At 20
        /// the picture box is 240×240, the center disc is 40 pixels across, the rings are 100 and
        /// 180 pixels, and the crosshair is 240 long.
        /// </summary>
        int redGreenPenWidth = 20;
        int blackPenWidth = 1;
        #region "Class and Private variables"

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer1;

        private System.Windows.Forms.Label lblRIGHT;
        private System.Windows.Forms.Label lblLEFT;
        private System.Windows.Forms.Label lblDOWN;
        private System.Windows.Forms.Label lblUP;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label label1;
        private Label lblReconfiguration;
        private Label lblDone;
        /// <summary>
        /// Only one of the two parent references is set, depending on which constructor ran. hgUSB
        /// and bIs4Cams are copied from that parent when the form is built.
        /// </summary>
        private frmMain hgFrmMain;
        private frmMainEasy hgFrmMainEasy;
        private hgComm hgUSB;
        /// <summary>
        /// When false, only the LT and RT angles gate ReceivedAngles in the handler and the timer,
        /// and DrawShadows draws only the two top wedges.
        /// </summary>
        private bool bIs4Cams;

        /// <summary>
        /// Stamped at the end of every IncommingDataHandler call. timer1_Tick treats a gap longer
        /// than two timer intervals as the end of a touch.
        /// </summary>
        private DateTime LastDataReceivedTime;
        /// <summary>
        /// Start time of a held arrow press. timer1_Tick starts repeating the nudge once the hold
        /// is older than 500 ms.
        /// </summary>
        private DateTime ButtonDownTime;
        private byte LastReceivedMode;
        private byte LastReceivedModule;
        /// <summary>
        /// Module/mode pair that WaitForReceiving is waiting for. IncommingDataHandler sets
        /// WaitingMsgReceived when any message with both values arrives, whether or not it answers
        /// the current request.
        /// </summary>
        private byte WaitingMsgMode;
        private byte WaitingMsgModule;
        private bool WaitingMsgReceived;

        /// <summary>
        /// Pixel offset of the center target from the middle of the form. Each arrow step changes
        /// it by one, and lblX/lblY show the current value; Load shows whatever value the field
        /// already holds.
        /// </summary>
        public int TargetBoard_Shift_X;
        public int TargetBoard_Shift_Y;
        /// <summary>
        /// Phase of the check: 0 resets, 1 is the center target, 2 to 5 are the corner targets LT,
        /// RT, RB and LB in that order, and 6 is the testing view with camera wedges.
        /// </summary>
        private int TargetLocation = 0;

        /// <summary>
        /// Per-camera correction in degrees, added to each reported angle before rays are
        /// intersected. It is loaded from device modes 0xF6–0xF9, which hold radians, and
        /// recomputed when the center phase commits.
        /// </summary>
        private double MidBasisShiftAngle_LT;
        private double MidBasisShiftAngle_RT;
        private double MidBasisShiftAngle_RB;
        private double MidBasisShiftAngle_LB;

        /// <summary>
        /// Latest raw angle in degrees from each camera's mode 0x32 report, stored by
        /// IncommingDataHandler.
        /// </summary>
        private double Angle_LT;
        private double Angle_LB;
        private double Angle_RB;
        private double Angle_RT;

        private double Thickness_LT;
        private double Thickness_LB;
        private double Thickness_RB;
        private double Thickness_RT;

        /// <summary>
        /// Each flag is set when its camera's angle arrives and cleared by ResetToGetAngles, so a
        /// phase commit waits for fresh angles from every required camera.
        /// </summary>
        private bool b_LT_AngleReceived;
        private bool b_RT_AngleReceived;
        private bool b_RB_AngleReceived;
        private bool b_LB_AngleReceived;
        /// <summary>
        /// Record of which target color was drawn last. The handler only calls ReceivedAngles while
        /// the red flag is set and the green flag is clear.
        /// </summary>
        private bool b_IsRedTargetBoard;
        private bool b_IsGreenTargetBoard;



        /// <summary>
        /// Two-step flags for each phase. The first ReceivedAngles call in a phase sets the flag,
        /// which turns the target green. The second call, made once the touch has ended, computes
        /// the point and advances the phase.
        /// </summary>
        private bool b_LT_Received;
        private bool b_RT_Received;
        private bool b_RB_Received;
        private bool b_LB_Received;
        private bool b_Center_Received;

        /// <summary>
        /// Frame geometry in device units, filled from modes 0x94–0x9B by the handler or read back
        /// from the hgComm cache in DoBeforeCalibration.
        /// </summary>
        private double Main_Width;
        private double Main_Height;
        private double Main_Space_Up;
        private double Main_Space_Down;
        private double Main_Space_Left;
        private double Main_Space_Right;

        /// <summary>
        /// Screen area inside the frame margins. AngleIN is the diagonal's angle from the
        /// horizontal in degrees, and AngleOUT is its complement from the vertical.
        /// </summary>
        private double Screen_Width;
        private double Screen_Height;
        private double AngleIN;
        private double AngleOUT;

        /// <summary>
        /// Virtual screen with the width fixed at 1 and the height equal to
        /// Screen_Height/Screen_Width. The two ratios stretch each axis onto the 0..32767 output
        /// range.
        /// </summary>
        private double v_width;
        private double v_height;
        private double v_ratio_x_abs;
        private double v_ratio_y_abs;

        /// <summary>
        /// Calibration results: the center comes from phase 1, and the shift and rate come from
        /// phase 5. Only the center and the two rates are written to the device.
        /// </summary>
        private double calibration_center_x = 0;
        private double calibration_center_y = 0;
        private double calibration_shift_x = 0;
        private double calibration_shift_y = 0;
        private double calibration_rate_x = 0;
        private double calibration_rate_y = 0;

        /// <summary>
        /// Output of CalcTouchXY in 0..32767 units. Each corner phase copies it into its own pair
        /// before the next CalcTouchXY call overwrites it.
        /// </summary>
        private double touch_x = 0;
        private double touch_y = 0;
        private double LT_x = 0;
        private double LT_y = 0;
        private double RT_x = 0;
        private double RT_y = 0;
        private double RB_x = 0;
        private double RB_y = 0;
        private double LB_x = 0;
        private double LB_y = 0;

        /// <summary>
        /// DrawShadowsInit runs once per entry to phase 6. The flag is cleared by the timer's phase
        /// 0 and by the RB corner commit.
        /// </summary>
        private bool b_DrawShadowsInit;
        /// <summary>
        /// Hold state for the arrow labels. The index is 1 for up, 2 for down, 3 for left and 4 for
        /// right, matching the repeat switch in timer1_Tick.
        /// </summary>
        private bool bButtonMouseDown;
        private int iButtonMouseIndex;
        /// <summary>
        /// Both bitmaps are created only on first use, at the picture box size of that moment, and
        /// reused for every later redraw.
        /// </summary>
        private Bitmap ShadowsBitmap;
        private Bitmap TargetBoard;
        /// <summary>
        /// Set by timer1_Tick while angles are still streaming or incomplete. ReceivedAngles will
        /// not commit a phase while this is true.
        /// </summary>
        private bool b_Touched;
        private Label lblAuto;
        private Label lblResult;

        #endregion

        #region "Constructors"
        /// <summary>
        /// Designer constructor: it subscribes to no handler and leaves hgUSB unset.
        /// </summary>
        public frmInstallerConfig4CamCheck()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Uses the parent's hgComm connection and 4-camera flag and listens for its replies.
        /// </summary>
        public frmInstallerConfig4CamCheck(frmMain pParent)
        {
            hgFrmMain = pParent;
            hgUSB = hgFrmMain.hgUSB;
            bIs4Cams = hgFrmMain.bIs4Cams;
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            InitializeComponent();
        }
        /// <summary>
        /// Same wiring as the frmMain constructor, but the connection and camera-count flag come
        /// from a frmMainEasy parent. The handler attached here is removed again in FormClosing.
        /// </summary>
        public frmInstallerConfig4CamCheck(frmMainEasy pParent)
        {
            hgFrmMainEasy = pParent;
            hgUSB = hgFrmMainEasy.hgUSB;
            bIs4Cams = hgFrmMainEasy.bIs4Cams;
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Disposing the designer container also disposes timer1, which was created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. timer1 gets no Interval here, so it runs at the Windows Forms default
        /// of 100 ms. Reconfiguration and Done start hidden and disabled. The form is borderless
        /// and maximized, and KeyPreview lets the form's KeyDown see keys before the labels do.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblRIGHT = new System.Windows.Forms.Label();
            this.lblLEFT = new System.Windows.Forms.Label();
            this.lblDOWN = new System.Windows.Forms.Label();
            this.lblUP = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.lblX = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblReconfiguration = new System.Windows.Forms.Label();
            this.lblDone = new System.Windows.Forms.Label();
            this.lblAuto = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(386, 137);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(417, 413);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblRIGHT
            // 
            this.lblRIGHT.AutoSize = true;
            this.lblRIGHT.BackColor = System.Drawing.Color.Transparent;
            this.lblRIGHT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblRIGHT.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRIGHT.ForeColor = System.Drawing.Color.White;
            this.lblRIGHT.Location = new System.Drawing.Point(112, 84);
            this.lblRIGHT.MinimumSize = new System.Drawing.Size(80, 0);
            this.lblRIGHT.Name = "lblRIGHT";
            this.lblRIGHT.Size = new System.Drawing.Size(80, 26);
            this.lblRIGHT.TabIndex = 18;
            this.lblRIGHT.Text = "RIGHT";
            this.lblRIGHT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblRIGHT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblRIGHT_MouseDown);
            this.lblRIGHT.MouseLeave += new System.EventHandler(this.lblRIGHT_MouseLeave);
            this.lblRIGHT.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblRIGHT_MouseUp);
            // 
            // lblLEFT
            // 
            this.lblLEFT.AutoSize = true;
            this.lblLEFT.BackColor = System.Drawing.Color.Transparent;
            this.lblLEFT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLEFT.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLEFT.ForeColor = System.Drawing.Color.White;
            this.lblLEFT.Location = new System.Drawing.Point(15, 84);
            this.lblLEFT.MinimumSize = new System.Drawing.Size(80, 0);
            this.lblLEFT.Name = "lblLEFT";
            this.lblLEFT.Size = new System.Drawing.Size(80, 26);
            this.lblLEFT.TabIndex = 17;
            this.lblLEFT.Text = "LEFT";
            this.lblLEFT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLEFT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblLEFT_MouseDown);
            this.lblLEFT.MouseLeave += new System.EventHandler(this.lblLEFT_MouseLeave);
            this.lblLEFT.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblLEFT_MouseUp);
            // 
            // lblDOWN
            // 
            this.lblDOWN.AutoSize = true;
            this.lblDOWN.BackColor = System.Drawing.Color.Transparent;
            this.lblDOWN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDOWN.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDOWN.ForeColor = System.Drawing.Color.White;
            this.lblDOWN.Location = new System.Drawing.Point(64, 117);
            this.lblDOWN.MinimumSize = new System.Drawing.Size(80, 0);
            this.lblDOWN.Name = "lblDOWN";
            this.lblDOWN.Size = new System.Drawing.Size(80, 26);
            this.lblDOWN.TabIndex = 16;
            this.lblDOWN.Text = "DOWN";
            this.lblDOWN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDOWN.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDOWN_MouseDown);
            this.lblDOWN.MouseLeave += new System.EventHandler(this.lblDOWN_MouseLeave);
            this.lblDOWN.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblDOWN_MouseUp);
            // 
            // lblUP
            // 
            this.lblUP.AutoSize = true;
            this.lblUP.BackColor = System.Drawing.Color.Transparent;
            this.lblUP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUP.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUP.ForeColor = System.Drawing.Color.White;
            this.lblUP.Location = new System.Drawing.Point(64, 51);
            this.lblUP.MinimumSize = new System.Drawing.Size(80, 0);
            this.lblUP.Name = "lblUP";
            this.lblUP.Size = new System.Drawing.Size(80, 26);
            this.lblUP.TabIndex = 15;
            this.lblUP.Text = "UP";
            this.lblUP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblUP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblUP_MouseDown);
            this.lblUP.MouseLeave += new System.EventHandler(this.lblUP_MouseLeave);
            this.lblUP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblUP_MouseUp);
            // 
            // lblY
            // 
            this.lblY.AutoSize = true;
            this.lblY.BackColor = System.Drawing.Color.Transparent;
            this.lblY.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY.ForeColor = System.Drawing.Color.White;
            this.lblY.Location = new System.Drawing.Point(214, 101);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(53, 24);
            this.lblY.TabIndex = 14;
            this.lblY.Text = "Y = 0";
            // 
            // lblX
            // 
            this.lblX.AutoSize = true;
            this.lblX.BackColor = System.Drawing.Color.Transparent;
            this.lblX.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX.ForeColor = System.Drawing.Color.White;
            this.lblX.Location = new System.Drawing.Point(212, 67);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(55, 24);
            this.lblX.TabIndex = 13;
            this.lblX.Text = "X = 0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(270, 24);
            this.label1.TabIndex = 12;
            this.label1.Text = "Target Board Center Alignment";
            // 
            // lblReconfiguration
            // 
            this.lblReconfiguration.AutoSize = true;
            this.lblReconfiguration.BackColor = System.Drawing.Color.Transparent;
            this.lblReconfiguration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblReconfiguration.Enabled = false;
            this.lblReconfiguration.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReconfiguration.ForeColor = System.Drawing.Color.White;
            this.lblReconfiguration.Location = new System.Drawing.Point(42, 51);
            this.lblReconfiguration.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblReconfiguration.Name = "lblReconfiguration";
            this.lblReconfiguration.Size = new System.Drawing.Size(150, 26);
            this.lblReconfiguration.TabIndex = 19;
            this.lblReconfiguration.Text = "Reconfiguration";
            this.lblReconfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblReconfiguration.Visible = false;
            this.lblReconfiguration.Click += new System.EventHandler(this.lblReconfiguration_Click);
            this.lblReconfiguration.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblReconfiguration_MouseDown);
            // 
            // lblDone
            // 
            this.lblDone.AutoSize = true;
            this.lblDone.BackColor = System.Drawing.Color.Transparent;
            this.lblDone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDone.Enabled = false;
            this.lblDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDone.ForeColor = System.Drawing.Color.White;
            this.lblDone.Location = new System.Drawing.Point(42, 89);
            this.lblDone.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblDone.Name = "lblDone";
            this.lblDone.Size = new System.Drawing.Size(150, 26);
            this.lblDone.TabIndex = 20;
            this.lblDone.Text = "Done";
            this.lblDone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDone.Visible = false;
            this.lblDone.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDone_MouseDown);
            // 
            // lblAuto
            // 
            this.lblAuto.AutoSize = true;
            this.lblAuto.BackColor = System.Drawing.Color.Transparent;
            this.lblAuto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAuto.Enabled = false;
            this.lblAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuto.ForeColor = System.Drawing.Color.White;
            this.lblAuto.Location = new System.Drawing.Point(33, 167);
            this.lblAuto.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblAuto.Name = "lblAuto";
            this.lblAuto.Size = new System.Drawing.Size(150, 26);
            this.lblAuto.TabIndex = 22;
            this.lblAuto.Text = "Auto Run";
            this.lblAuto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAuto.Click += new System.EventHandler(this.lblAuto_Click);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.BackColor = System.Drawing.Color.Transparent;
            this.lblResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResult.ForeColor = System.Drawing.Color.White;
            this.lblResult.Location = new System.Drawing.Point(607, 9);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(0, 24);
            this.lblResult.TabIndex = 23;
            // 
            // frmInstallerConfig4CamCheck
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(812, 636);
            this.ControlBox = false;
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.lblAuto);
            this.Controls.Add(this.lblDone);
            this.Controls.Add(this.lblReconfiguration);
            this.Controls.Add(this.lblRIGHT);
            this.Controls.Add(this.lblLEFT);
            this.Controls.Add(this.lblDOWN);
            this.Controls.Add(this.lblUP);
            this.Controls.Add(this.lblY);
            this.Controls.Add(this.lblX);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmInstallerConfig4CamCheck";
            this.Text = "frmInstallerConfig4CamCheck";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInstallerConfig4CamCheck_FormClosing);
            this.Load += new System.EventHandler(this.frmInstallerConfig4CamCheck_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInstallerConfig4CamCheck_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion




        /// <summary>
        /// Sends a request and blocks the caller until a message with the same module and mode
        /// arrives, the retries run out, or the link drops. It returns whether the match was seen,
        /// based on the flag that IncommingDataHandler sets.
        /// </summary>
        private bool WaitForReceiving(byte Module, byte Mode, int MaxRetryCount)
        {
            bool TimeOut = false;
            int WaitCount = 0;
            int RetryCount = 0;

            WaitingMsgModule = Module;
            WaitingMsgMode = Mode;
            WaitingMsgReceived = false;

            // Outer loop: one request per pass, for at most MaxRetryCount passes.
            while (!(WaitingMsgReceived || RetryCount >= MaxRetryCount || !hgUSB.Connected))
            {
                WaitCount = 0;
                TimeOut = false;
                RetryCount += 1;
                hgUSB.SendRequest(Module, Mode);
                // DoEvents keeps the message loop running, so replies, paints and input are
                // handled while this method holds the UI thread.
                Application.DoEvents();
                while (!(WaitingMsgReceived || TimeOut || !hgUSB.Connected))
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                    WaitCount += 1;
                    // A mode of 0x00 gets a single poll per request instead of a full wait.
                    if (Mode == 0x00) TimeOut = true;
                    // 500 polls with Sleep(1) make each attempt last at least about half a second,
                    // because Sleep(1) often sleeps longer than 1 ms.
                    if (WaitCount >= 500) TimeOut = true;
                }
            }

            return WaitingMsgReceived;
        }
        /// <summary>
        /// Aborts the dialog if the device does not answer the 0xF0/0x42 request. Otherwise it
        /// requests geometry and stored shifts, writes value 65, and starts the phase timer.
        /// </summary>
        private void frmInstallerConfig4CamCheck_Load(object sender, System.EventArgs e)
        {
            // With 10 retries, a silent device holds the form for at least about five seconds
            // before it closes with Abort.
            if (!WaitForReceiving(0xF0, 0x42, 10))
            {
                this.DialogResult = DialogResult.Abort;
                timer1.Enabled = false;
                this.Close();
                return;
            }

            lblAuto.Enabled = true;
            ////////
            hgUSB.SendRequest(0xF0, 0x94); //Main width
            hgUSB.SendRequest(0xF0, 0x95); //Main height
            hgUSB.SendRequest(0xF0, 0x98);  //Main Space Left
            hgUSB.SendRequest(0xF0, 0x99);  //Main Space Right
            hgUSB.SendRequest(0xF0, 0x9A);  //Main Space Down	
            hgUSB.SendRequest(0xF0, 0x9B);  //Main Space Up

            // Zeroed first so that angle geometry uses no correction until the stored values
            // requested next have arrived.
            MidBasisShiftAngle_LT = 0;
            MidBasisShiftAngle_RT = 0;
            MidBasisShiftAngle_RB = 0;
            MidBasisShiftAngle_LB = 0;

            // Replies to these come back in radians, and the handler converts them to degrees.
            hgUSB.SendRequest(0xF0, 0xF6);  //calibration0
            hgUSB.SendRequest(0xF0, 0xF7);	//calibration1
            hgUSB.SendRequest(0xF0, 0xF8);	//calibration2
            hgUSB.SendRequest(0xF0, 0xF9);	//calibration3
            ////////
            hgData ff = hgUSB.FindData(229, 65);
            // Writes 1 to value 65 on each camera module 0xE5–0xE8. FormClosing writes 0 to the
            // same four.
            ff.SetDataUser(1);
            ff = hgUSB.FindData(230, 65);
            ff.SetDataUser(1);
            ff = hgUSB.FindData(231, 65);
            ff.SetDataUser(1);
            ff = hgUSB.FindData(232, 65);
            ff.SetDataUser(1);
            ////////

            TargetLocation = 0;
            // Starts the phase machine. The first tick, in phase 0, builds the target bitmap and
            // moves on to phase 1.
            timer1.Enabled = true;
            lblX.Text = "X = " + TargetBoard_Shift_X.ToString();
            lblY.Text = "Y = " + TargetBoard_Shift_Y.ToString();
        }

        /// <summary>
        /// Prepares for the next touch. It clears every camera's angle flag and both color flags,
        /// and hides and disables all buttons and the X/Y readouts. timer1_Tick brings back
        /// whatever the new phase needs on its next tick.
        /// </summary>
        private void ResetToGetAngles()
        {
            b_LT_AngleReceived = false;
            b_RT_AngleReceived = false;
            b_LB_AngleReceived = false;
            b_RB_AngleReceived = false;
            b_IsRedTargetBoard = false;
            b_IsGreenTargetBoard = false;

            lblDOWN.Enabled = false;
            lblLEFT.Enabled = false;
            lblRIGHT.Enabled = false;
            lblUP.Enabled = false;
            lblAuto.Enabled = false;

            lblDOWN.Visible = false;
            lblLEFT.Visible = false;
            lblRIGHT.Visible = false;
            lblUP.Visible = false;
            lblX.Visible = false;
            lblY.Visible = false;
            lblAuto.Visible = false;

            lblReconfiguration.Enabled = false;
            lblDone.Enabled = false;
            lblReconfiguration.Visible = false;
            lblDone.Visible = false;

        }

        /// <summary>
        /// Advances the calibration one step. The first call in a phase only marks the touch, and a
        /// later call made with b_Touched clear computes that phase's point, stores or sends the
        /// result, resets the angle flags and picks the next phase. It is called from the handler,
        /// from the timer after the angles go quiet, and from the Enter key.
        /// </summary>
        private void ReceivedAngles()
        {
            switch (TargetLocation)
            {
                // Phase 0 is handled only by the timer.
                case 0:
                    break;

                case 1:
                    // Only the touch is marked here. The timer then draws the green target, which
                    // also clears the red flag and stops the handler from calling again during
                    // this touch.
                    if (b_Center_Received == false)
                    {
                        b_Center_Received = true;
                    }
                    else
                    {
                        // A commit needs a call made while no touch is in progress, that is, after
                        // timer1_Tick saw complete angles and more than two intervals of silence.
                        if (b_Touched == true)
                            break;
                        // Each shift is the ideal diagonal angle minus the measured one. For a
                        // 900×540 screen, AngleIN is 30.96°, so a measured Angle_LT of 28.5 gives
                        // a shift of 2.46°. LT and RB aim along AngleIN, while RT and LB aim along
                        // AngleOUT.
                        MidBasisShiftAngle_LT = AngleIN - Angle_LT;
                        // The shifts go to 0xF0 modes 0xF6–0xF9 in radians, the same modes that
                        // Load reads back and the handler converts to degrees.
                        hgData ff = hgUSB.FindData(240, 246);
                        ff.SetDataUser(ToRadian(MidBasisShiftAngle_LT));
                        MidBasisShiftAngle_RT = AngleOUT - Angle_RT;
                        ff = hgUSB.FindData(240, 247);
                        ff.SetDataUser(ToRadian(MidBasisShiftAngle_RT));
                        MidBasisShiftAngle_RB = AngleIN - Angle_RB;
                        ff = hgUSB.FindData(240, 248);
                        ff.SetDataUser(ToRadian(MidBasisShiftAngle_RB));
                        MidBasisShiftAngle_LB = AngleOUT - Angle_LB;
                        ff = hgUSB.FindData(240, 249);
                        ff.SetDataUser(ToRadian(MidBasisShiftAngle_LB));
                        // With the new shifts, every corrected angle equals its ideal diagonal.
                        // The intersection is therefore the middle of the virtual screen, about
                        // 16383.5 on each axis after scaling.
                        CalcTouchXY(0);
                        calibration_center_x = touch_x;
                        calibration_center_y = touch_y;

                        ////////

                        ff = hgUSB.FindData(240, 167);
                        // The center point is written to 0xF0 modes 167 and 168.
                        ff.SetDataUser(calibration_center_x);
                        ff = hgUSB.FindData(240, 168);
                        ff.SetDataUser(calibration_center_y);

                        ////////
                        ResetToGetAngles();
                        TargetLocation = 2;
                        TargetLocation = 6;
                        // Clears every per-phase flag so that the next phase starts with its
                        // first-touch step.
                        b_LT_Received = false;
                        b_RT_Received = false;
                        b_RB_Received = false;
                        b_LB_Received = false;
                        b_Center_Received = false;
                    }
                    break;

                // Corner phases 2–5 follow the same touch-then-commit pattern, going LT, RT, RB,
                // LB.
                case 2:
                    if (b_LT_Received == false)
                    {
                        b_LT_Received = true;
                    }
                    else
                    {
                        if (b_Touched == true)
                            break;
                        // The LT point uses combination 1, the intersection of the RT and RB rays.
                        CalcTouchXY(1);
                        LT_x = touch_x;
                        LT_y = touch_y;
                        ResetToGetAngles();
                        TargetLocation = 3;
                    }
                    break;

                case 3:
                    if (b_RT_Received == false)
                    {
                        b_RT_Received = true;
                    }
                    else
                    {
                        if (b_Touched == true)
                            break;
                        // The RT point uses combination 3, the intersection of the LT and LB rays.
                        // The RB point below uses the same combination.
                        CalcTouchXY(3);
                        RT_x = touch_x;
                        RT_y = touch_y;
                        ResetToGetAngles();
                        TargetLocation = 4;
                    }
                    break;

                case 4:
                    if (b_RB_Received == false)
                    {
                        b_RB_Received = true;
                    }
                    else
                    {
                        if (b_Touched == true)
                            break;
                        CalcTouchXY(3);
                        RB_x = touch_x;
                        RB_y = touch_y;
                        // Clearing this makes phase 6 lay out the shadow view again on entry.
                        b_DrawShadowsInit = false;
                        ResetToGetAngles();
                        TargetLocation = 5;
                    }
                    break;

                case 5:
                    if (b_LB_Received == false)
                    {
                        b_LB_Received = true;
                    }
                    else
                    {
                        if (b_Touched == true)
                            break;
                        // The LB point uses combination 1, the same right-hand pair as LT.
                        CalcTouchXY(1);
                        LB_x = touch_x;
                        LB_y = touch_y;

                        // The corner targets sit 200 px in from each edge, so LT-to-RT spans
                        // Width−400 pixels. The LT-to-RT difference is extended by 200/(Width−400)
                        // of itself to reach the screen edge. At Width 1920 with LT_x 4000 and
                        // RT_x 28000, the span is 24000 and the extension is 3157.9, so
                        // calibration_shift_x is 842.1.
                        calibration_shift_x = LT_x - (RT_x - LT_x) * this.Width / (this.Width - 400) / this.Width * 200;
                        calibration_shift_y = LT_y - (LB_y - LT_y) * this.Height / (this.Height - 400) / this.Height * 200;
                        // The full-width span is the measured span plus both extensions: 24000 +
                        // 6315.8 = 30315.8 in the example. Dividing 32767 by that gives a rate of
                        // about 1.081. The y axis uses LT and LB with Height in the same way.
                        calibration_rate_x = RT_x - LT_x + (RT_x - LT_x) * this.Width / (this.Width - 400) / this.Width * 200 * 2;
                        calibration_rate_x = 32767 / calibration_rate_x;
                        calibration_rate_y = LB_y - LT_y + (LB_y - LT_y) * this.Height / (this.Height - 400) / this.Height * 200 * 2;
                        calibration_rate_y = 32767 / calibration_rate_y;

                        ////////

                        hgData ff = hgUSB.FindData(240, 169);
                        // Only the two rates are sent, to 0xF0 modes 169 and 170.
                        ff.SetDataUser(calibration_rate_x);
                        ff = hgUSB.FindData(240, 170);
                        ff.SetDataUser(calibration_rate_y);

                        ////////
                        ResetToGetAngles();
                        TargetLocation = 6;
                    }
                    break;
            }

        }

        /// <summary>
        /// Degrees to radians. The device stores shift angles in radians, while this form keeps all
        /// angles in degrees.
        /// </summary>
        double ToRadian(double angle)
        {
            return angle * (Math.PI / 180);
        }
        double ToAngle(double radian)
        {
            return radian * (180.0 / Math.PI);
        }
        /// <summary>
        /// Intersects the corrected rays of two cameras on the virtual screen, which has width 1
        /// and height v_height with y growing downward. It then scales the result to 0..32767 per
        /// axis and clamps it. The combination number picks which camera pair is used, and the
        /// result goes to the touch_x/touch_y fields.
        /// </summary>
        private void CalcTouchXY(int combination)
        {
            double dir_x;
            double dir_y;

            switch (combination)
            {
                // LT and RT pair. The LT ray from (0,0) has slope dir_x, and the RT ray from
                // (v_width,0) has slope dir_y going leftward, so x·dir_x = (v_width−x)·dir_y. At
                // the center shifts, dir_x = dir_y, which gives x = 0.5 and y = v_height/2.
                case 0:
                    dir_x = Math.Tan(ToRadian(Angle_LT + MidBasisShiftAngle_LT));
                    dir_y = Math.Tan(ToRadian(90 - (Angle_RT + MidBasisShiftAngle_RT)));
                    touch_x = v_width / (dir_x / dir_y + 1);
                    touch_y = touch_x * dir_x;
                    break;

                // RT and RB pair. The rays from (v_width,0) and (v_width,v_height) meet where
                // y/dir_y = (v_height−y)/dir_x, and x is then v_width minus the RB ray's run.
                case 1:
                    dir_x = Math.Tan(ToRadian(Angle_RB + MidBasisShiftAngle_RB));
                    dir_y = Math.Tan(ToRadian(90 - (Angle_RT + MidBasisShiftAngle_RT)));
                    touch_y = v_height / (dir_x / dir_y + 1);
                    touch_x = (-1) * ((v_height - touch_y) / dir_x - v_width);
                    break;

                // LB and RB pair. x is solved the same way as combination 0, and y is measured up
                // from the bottom edge.
                case 2:
                    dir_x = Math.Tan(ToRadian(90 - (Angle_LB + MidBasisShiftAngle_LB)));
                    dir_y = Math.Tan(ToRadian(Angle_RB + MidBasisShiftAngle_RB));
                    touch_x = v_width / (dir_x / dir_y + 1);
                    touch_y = (-1) * (touch_x * dir_x - v_height);
                    break;

                // LT and LB pair. The rays from (0,0) and (0,v_height) meet where y/dir_x·dir_y =
                // v_height−y, and x is y divided by the LT slope.
                case 3:
                    dir_x = Math.Tan(ToRadian(Angle_LT + MidBasisShiftAngle_LT));
                    dir_y = Math.Tan(ToRadian(90 - (Angle_LB + MidBasisShiftAngle_LB)));
                    touch_y = v_height / (dir_y / dir_x + 1);
                    touch_x = touch_y / dir_x;
                    break;
            }

            // The ratios map width 1 and height v_height both onto 32767. For example, y = 0.3
            // with v_height 0.6 becomes 16383.5.
            touch_x = touch_x * v_ratio_x_abs;
            touch_y = touch_y * v_ratio_y_abs;

            // Clamped to 0..32767 so that rays that meet outside the screen, or nearly parallel
            // rays, cannot produce negative or oversized coordinates.
            if (touch_x < 0)
                touch_x = 0;
            if (touch_y < 0)
                touch_y = 0;

            if (touch_x > 32767)
                touch_x = 32767;
            if (touch_y > 32767)
                touch_y = 32767;
        }

        /// <summary>
        /// Moves the picture box so that its center is at (x+shift_x, y+shift_y), then draws a red
        /// bullseye into TargetBoard. It keeps the box's current size, which phase 0 sets to
        /// 240×240. With a width of 20, the disc is 40 across at offset 100, the rings are 100 and
        /// 180 across at offsets 70 and 30, and the crosshair spans 0..240, so everything is
        /// centered on 120.
        /// </summary>
        private void DrawTargetBoardRED(int x, int y, int shift_x, int shift_y)
        {
            pictureBox1.Left = x - pictureBox1.Width / 2 + shift_x;
            pictureBox1.Top = y - pictureBox1.Height / 2 + shift_y;

            // Draws into the shared TargetBoard bitmap, which timer phase 0 creates before any
            // target is drawn.
            Graphics g = Graphics.FromImage(TargetBoard);

            g.Clear(Color.Transparent);
            SolidBrush redBrush = new SolidBrush(Color.Red);
            Pen pen_Red = new Pen(redBrush, redGreenPenWidth);
            Pen pen_Black = new Pen(Color.Black, blackPenWidth);
            g.FillEllipse(redBrush, (pictureBox1.Width - redGreenPenWidth * 2) / 2, (pictureBox1.Height - redGreenPenWidth * 2) / 2, redGreenPenWidth * 2, redGreenPenWidth * 2);
            g.DrawEllipse(pen_Red, (pictureBox1.Width - redGreenPenWidth) / 2 - redGreenPenWidth * 2, (pictureBox1.Height - redGreenPenWidth) / 2 - redGreenPenWidth * 2, redGreenPenWidth * 5, redGreenPenWidth * 5);
            g.DrawEllipse(pen_Red, (pictureBox1.Width - redGreenPenWidth) / 2 - redGreenPenWidth * 4, (pictureBox1.Height - redGreenPenWidth) / 2 - redGreenPenWidth * 4, redGreenPenWidth * 9, redGreenPenWidth * 9);
            g.DrawLine(pen_Black, pictureBox1.Width / 2 - redGreenPenWidth * 6, pictureBox1.Height / 2, pictureBox1.Width / 2 + redGreenPenWidth * 6, pictureBox1.Height / 2);
            g.DrawLine(pen_Black, pictureBox1.Width / 2, pictureBox1.Height / 2 - redGreenPenWidth * 6, pictureBox1.Width / 2, pictureBox1.Height / 2 + redGreenPenWidth * 6);

            g.Dispose();
            redBrush.Dispose();
            pen_Red.Dispose();
            pen_Black.Dispose();

            // Setting the red flag here lets the handler start calling ReceivedAngles again.
            pictureBox1.Image = TargetBoard;
            b_IsGreenTargetBoard = false;
            b_IsRedTargetBoard = true;
        }

        /// <summary>
        /// Draws the same bullseye in green. Unlike the red version, it first forces the box back
        /// to 12 stroke widths square and repaints at once. Clearing the red flag stops the handler
        /// from calling ReceivedAngles during the touch.
        /// </summary>
        private void DrawTargetBoardGREEN(int x, int y, int shift_x, int shift_y)
        {
            pictureBox1.Width = redGreenPenWidth * 12;
            pictureBox1.Height = redGreenPenWidth * 12;
            pictureBox1.Left = x - pictureBox1.Width / 2 + shift_x;
            pictureBox1.Top = y - pictureBox1.Height / 2 + shift_y;

            Graphics g = Graphics.FromImage(TargetBoard);

            g.Clear(Color.Transparent);

            SolidBrush greenBrush = new SolidBrush(Color.Green);
            Pen pen_Green = new Pen(greenBrush, redGreenPenWidth);
            Pen pen_Black = new Pen(Color.Black, blackPenWidth);
            g.FillEllipse(greenBrush, (pictureBox1.Width - redGreenPenWidth * 2) / 2, (pictureBox1.Height - redGreenPenWidth * 2) / 2, redGreenPenWidth * 2, redGreenPenWidth * 2);
            g.DrawEllipse(pen_Green, (pictureBox1.Width - redGreenPenWidth) / 2 - redGreenPenWidth * 2, (pictureBox1.Height - redGreenPenWidth) / 2 - redGreenPenWidth * 2, redGreenPenWidth * 5, redGreenPenWidth * 5);
            g.DrawEllipse(pen_Green, (pictureBox1.Width - redGreenPenWidth) / 2 - redGreenPenWidth * 4, (pictureBox1.Height - redGreenPenWidth) / 2 - redGreenPenWidth * 4, redGreenPenWidth * 9, redGreenPenWidth * 9);
            g.DrawLine(pen_Black, pictureBox1.Width / 2 - redGreenPenWidth * 6, pictureBox1.Height / 2, pictureBox1.Width / 2 + redGreenPenWidth * 6, pictureBox1.Height / 2);
            g.DrawLine(pen_Black, pictureBox1.Width / 2, pictureBox1.Height / 2 - redGreenPenWidth * 6, pictureBox1.Width / 2, pictureBox1.Height / 2 + redGreenPenWidth * 6);

            g.Dispose();
            greenBrush.Dispose();
            pen_Green.Dispose();
            pen_Black.Dispose();

            pictureBox1.Image = TargetBoard;
            b_IsRedTargetBoard = false;
            b_IsGreenTargetBoard = true;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Reads the six geometry values from the hgComm cache and derives the screen size,
        /// diagonal angles and virtual-screen ratios. For a 1000×600 frame with 50/50 side margins
        /// and 30/30 top and bottom margins, the screen is 900×540, AngleIN is 30.96°, AngleOUT is
        /// 59.04°, v_height is 0.6 and v_ratio_y_abs is 54611.7. Any exception is caught and
        /// ignored, leaving the fields as they were.
        /// </summary>
        private void DoBeforeCalibration()
        {
            try
            {
                ////////

                hgData ff = hgUSB.FindData(240, 148);
                Main_Width = ff.Data;
                ff = hgUSB.FindData(240, 149);
                Main_Height = ff.Data;
                ff = hgUSB.FindData(240, 152);
                Main_Space_Left = ff.Data;
                ff = hgUSB.FindData(240, 153);
                Main_Space_Right = ff.Data;
                ff = hgUSB.FindData(240, 154);
                Main_Space_Down = ff.Data;
                ff = hgUSB.FindData(240, 155);
                Main_Space_Up = ff.Data;

                ////////
                Screen_Width = Main_Width - Main_Space_Left - Main_Space_Right;
                Screen_Height = Main_Height - Main_Space_Up - Main_Space_Down;
                // Atan2 of height over width gives the diagonal's angle from the horizontal,
                // converted to degrees.
                AngleIN = ToAngle(Math.Atan2(Screen_Height, Screen_Width));
                AngleOUT = 90 - AngleIN;
                v_width = 1;
                v_height = Screen_Height / Screen_Width;
                ////////
                v_ratio_x_abs = 32767 / v_width;//width and height are vitual screen size,so the ratio is the virtual one.
                v_ratio_y_abs = 32767 / v_height;
                ////////
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Tests one camera's bit in the failure value, treating it as a sum of 8, 4, 2 and 1 for
        /// cameras 0 to 3. Each case subtracts the higher weights and then compares with its own.
        /// With data 6, camera 1 (6 ≥ 4) and camera 2 (6−4 = 2 ≥ 2) report errors, while cameras 0
        /// and 3 do not.
        /// </summary>
        private bool isError(int CamNum, double data)
        {
            bool b_err = false;
            double data_remainder = data;
            switch (CamNum)
            {
                case 0:
                    if (data_remainder >= 8)
                    {
                        b_err = true;
                    }
                    break;
                case 1:
                    if (data_remainder >= 8)
                    {
                        data_remainder -= 8;
                    }
                    if (data_remainder >= 4)
                    {
                        b_err = true;
                    }
                    break;
                case 2:
                    if (data_remainder >= 8)
                    {
                        data_remainder -= 8;
                    }
                    if (data_remainder >= 4)
                    {
                        data_remainder -= 4;
                    }
                    if (data_remainder >= 2)
                    {
                        b_err = true;
                    }
                    break;
                case 3:
                    if (data_remainder >= 8)
                    {
                        data_remainder -= 8;
                    }
                    if (data_remainder >= 4)
                    {
                        data_remainder -= 4;
                    }
                    if (data_remainder >= 2)
                    {
                        data_remainder -= 2;
                    }
                    if (data_remainder >= 1)
                    {
                        b_err = true;
                    }
                    break;
            }
            return b_err;
        }
        /// <summary>
        /// Handles every reply from hgComm. It records the module and mode, signals
        /// WaitForReceiving, stores values by module and mode, and then calls ReceivedAngles if the
        /// needed angles are in and the red target is up. It updates LastDataReceivedTime last.
        /// </summary>
        private void IncommingDataHandler(Object sender, hgData e)
        {
            LastReceivedMode = e.Mode;
            LastReceivedModule = e.Module;
            // Any message matching the awaited pair ends the wait in WaitForReceiving, whatever
            // its status.
            if ((WaitingMsgMode == e.Mode) && (WaitingMsgModule == e.Module))
            {
                WaitingMsgReceived = true;
            }
            switch (e.Module)
            {
                case 0xF0: //USB,Firmware control message
                    switch (e.Mode)
                    {
                        case 0x96:  //calibration data1
                            break;
                        case 0x97:  //calibration data2
                            break;
                        // Stored shift angles arrive in radians and are kept in degrees, to match
                        // the camera angles they are added to.
                        case 0xF6:
                            if (e.Status == DataStatusType.Received)
                            {
                                MidBasisShiftAngle_LT = ToAngle(e.Data);
                            }
                            break;
                        case 0xF7:
                            if (e.Status == DataStatusType.Received)
                            {
                                MidBasisShiftAngle_RT = ToAngle(e.Data);
                            }
                            break;
                        case 0xF8:
                            if (e.Status == DataStatusType.Received)
                            {
                                MidBasisShiftAngle_RB = ToAngle(e.Data);
                            }
                            break;
                        case 0xF9:
                            if (e.Status == DataStatusType.Received)
                            {
                                MidBasisShiftAngle_LB = ToAngle(e.Data);
                            }
                            break;
                        // Each geometry reply stores its own value and then recomputes everything
                        // derived from it. DoBeforeCalibration reads all six values from the
                        // cache, so a value still missing there stays as it was cached.
                        case 0x94:  //Main_Width
                            if (e.Status == DataStatusType.Received)
                            {
                                Main_Width = e.Data;
                                DoBeforeCalibration();
                            }
                            break;
                        case 0x95:  //Main_Height
                            if (e.Status == DataStatusType.Received)
                            {
                                Main_Height = e.Data;
                                DoBeforeCalibration();
                            }
                            break;
                        case 0x98:  //Main_Space_Left
                            if (e.Status == DataStatusType.Received)
                            {
                                Main_Space_Left = e.Data;
                                DoBeforeCalibration();
                            }
                            break;
                        case 0x99:  //Main_Space_Right
                            if (e.Status == DataStatusType.Received)
                            {
                                Main_Space_Right = e.Data;
                                DoBeforeCalibration();
                            }
                            break;
                        case 0x9A:  //Main_Space_Down
                            if (e.Status == DataStatusType.Received)
                            {
                                Main_Space_Down = e.Data;
                                DoBeforeCalibration();
                            }
                            break;
                        case 0x9B:  //Main_Space_Up
                            if (e.Status == DataStatusType.Received)
                            {
                                Main_Space_Up = e.Data;
                                DoBeforeCalibration();
                            }
                            break; //end case x9b
                    }
                    break; //end case xF0
                case 0xE0:  //Install Control Command
                    switch (e.Mode)
                    {
                        case 0x07:
                            if (e.Status == DataStatusType.Received)
                            {
                                // A value of 0 means success. Otherwise isError picks out each
                                // failed camera and appends a line for it.
                                if (e.Data > 0)
                                {
                                    String errStr = "ERROR: Auto pair alignment task is failed.\r\n";
                                    if (isError(0, e.Data))
                                    {
                                        errStr += "\r\n Left Top camera module failed";
                                    }
                                    if (isError(1, e.Data))
                                    {
                                        errStr += "\r\n Right Top camera module failed";
                                    }
                                    if (isError(2, e.Data))
                                    {
                                        errStr += "\r\n Right Botton camera module failed";
                                    }
                                    if (isError(3, e.Data))
                                    {
                                        errStr += "\r\n Left Botton camera module failed";
                                    }
                                    // The label is set through SetLabelInvoke, which moves the
                                    // update to the UI thread when needed.
                                    SetLabelInvoke(lblResult, errStr);
                                }
                                else
                                {
                                    SetLabelInvoke(lblResult, "Auto pair alignment is completed.");
                                }
                            }
                            break;
                    } //end of switch(e.Mode)
                    break;  //end case 0xE0
                case 0xE5:  //Install USB ACCURACY,LT
                    switch (e.Mode)
                    {
                        // Angle from the LT camera, in degrees. b_LT_AngleReceived records that it
                        // arrived since the last reset.
                        case 0x32:  //L-Angle
                            if (e.Status == DataStatusType.Received)
                            {
                                Angle_LT = e.Data;
                                b_LT_AngleReceived = true;
                            } //end if received
                            break;
                    } //end of switch (e.mode)
                    break; //end case 0xE5
                case 0xE6:  //Install USB ACCURACY,RT
                    switch (e.Mode)
                    {
                        case 0x32:  //L-Angle
                            if (e.Status == DataStatusType.Received)
                            {
                                Angle_RT = e.Data;
                                b_RT_AngleReceived = true;
                            } //end if received
                            break;
                    } //end of switch (e.mode)
                    break; //end case 0xE6

                case 0xE7:  //Install USB ACCURACY,RB
                    switch (e.Mode)
                    {
                        case 0x32:  //L-Angle
                            if (e.Status == DataStatusType.Received)
                            {
                                Angle_RB = e.Data;
                                b_RB_AngleReceived = true;
                            } //end if received
                            break;
                    } //end of switch (e.mode)
                    break; //end case 0xE7

                case 0xE8:  //Install USB ACCURACY,LB
                    switch (e.Mode)
                    {
                        case 0x32:  //L-Angle
                            if (e.Status == DataStatusType.Received)
                            {
                                Angle_LB = e.Data;
                                b_LB_AngleReceived = true;
                            } //end if received
                            break;
                    } //end of switch (e.mode)
                    break; //end case 0xE8
            } //end of switch (e.Module)

            // Four-camera frames need all four angles, while two-camera frames need only LT and
            // RT. In both cases a red target must be up and no green one.
            if (bIs4Cams)
            {
                if (b_LT_AngleReceived && b_LB_AngleReceived && b_RT_AngleReceived && b_RB_AngleReceived && b_IsRedTargetBoard && b_IsGreenTargetBoard == false)
                {
                    ReceivedAngles();
                }
            }//end if 4 cams
            else
            {
                if (b_LT_AngleReceived && b_RT_AngleReceived && b_IsRedTargetBoard && b_IsGreenTargetBoard == false)
                    ReceivedAngles();
            }//end else(2cams)

            // Updated for every message, including ones that are not angles, so any traffic keeps
            // the timer from treating the touch as ended.
            LastDataReceivedTime = System.DateTime.Now;
        }

        /// <summary>
        /// Forwards form-level keys to Run_KeyDown. KeyPreview lets the form see them before the
        /// focused control does.
        /// </summary>
        private void frmInstallerConfig4CamCheck_KeyDown(object sender, KeyEventArgs e)
        {
            Run_KeyDown(null, e);

        }
        /// <summary>
        /// Escape aborts the dialog, arrows nudge the center target one pixel, and Enter calls
        /// ReceivedAngles directly to step the phase by hand. Any exception is shown in a message
        /// box.
        /// </summary>
        private void Run_KeyDown(Object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        {
                            this.DialogResult = DialogResult.Abort;
                            timer1.Enabled = false;
                            this.Close();
                            break;
                        }
                    case Keys.Up:
                        {
                            // A null sender nudges once without starting a mouse hold, so further
                            // steps come from the keyboard's own auto-repeat.
                            lblUP_MouseDown(null, null);
                            ButtonDownTime = System.DateTime.Now;
                            break;
                        }
                    case Keys.Down:
                        {
                            lblDOWN_MouseDown(null, null);
                            ButtonDownTime = System.DateTime.Now;
                            break;
                        }
                    case Keys.Left:
                        {
                            lblLEFT_MouseDown(null, null);
                            ButtonDownTime = System.DateTime.Now;
                            break;
                        }
                    case Keys.Right:
                        {
                            lblRIGHT_MouseDown(null, null);
                            ButtonDownTime = System.DateTime.Now;
                            break;
                        }
                    case Keys.Enter:
                        {
                            ReceivedAngles();
                            break;
                        }

                } //end of switch(e.KeyCode)
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs every tick. It first decides whether a touch has ended, then redraws according to
        /// the phase. A touch counts as ended when all required angle flags are set and no message
        /// has arrived for more than two intervals; ReceivedAngles is then called with b_Touched
        /// clear. In every other case b_Touched is set, which blocks commits.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            TimeSpan span = DateTime.Now - LastDataReceivedTime;
            // Interval is never set, so it is 100 ms and the quiet threshold is 200 ms.
            TimeSpan span2 = new TimeSpan(0, 0, 0, 0, (timer1.Interval * 2));
            if (bIs4Cams)
            {
                if (b_LT_AngleReceived && b_LB_AngleReceived && b_RT_AngleReceived && b_RB_AngleReceived && span > span2)
                {
                    b_Touched = false;
                    ReceivedAngles();
                }
                else
                {
                    b_Touched = true;
                }
            }//end if 4 cams
            else
            {
                if (b_LT_AngleReceived && b_RT_AngleReceived && span > span2)
                {
                    b_Touched = false;
                    ReceivedAngles();
                }
                else
                {
                    b_Touched = true;
                }
            }//end else(2cams)

            switch (TargetLocation)
            {
                // Reset: sizes the box for targets, creates TargetBoard on first use, clears all
                // phase and hold state, and moves to phase 1 on the same tick.
                case 0:
                    pictureBox1.BorderStyle = BorderStyle.None;
                    pictureBox1.Width = redGreenPenWidth * 12;
                    pictureBox1.Height = redGreenPenWidth * 12;
                    // The bitmap is created only once, at the 240×240 size set just above.
                    if (TargetBoard == null)
                    {
                        TargetBoard = new Bitmap(pictureBox1.Width, pictureBox1.Height);
                    }

                    b_LT_Received = false;
                    b_RT_Received = false;
                    b_RB_Received = false;
                    b_LB_Received = false;
                    b_Center_Received = false;
                    ResetToGetAngles();
                    timer1.Enabled = true;
                    this.b_DrawShadowsInit = false;
                    this.bButtonMouseDown = false;
                    this.iButtonMouseIndex = 0;
                    TargetLocation = 1;
                    break;

                // Center phase: shows the arrow controls, X/Y readouts and Auto Run. While the
                // center has not been touched, it allows nudging and redraws the red target at the
                // form's middle plus the shift. After the first touch it locks the arrows and
                // shows green.
                case 1:
                    if (!lblDOWN.Visible) 
                        lblDOWN.Visible = true;
                    if (!lblLEFT.Visible)
                        lblLEFT.Visible = true;
                    if (!lblRIGHT.Visible)
                        lblRIGHT.Visible = true;
                    if (!lblUP.Visible)
                        lblUP.Visible = true;
                    if (!lblX.Visible)
                        lblX.Visible = true;
                    if (!lblY.Visible)
                        lblY.Visible = true;
                    if (!lblAuto.Visible)
                        lblAuto.Visible = true;

                    label1.Text = "Touch Device Center Alignment";
                    if (b_Center_Received == false)
                    {
                        lblDOWN.Enabled = true;
                        lblLEFT.Enabled = true;
                        lblRIGHT.Enabled = true;
                        lblUP.Enabled = true;
                        lblAuto.Enabled = true;
                        // Auto-repeat for a held arrow label once the hold is older than 500 ms.
                        if (bButtonMouseDown == true)
                        {
                            TimeSpan buttonDownSpan = DateTime.Now - ButtonDownTime;
                            TimeSpan buttonDownSpan2 = new TimeSpan(0, 0, 0, 0, 500);
                            // The repeat calls pass a null sender, so ButtonDownTime is not reset.
                            // After the first 500 ms, the nudge repeats on every tick until
                            // release.
                            if (buttonDownSpan > buttonDownSpan2)
                            {
                                switch (this.iButtonMouseIndex)
                                {
                                    case 1:
                                        lblUP_MouseDown(null, null);
                                        break;
                                    case 2:
                                        lblDOWN_MouseDown(null, null);
                                        break;
                                    case 3:
                                        lblLEFT_MouseDown(null, null);
                                        break;
                                    case 4:
                                        lblRIGHT_MouseDown(null, null);
                                        break;
                                }
                            }

                        }//end b_ButtonMouseDown = True
                        DrawTargetBoardRED(this.Width / 2, this.Height / 2, TargetBoard_Shift_X, TargetBoard_Shift_Y);
                    }
                    else
                    {
                        lblDOWN.Enabled = false;
                        lblLEFT.Enabled = false;
                        lblRIGHT.Enabled = false;
                        lblUP.Enabled = false;
                        DrawTargetBoardGREEN(this.Width / 2, this.Height / 2, TargetBoard_Shift_X, TargetBoard_Shift_Y);
                    }
                    break;

                // Corner targets are centered 200 px in from the two nearest form edges. The phase
                // 5 calibration extrapolates from that same 200 px inset.
                case 2:
                    label1.Text = "Touch Device Screen Calibration";
                    if (b_LT_Received == false)
                    {
                        DrawTargetBoardRED(200, 200, 0, 0);
                    }
                    else
                    {
                        DrawTargetBoardGREEN(200, 200, 0, 0);
                    }
                    break;

                case 3:
                    label1.Text = "Touch Device Screen Calibration";
                    if (b_RT_Received == false)
                    {
                        DrawTargetBoardRED(this.Width - 200, 200, 0, 0);
                    }
                    else
                    {
                        DrawTargetBoardGREEN(this.Width - 200, 200, 0, 0);
                    }
                    break;

                case 4:
                    label1.Text = "Touch Device Screen Calibration";
                    if (b_RB_Received == false)
                    {
                        DrawTargetBoardRED(this.Width - 200, this.Height - 200, 0, 0);
                    }
                    else
                    {
                        DrawTargetBoardGREEN(this.Width - 200, this.Height - 200, 0, 0);
                    }
                    break;

                case 5:
                    label1.Text = "Touch Device Screen Calibration";
                    if (b_LB_Received == false)
                    {
                        DrawTargetBoardRED(200, this.Height - 200, 0, 0);
                    }
                    else
                    {
                        DrawTargetBoardGREEN(200, this.Height - 200, 0, 0);
                    }
                    break;

                // Testing view: shows Reconfiguration and Done, lays out the shadow box once, and
                // redraws the camera wedges from cached angles every tick.
                case 6:
                    label1.Text = "Touch Device Testing";
                    lblReconfiguration.Enabled = true;
                    lblDone.Enabled = true;
                    lblReconfiguration.Visible = true;
                    lblDone.Visible = true;
                    if (b_DrawShadowsInit == false)
                        DrawShadowsInit();
                    DrawShadows();

                    break;
            }//end of switch
        }

        /// <summary>
        /// Fits the picture box to 80% of the form in whichever dimension limits it, keeping the
        /// screen's aspect, and centers it. For a 1920×1080 form and a 900×540 screen, 0.6 &gt;
        /// 0.5625, so the height is 864 and the width 1440, at left 240 and top 108.
        /// </summary>
        private void DrawShadowsInit()
        {
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            if ((Screen_Height / Screen_Width) > ((double)this.Height / this.Width))
            {
                pictureBox1.Height = (int)(this.Height * 0.8);
                pictureBox1.Width = (int)(pictureBox1.Height * Screen_Width / Screen_Height);
            }
            else
            {
                pictureBox1.Width = (int)(this.Width * 0.8);
                pictureBox1.Height = (int)(pictureBox1.Width * Screen_Height / Screen_Width);
            }
            pictureBox1.Left = (this.Width - pictureBox1.Width) / 2;
            pictureBox1.Top = (this.Height - pictureBox1.Height) / 2;

            // The bitmap keeps its first size. Later layouts resize the box but reuse the existing
            // bitmap.
            if (ShadowsBitmap == null)
            {
                ShadowsBitmap = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            }
            this.b_DrawShadowsInit = true;
        }

        /// <summary>
        /// Draws each camera's field as a semi-transparent triangle with its apex at the camera's
        /// corner and black edge lines. The triangle spans the corrected angle plus and minus half
        /// of the mode 0x33 value. Points are computed on the virtual screen, scaled to 0..32767,
        /// then scaled to pixels. Any exception is caught and ignored, so no image is set on that
        /// tick.
        /// </summary>
        private void DrawShadows()
        {
            try
            {
                SolidBrush semiTransBrush = new SolidBrush(Color.FromArgb(100, Color.LightGray));
                Pen pen2 = new Pen(Color.Black);
                Graphics g = Graphics.FromImage(ShadowsBitmap);
                g.Clear(Color.Transparent);

                // These come from the hgComm cache, not from the handler's fields, so they show
                // the latest cached values.
                hgData ff = hgUSB.FindData(229, 0x32);
                hgData ff2 = hgUSB.FindData(229, 0x33);

                double dir_x = v_width;
                double touch_x = 0;
                double touch_y = 0;
                double dir_y = v_width;
                // The LT wedge's far corners lie on x = v_width, at heights tan(angle ∓
                // half-span)·v_width. With angle 30 and span 4, these are 0.5317 and 0.6249, which
                // is 765.6 and 899.8 px in an 864-px-high box for v_height 0.6.
                double touch_x2 = Math.Tan(ToRadian(ff.Data + MidBasisShiftAngle_LT - (ff2.Data / 2))) * dir_x;
                double dir2_x = dir_y;
                double touch_y2 = Math.Tan(ToRadian(ff.Data + MidBasisShiftAngle_LT + (ff2.Data / 2))) * dir_x;

                // The two scalings chain together, so the 32767 cancels and a virtual coordinate
                // ends up as its fraction of v_width or v_height times the box size.
                touch_x = touch_x * v_ratio_x_abs;
                touch_y = touch_y * v_ratio_y_abs;
                dir_x = dir_x * v_ratio_x_abs;
                touch_x2 = touch_x2 * v_ratio_y_abs;
                dir2_x = dir2_x * v_ratio_x_abs;
                touch_y2 = touch_y2 * v_ratio_y_abs;

                touch_x = touch_x * pictureBox1.Width / 32767;
                touch_y = touch_y * pictureBox1.Height / 32767;
                dir_x = dir_x * pictureBox1.Width / 32767;
                touch_x2 = touch_x2 * pictureBox1.Height / 32767;
                dir2_x = dir2_x * pictureBox1.Width / 32767;
                touch_y2 = touch_y2 * pictureBox1.Height / 32767;

                // The local names do not follow the axes: point2 is (dir_x, touch_x2) and point3
                // is (dir2_x, touch_y2).
                PointF point1 = new PointF((float)touch_x, (float)touch_y);
                PointF point2 = new PointF((float)dir_x, (float)touch_x2);
                PointF point3 = new PointF((float)dir2_x, (float)touch_y2);

                PointF[] curvePoints = { point1, point2, point3 };
                g.FillPolygon(semiTransBrush, curvePoints);
                g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir_x, (float)touch_x2);
                g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir2_x, (float)touch_y2);

                ////////
                ff = hgUSB.FindData(230, 50);
                ff2 = hgUSB.FindData(230, 51);
                // The RT wedge has its apex at (v_width,0), and its far corners lie on x = 0 at
                // heights from the complement of the corrected RT angle.
                touch_x = v_width;
                touch_y = 0;
                dir_x = 0;
                dir_y = Math.Tan(ToRadian(90 - (ff.Data + MidBasisShiftAngle_RT - (ff2.Data / 2)))) * v_width;
                dir2_x = dir_x;
                touch_x2 = Math.Tan(ToRadian(90 - (ff.Data + MidBasisShiftAngle_RT + (ff2.Data / 2)))) * v_width;

                touch_x = touch_x * v_ratio_x_abs;
                touch_y = touch_y * v_ratio_y_abs;
                dir_x = dir_x * v_ratio_x_abs;
                dir_y = dir_y * v_ratio_y_abs;
                dir2_x = dir2_x * v_ratio_x_abs;
                touch_x2 = touch_x2 * v_ratio_y_abs;

                touch_x = touch_x * pictureBox1.Width / 32767;
                touch_y = touch_y * pictureBox1.Height / 32767;
                dir_x = dir_x * pictureBox1.Width / 32767;
                dir_y = dir_y * pictureBox1.Height / 32767;
                dir2_x = dir2_x * pictureBox1.Width / 32767;
                touch_x2 = touch_x2 * pictureBox1.Height / 32767;

                point1.X = (float)touch_x;
                point1.Y = (float)touch_y;
                point2.X = (float)dir_x;
                point2.Y = (float)dir_y;
                point3.X = (float)dir2_x;
                point3.Y = (float)touch_x2;

                curvePoints[0] = point1;
                curvePoints[1] = point2;
                curvePoints[2] = point3;
                g.FillPolygon(semiTransBrush, curvePoints);
                g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir_x, (float)dir_y);
                g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir2_x, (float)touch_x2);

                // The bottom wedges are drawn only for four-camera frames.
                if (bIs4Cams)
                {
                    ff = hgUSB.FindData(231, 50);
                    ff2 = hgUSB.FindData(231, 51);
                    touch_x = v_width;
                    touch_y = v_height;
                    dir_x = 0;
                    // The RB wedge has its apex at (v_width,v_height), and its far corners on x =
                    // 0 are measured up from the bottom edge.
                    dir_y = v_height - Math.Tan(ToRadian(ff.Data + MidBasisShiftAngle_RB) - ToRadian(ff2.Data / 2)) * v_width;
                    dir2_x = dir_x;
                    touch_x2 = v_height - Math.Tan(ToRadian(ff.Data + MidBasisShiftAngle_RB) + ToRadian(ff2.Data / 2)) * v_width;

                    touch_x = touch_x * v_ratio_x_abs;
                    touch_y = touch_y * v_ratio_y_abs;
                    dir_x = dir_x * v_ratio_x_abs;
                    dir_y = dir_y * v_ratio_y_abs;
                    dir2_x = dir2_x * v_ratio_x_abs;
                    touch_x2 = touch_x2 * v_ratio_y_abs;

                    touch_x = touch_x * pictureBox1.Width / 32767;
                    touch_y = touch_y * pictureBox1.Height / 32767;
                    dir_x = dir_x * pictureBox1.Width / 32767;
                    dir_y = dir_y * pictureBox1.Height / 32767;
                    dir2_x = dir2_x * pictureBox1.Width / 32767;
                    touch_x2 = touch_x2 * pictureBox1.Height / 32767;

                    point1.X = (float)touch_x;
                    point1.Y = (float)touch_y;
                    point2.X = (float)dir_x;
                    point2.Y = (float)dir_y;
                    point3.X = (float)dir2_x;
                    point3.Y = (float)touch_x2;

                    curvePoints[0] = point1;
                    curvePoints[1] = point2;
                    curvePoints[2] = point3;
                    g.FillPolygon(semiTransBrush, curvePoints);
                    g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir_x, (float)dir_y);
                    g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir2_x, (float)touch_x2);

                    ff = hgUSB.FindData(232, 50);
                    ff2 = hgUSB.FindData(232, 51);
                    touch_x = 0;
                    touch_y = v_height;
                    dir_x = v_width;
                    // The LB wedge has its apex at (0,v_height), and its far corners on x =
                    // v_width use the complement of the corrected LB angle.
                    dir_y = v_height - Math.Tan(ToRadian(90) - ToRadian(ff.Data + MidBasisShiftAngle_LB) - ToRadian(ff2.Data / 2)) * v_width;
                    dir2_x = dir_x;
                    touch_x2 = v_height - Math.Tan(ToRadian(90) - ToRadian(ff.Data + MidBasisShiftAngle_LB) + ToRadian(ff2.Data / 2)) * v_width;

                    touch_x = touch_x * v_ratio_x_abs;
                    touch_y = touch_y * v_ratio_y_abs;
                    dir_x = dir_x * v_ratio_x_abs;
                    dir_y = dir_y * v_ratio_y_abs;
                    dir2_x = dir2_x * v_ratio_x_abs;
                    touch_x2 = touch_x2 * v_ratio_y_abs;
                    touch_x = touch_x * pictureBox1.Width / 32767;
                    touch_y = touch_y * pictureBox1.Height / 32767;
                    dir_x = dir_x * pictureBox1.Width / 32767;
                    dir_y = dir_y * pictureBox1.Height / 32767;
                    dir2_x = dir2_x * pictureBox1.Width / 32767;
                    touch_x2 = touch_x2 * pictureBox1.Height / 32767;

                    point1.X = (float)touch_x;
                    point1.Y = (float)touch_y;
                    point2.X = (float)dir_x;
                    point2.Y = (float)dir_y;
                    point3.X = (float)dir2_x;
                    point3.Y = (float)touch_x2;

                    curvePoints[0] = point1;
                    curvePoints[1] = point2;
                    curvePoints[2] = point3;
                    g.FillPolygon(semiTransBrush, curvePoints);
                    g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir_x, (float)dir_y);
                    g.DrawLine(pen2, (float)touch_x, (float)touch_y, (float)dir2_x, (float)touch_x2);

                }//end if 4 cams
                g.Dispose();
                semiTransBrush.Dispose();
                pen2.Dispose();
                pictureBox1.Image = ShadowsBitmap;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Moves the center target up one pixel, since screen y grows downward, and records index 1
        /// for auto-repeat. Only a real mouse press, which has a non-null sender, starts a hold.
        /// Keyboard and repeat calls pass null.
        /// </summary>
        private void lblUP_MouseDown(Object sender, MouseEventArgs e)
        {
            TargetBoard_Shift_Y--;
            lblY.Text = "Y = " + TargetBoard_Shift_Y.ToString();
            this.iButtonMouseIndex = 1;
            if (sender != null)
            {
                ButtonDownTime = System.DateTime.Now;
                bButtonMouseDown = true;
            }
        }

        private void lblDOWN_MouseDown(Object sender, MouseEventArgs e)
        {
            TargetBoard_Shift_Y++;
            lblY.Text = "Y = " + TargetBoard_Shift_Y.ToString();
            this.iButtonMouseIndex = 2;
            if (sender != null)
            {
                ButtonDownTime = System.DateTime.Now;
                bButtonMouseDown = true;
            }
        }

        private void lblLEFT_MouseDown(Object sender, MouseEventArgs e)
        {
            TargetBoard_Shift_X--;
            lblX.Text = "X = " + TargetBoard_Shift_X.ToString();
            this.iButtonMouseIndex = 3;
            if (sender != null)
            {
                ButtonDownTime = System.DateTime.Now;
                bButtonMouseDown = true;
            }
        }

        private void lblRIGHT_MouseDown(Object sender, MouseEventArgs e)
        {
            TargetBoard_Shift_X++;
            lblX.Text = "X = " + TargetBoard_Shift_X.ToString();
            this.iButtonMouseIndex = 4;
            if (sender != null)
            {
                ButtonDownTime = System.DateTime.Now;
                bButtonMouseDown = true;
            }
        }


        /// <summary>
        /// Any release or leave on an arrow label ends the hold, whichever label started it.
        /// </summary>
        private void lblUP_MouseUp(Object sender, MouseEventArgs e)
        {
            bButtonMouseDown = false;
        }

        private void lblUP_MouseLeave(Object sender, EventArgs e)
        {
            bButtonMouseDown = false;
        }

        private void lblDOWN_MouseUp(Object sender, MouseEventArgs e)
        {
            bButtonMouseDown = false;
        }

        private void lblDOWN_MouseLeave(Object sender, EventArgs e)
        {
            bButtonMouseDown = false;
        }

        private void lblLEFT_MouseLeave(Object sender, EventArgs e)
        {
            bButtonMouseDown = false;
        }

        private void lblLEFT_MouseUp(Object sender, MouseEventArgs e)
        {
            bButtonMouseDown = false;
        }

        private void lblRIGHT_MouseLeave(Object sender, EventArgs e)
        {
            bButtonMouseDown = false;
        }

        private void lblRIGHT_MouseUp(Object sender, MouseEventArgs e)
        {
            bButtonMouseDown = false;
        }



        /// <summary>
        /// Restarts the whole check. The next tick runs phase 0, which clears all state and shows
        /// the center target again. The result text is cleared at the same time.
        /// </summary>
        private void lblReconfiguration_MouseDown(object sender, MouseEventArgs e)
        {
            TargetLocation = 0;
            SetLabelInvoke(lblResult, "");
        }

        /// <summary>
        /// Stops the timer before closing with OK, so no further tick redraws during shutdown.
        /// </summary>
        private void lblDone_MouseDown(object sender, MouseEventArgs e)
        {
            timer1.Enabled = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Writes 0 to value 65 on the four camera modules, undoing Load, and detaches the data
        /// handler.
        /// </summary>
        private void frmInstallerConfig4CamCheck_FormClosing(object sender, FormClosingEventArgs e)
        {
            hgData ff = hgUSB.FindData(229, 65);
            ff.SetDataUser(0);
            ff = hgUSB.FindData(230, 65);
            ff.SetDataUser(0);
            ff = hgUSB.FindData(231, 65);
            ff.SetDataUser(0);
            ff = hgUSB.FindData(232, 65);
            ff.SetDataUser(0);
            // A new delegate instance still unsubscribes, because delegates compare equal by
            // target and method.
            hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
        }

        /// <summary>
        /// Writes 1 to value 5 on module 0xE0 and moves straight to the testing view. The outcome
        /// arrives later as a module 0xE0 mode 0x07 message, which the handler shows in lblResult.
        /// </summary>
        private void lblAuto_Click(object sender, EventArgs e)
        {
            hgData ff = hgUSB.FindData(224, 5);
            ff.SetDataUser(1);
            ResetToGetAngles();
            TargetLocation = 2;
            TargetLocation = 6;
            b_LT_Received = false;
            b_RT_Received = false;
            b_RB_Received = false;
            b_LB_Received = false;
            b_Center_Received = false;

        }
        /// <summary>
        /// Signature used to re-enter SetLabelInvoke on the UI thread.
        /// </summary>
        private delegate void SetLabelCallback(Label tb, String str);
        /// <summary>
        /// Sets a label's text on whichever thread owns it. Off that thread it posts itself back
        /// through BeginInvoke, but only while the label is still in the form's Controls.
        /// Exceptions are caught and ignored.
        /// </summary>
        private void SetLabelInvoke(Label tb, String str)
        {
            try
            {
                if (!tb.InvokeRequired)
                {
                    tb.Text = str;
                }
                else
                {
                    if (this.Controls.Contains(tb))
                    {
                        this.BeginInvoke(new SetLabelCallback(SetLabelInvoke),
                        new Object[] { tb, str });
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Clicks do nothing here. The restart is handled in lblReconfiguration_MouseDown.
        /// </summary>
        private void lblReconfiguration_Click(object sender, EventArgs e)
        {

        }


    }

}
