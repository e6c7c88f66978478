/*
 * Drives the main window of a configuration tool for a USB HID touch device. The UsbHidPort is set
 * to watch for one vendor and product ID. When that device arrives, the port is handed to hgUSB,
 * the device buttons are enabled, and the board code (0x42) and mode values are requested.
 * IncommingDataHandler turns those replies into shared feature flags such as bIs4Cams, bIsDorrovel
 * and the upgrade flags. A 200 ms timer lays the buttons out from those flags and shows traffic
 * counted by the USB events. Removal disconnects hgUSB, closes the child forms and closes this
 * form with DialogResult.Retry.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using UsbLibrary;

namespace alneMex
{
    /// <summary>
    /// One instance owns the USB port and hgUSB. Child forms are built with this instance and reach
    /// its public fields through it. Many are cached in hg* fields, so a second click shows the
    /// same window again instead of making a new one.
    /// </summary>
    public class frmMain :
        Form
    {
        
        /// <summary>
        /// Holds timer1 and usb, which InitializeComponent creates with this container, so Dispose
        /// below releases both.
        /// </summary>
        private IContainer components;

       
        /// <summary>
        /// Public so child forms can reach it. usb_OnSpecifiedDeviceArrived hands it to hgUSB
        /// through SetUSB.
        /// </summary>
        public UsbHidPort usb;

     
        private Button btnCameraGraphMinMax;
        private Button btnMainModeData;
    
        private Button btnClose;
        private Button btnInstallerConfig;
        private Label label1;
        private Button btnDistortion;
        private Button btnDebug;
        private Button button1;
        private Label lblCommStatus;
        private System.Windows.Forms.Timer timer1;
        private ProgressBar progressBar1;
        private Button button2;
        private GroupBox groupBox1;
        private GroupBox groupBox3;
        private GroupBox groupBox4;

        private delegate void SetTextBoxCallback(TextBox tb, string str, Color c);


        /// <summary>
        /// Delegate types the *Invoke helpers pass to BeginInvoke. A call made off the control's
        /// thread re-enters the same helper on the UI thread with the same arguments.
        /// </summary>
        private delegate void SetLabelCallback(Label tb, string str);


        private delegate void SetControlEnable_Callback(Control ct, bool e);

        private delegate void SetControlVisible_Callback(Control ct, bool e);

        private delegate void SetControlWidth_Callback(Control ct, int e);

        private delegate void SetProgressBarMoveCallback(ProgressBar tb, int num);

        /// <summary>
        /// Protocol object shared with every child form. Replies it parses come back through
        /// OnDataReceived to IncommingDataHandler. frmMain_FormClosing sets it to null, and after
        /// that usb_OnDataRecieved drops incoming reports.
        /// </summary>
        public hgComm hgUSB;
        /// <summary>
        /// Cached child forms. Each click handler creates its form once and afterwards only shows
        /// and activates it. Device removal calls Close on the ones that are set.
        /// </summary>
        public frmCameraGraphMinMax hgFrmCameraGraphMinMax;
        public frmDorrovelCameraSetup hgFrmDorrovelCameraSetup;
        public frmDistortion2 hgFrmDistortion2;
        
        public frmInstallerConfig hgInstallerConfig;
       public frmMainModeData hgMainModeData;
       public frmMainModeDataMini hgMainModeDataMini;
       public frmEasyConfig hgEasyConfig;
       public frmKeyboardConfig hgKeyboardConfig;
       public frmInstallerHelp hgInstallerHelp;
       public frmInstallerPair hgInstallerPair;
       public frm770i hgFrm770i;
       public frmCamFwUpgrade hgCamFwUpgrade;
       public frmMainFwUpgrade hgMainFwUpgrade;

        /// <summary>
        /// Kept so that a later click starts osk.exe or mspaint.exe again only once the process
        /// started earlier has exited.
        /// </summary>
        private Process prKB;
        private Process prPaint;
        /// <summary>
        /// Handed to frmInstallerConfig4CamCheck as TargetBoard_Shift_X and TargetBoard_Shift_Y.
        /// This class only reads them, so they stay zero unless they are set from outside it.
        /// </summary>
        public int iShiftX;
        public int iShiftY;
        /// <summary>
        /// Feature flags derived from the 0x42 board-code replies. IncommingDataHandler clears and
        /// recomputes them on each reply, and timer1_Tick lays the buttons out from them on its
        /// next tick.
        /// </summary>
        public bool bIs4Cams;
        bool bIs770i;
        public bool bIsDorrovel;
        public bool bIsCamOnly;
        /// <summary>
        /// bIsMainUpgradable is set only by the main board's reply and bIsUpgradable only by a
        /// camera reply. They decide the MAIN Upgrade and CAM Upgrade buttons respectively.
        /// </summary>
        public bool bIsMainUpgradable;
        public bool bIsUpgradable;
        public bool bIsLensCorrectable;
        /// <summary>
        /// The IR pen flag comes from the 0x32 reply and the lens calibration flag from the 0x31
        /// reply. In both, zero means false and any other value true.
        /// </summary>
        public bool bIsIrPenMode;
        public bool  bIsUserLensCalibrationMode;
        /// <summary>
        /// Number of USB reports sent or received since the last tick; UpdateCommStatus adds it to
        /// progressBar1 and then zeroes it. Being a byte, it wraps after 255, so 300 events between
        /// two ticks move the bar by only 44.
        /// </summary>
        private byte byteProgressBar1NumSum;
        /// <summary>
        /// Direction of the latest traffic since the last tick: 1 received, 2 sent, 0 none. The
        /// later event overwrites the earlier one, so a send that follows a receive shows PC -&gt;
        /// Micom.
        /// </summary>
        private byte byteCommStatus;
        /// <summary>
        /// Whichever installer dialog is currently open modally, so that
        /// usb_OnSpecifiedDeviceRemoved and timer2_Tick can close it from outside.
        /// </summary>
        private Form installerDialog;
        Button btnForcedControl;
    private Button btnForcedCalibration;
    private Button btnInstallerPair;
    private Button btnKeyboardConfig;
    private Button btnViewCoordinate;
        private Button btnViewAngle;
    private Button btnViewSimulation;
        private Button btnPacket;
        private Button btnInstallerHotkey;
        private PictureBox pictureBoxAHA;
        private PictureBox pictureBoxJALLETRA;
        private GroupBox groupBox2;
        private Button btnInstallerConfig4Cam;
    private Button btn770i;
        private Button btnInstallerHelp;
        private GroupBox groupBox6;
        private Button btnCameraImageRB;
        private Button btnCameraImageLB;
        private Button btnCameraImageRT;
        private Button btnCameraImageLT;
        private Button btnDorrovelCameraSetup;
        private Button button3;
        private Button button4;
        private Button btnCamFwUpgrade;
        private Button btnMainFwUpgrade;
        private Button btnTuning;
        private Button btnCalibrationTest;
        private Button btnAuto;
        private Button btnTargetBoardTest;
        private Button btnDistotionUserInput;
    private Button btnLensCalib;
    Button btnEasyConfig;
    Button btnReset;
        Button btnCalibration;

        GroupBox groupBox5;
        Button btnExplorer;
        Button btnRegiInfo;
        Button btnPaint;
        Button btnImgKeyboard;

       
        /// <summary>
        /// hgUSB is created and its reply event subscribed before InitializeComponent creates the
        /// port, so the handler is in place before any port event can fire.
        /// </summary>
        public frmMain()
        {
            hgFrmCameraGraphMinMax = null;
            hgInstallerConfig = null;
          
            hgMainModeData = null;
            hgEasyConfig = null;
            hgKeyboardConfig = null;
            hgInstallerPair = null;
            hgInstallerHelp = null;
            installerDialog = null;

            hgUSB = new hgComm();
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);

            this.InitializeComponent();
        }

        /// <summary>
        /// Releases the components container, and with it timer1 and usb, before the form's own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Layout

        /// <summary>
        /// Builds the full 915 × 680 layout with most device buttons disabled until Enable_Button
        /// runs. It also sets the vendor and product IDs the port waits for, starts timer1 at 200
        /// ms and wires every event handler. frmMain_Load later shrinks the window so that only the
        /// left part stays in view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            this.btnCameraGraphMinMax = new Button();
            this.btnMainModeData = new Button();
            this.btnClose = new Button();
            this.btnInstallerConfig = new Button();
            this.label1 = new Label();
            this.btnDistortion = new Button();
            this.btnDebug = new Button();
            this.button1 = new Button();
            this.lblCommStatus = new Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.progressBar1 = new ProgressBar();
            this.button2 = new Button();
            this.groupBox1 = new GroupBox();
            this.btnInstallerConfig4Cam = new Button();
            this.btnPacket = new Button();
            this.btnInstallerPair = new Button();
            this.btnViewAngle = new Button();
            this.btnViewSimulation = new Button();
            this.btnViewCoordinate = new Button();
            this.btnForcedCalibration = new Button();
            this.btnForcedControl = new Button();
            this.btnInstallerHotkey = new Button();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.btnInstallerHelp = new Button();
            this.btn770i = new Button();
            this.groupBox4 = new GroupBox();
            this.btnCalibration = new Button();
            this.btnLensCalib = new Button();
            this.btnKeyboardConfig = new Button();
            this.btnReset = new Button();
            this.btnEasyConfig = new Button();
            this.groupBox5 = new GroupBox();
            this.btnExplorer = new Button();
            this.btnRegiInfo = new Button();
            this.btnPaint = new Button();
            this.btnImgKeyboard = new Button();
            this.pictureBoxAHA = new PictureBox();
            this.pictureBoxJALLETRA = new PictureBox();
            this.groupBox6 = new GroupBox();
            this.btnCameraImageRB = new Button();
            this.btnCameraImageLB = new Button();
            this.btnCameraImageRT = new Button();
            this.btnCameraImageLT = new Button();
            this.btnDorrovelCameraSetup = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.btnCamFwUpgrade = new Button();
            this.btnMainFwUpgrade = new Button();
            this.btnTuning = new Button();
            this.btnCalibrationTest = new Button();
            this.btnAuto = new Button();
            this.btnTargetBoardTest = new Button();
            this.btnDistotionUserInput = new Button();
            this.usb = new UsbHidPort(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxAHA)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxJALLETRA)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();

            this.btnCameraGraphMinMax.Enabled = false;
            this.btnCameraGraphMinMax.Location = new Point(16, 20);
            this.btnCameraGraphMinMax.Name = "btnCameraGraphMinMax";
            this.btnCameraGraphMinMax.Size = new Size(190, 36);
            this.btnCameraGraphMinMax.TabIndex = 0;
            this.btnCameraGraphMinMax.Text = "Camera Waveform";
            this.btnCameraGraphMinMax.UseVisualStyleBackColor = true;
            this.btnCameraGraphMinMax.Click += new EventHandler(this.btnCameraGraphMinMax_Click);

            this.btnMainModeData.Location = new Point(88, 20);
            this.btnMainModeData.Name = "btnMainModeData";
            this.btnMainModeData.Size = new Size(54, 36);
            this.btnMainModeData.TabIndex = 1;
            this.btnMainModeData.Text = "Data Bank";
            this.btnMainModeData.UseVisualStyleBackColor = true;
            this.btnMainModeData.Click += new EventHandler(this.btnMainModeData_Click);

            this.btnClose.Location = new Point(283, 456);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(190, 36);
            this.btnClose.TabIndex = 202;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            this.btnInstallerConfig.Enabled = false;
            this.btnInstallerConfig.Location = new Point(102, 62);
            this.btnInstallerConfig.Name = "btnInstallerConfig";
            this.btnInstallerConfig.Size = new Size(102, 36);
            this.btnInstallerConfig.TabIndex = 203;
            this.btnInstallerConfig.Text = "Installer Config. (4 Cams)";
            this.btnInstallerConfig.UseVisualStyleBackColor = true;
            this.btnInstallerConfig.Click += new EventHandler(this.btnInstallerConfig_Click);

            this.label1.AutoSize = true;
            this.label1.Location = new Point(25, 431);
            this.label1.Name = "label1";
            this.label1.Size = new Size(82, 12);
            this.label1.TabIndex = 204;
            this.label1.Text = "Disconnected";

            this.btnDistortion.Enabled = false;
            this.btnDistortion.Location = new Point(16, 20);
            this.btnDistortion.Name = "btnDistortion";
            this.btnDistortion.Size = new Size(66, 36);
            this.btnDistortion.TabIndex = 205;
            this.btnDistortion.Text = "Distortion Config.";
            this.btnDistortion.UseVisualStyleBackColor = true;
            this.btnDistortion.Click += new EventHandler(this.btnDistortion_Click);

            this.btnDebug.Location = new Point(16, 62);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new Size(66, 36);
            this.btnDebug.TabIndex = 206;
            this.btnDebug.Text = "Debug Window";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Click += new EventHandler(this.btnDebug_Click);

            this.button1.Enabled = false;
            this.button1.Location = new Point(88, 62);
            this.button1.Name = "button1";
            this.button1.Size = new Size(54, 38);
            this.button1.TabIndex = 207;
            this.button1.Text = "Debug";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);

            this.lblCommStatus.AutoSize = true;
            this.lblCommStatus.Location = new Point(25, 450);
            this.lblCommStatus.Name = "lblCommStatus";
            this.lblCommStatus.Size = new Size(38, 12);
            this.lblCommStatus.TabIndex = 208;
            this.lblCommStatus.Text = "Data :";

            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);

            this.progressBar1.Location = new Point(27, 469);
            this.progressBar1.Maximum = 2000;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(190, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 209;

            this.button2.Enabled = false;
            this.button2.Location = new Point(21, 18);
            this.button2.Name = "button2";
            this.button2.Size = new Size(190, 38);
            this.button2.TabIndex = 210;
            this.button2.Text = "System Check";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);

            this.groupBox1.Controls.Add(this.btnInstallerConfig4Cam);
            this.groupBox1.Controls.Add(this.btnPacket);
            this.groupBox1.Controls.Add(this.btnInstallerPair);
            this.groupBox1.Controls.Add(this.btnViewAngle);
            this.groupBox1.Controls.Add(this.btnViewSimulation);
            this.groupBox1.Controls.Add(this.btnViewCoordinate);
            this.groupBox1.Controls.Add(this.btnForcedCalibration);
            this.groupBox1.Controls.Add(this.btnForcedControl);
            this.groupBox1.Controls.Add(this.btnDistortion);
            this.groupBox1.Controls.Add(this.btnMainModeData);
            this.groupBox1.Controls.Add(this.btnDebug);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Location = new Point(262, 169);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(228, 200);
            this.groupBox1.TabIndex = 211;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Factory Tool";

            this.btnInstallerConfig4Cam.Location = new Point(16, 106);
            this.btnInstallerConfig4Cam.Name = "btnInstallerConfig4Cam";
            this.btnInstallerConfig4Cam.Size = new Size(66, 36);
            this.btnInstallerConfig4Cam.TabIndex = 216;
            this.btnInstallerConfig4Cam.Text = "4 Cams";
            this.btnInstallerConfig4Cam.UseVisualStyleBackColor = true;
            this.btnInstallerConfig4Cam.Click += new EventHandler(this.btnInstallerConfig4Cam_Click);

            this.btnPacket.Location = new Point(148, 62);
            this.btnPacket.Name = "btnPacket";
            this.btnPacket.Size = new Size(68, 38);
            this.btnPacket.TabIndex = 214;
            this.btnPacket.Text = "View Packet";
            this.btnPacket.UseVisualStyleBackColor = true;
            this.btnPacket.Click += new EventHandler(this.btnPacket_Click);

            this.btnInstallerPair.Enabled = false;
            this.btnInstallerPair.Location = new Point(147, 149);
            this.btnInstallerPair.Name = "btnInstallerPair";
            this.btnInstallerPair.Size = new Size(68, 36);
            this.btnInstallerPair.TabIndex = 210;
            this.btnInstallerPair.Text = "Installer\r\nPair";
            this.btnInstallerPair.UseVisualStyleBackColor = true;
            this.btnInstallerPair.Click += new EventHandler(this.btnInstallerPair_Click);

            this.btnViewAngle.Location = new Point(148, 20);
            this.btnViewAngle.Name = "btnViewAngle";
            this.btnViewAngle.Size = new Size(67, 36);
            this.btnViewAngle.TabIndex = 211;
            this.btnViewAngle.Text = "View Angle";
            this.btnViewAngle.UseVisualStyleBackColor = true;
            this.btnViewAngle.Click += new EventHandler(this.btnViewAngle_Click);

            this.btnViewSimulation.Location = new Point(148, 107);
            this.btnViewSimulation.Name = "btnViewSimulation";
            this.btnViewSimulation.Size = new Size(67, 36);
            this.btnViewSimulation.TabIndex = 213;
            this.btnViewSimulation.Text = "View Simulation";
            this.btnViewSimulation.UseVisualStyleBackColor = true;
            this.btnViewSimulation.Click += new EventHandler(this.btnViewSimulation_Click);

            this.btnViewCoordinate.Location = new Point(88, 107);
            this.btnViewCoordinate.Name = "btnViewCoordinate";
            this.btnViewCoordinate.Size = new Size(54, 36);
            this.btnViewCoordinate.TabIndex = 212;
            this.btnViewCoordinate.Text = "View Coordinate";
            this.btnViewCoordinate.UseVisualStyleBackColor = true;
            this.btnViewCoordinate.Click += new EventHandler(this.btnViewCoordinate_Click);

            this.btnForcedCalibration.Enabled = false;
            this.btnForcedCalibration.Location = new Point(88, 149);
            this.btnForcedCalibration.Name = "btnForcedCalibration";
            this.btnForcedCalibration.Size = new Size(54, 36);
            this.btnForcedCalibration.TabIndex = 209;
            this.btnForcedCalibration.Text = "9 point\r\nCal.";
            this.btnForcedCalibration.UseVisualStyleBackColor = true;
            this.btnForcedCalibration.Click += new EventHandler(this.btnForcedCalibration_Click);

            this.btnForcedControl.Enabled = false;
            this.btnForcedControl.Location = new Point(16, 149);
            this.btnForcedControl.Name = "btnForcedControl";
            this.btnForcedControl.Size = new Size(66, 36);
            this.btnForcedControl.TabIndex = 208;
            this.btnForcedControl.Text = "Forced\r\nTuning";
            this.btnForcedControl.UseVisualStyleBackColor = true;
            this.btnForcedControl.Click += new EventHandler(this.btnForcedControl_Click);

            this.btnInstallerHotkey.Enabled = false;
            this.btnInstallerHotkey.Location = new Point(16, 104);
            this.btnInstallerHotkey.Name = "btnInstallerHotkey";
            this.btnInstallerHotkey.Size = new Size(189, 36);
            this.btnInstallerHotkey.TabIndex = 215;
            this.btnInstallerHotkey.Text = "Installer Hotkey";
            this.btnInstallerHotkey.UseVisualStyleBackColor = true;
            this.btnInstallerHotkey.Visible = false;
            this.btnInstallerHotkey.Click += new EventHandler(this.btnInstallerHotkey_Click);

            this.groupBox2.Controls.Add(this.button2);
            this.groupBox2.Location = new Point(262, 375);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(228, 68);
            this.groupBox2.TabIndex = 212;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Information";

            this.groupBox3.Controls.Add(this.btnInstallerHelp);
            this.groupBox3.Controls.Add(this.btnInstallerConfig);
            this.groupBox3.Controls.Add(this.btnInstallerHotkey);
            this.groupBox3.Controls.Add(this.btnCameraGraphMinMax);
            this.groupBox3.Location = new Point(262, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(228, 107);
            this.groupBox3.TabIndex = 213;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Setup and View Tool";

            this.btnInstallerHelp.Location = new Point(17, 62);
            this.btnInstallerHelp.Name = "btnInstallerHelp";
            this.btnInstallerHelp.Size = new Size(83, 36);
            this.btnInstallerHelp.TabIndex = 220;
            this.btnInstallerHelp.Text = "Installer Helper";
            this.btnInstallerHelp.UseVisualStyleBackColor = true;
            this.btnInstallerHelp.Click += new EventHandler(this.btnInstallerHelp_Click);

            this.btn770i.Location = new Point(513, 101);
            this.btn770i.Name = "btn770i";
            this.btn770i.Size = new Size(94, 36);
            this.btn770i.TabIndex = 219;
            this.btn770i.Text = "Sensor Config.";
            this.btn770i.UseVisualStyleBackColor = true;
            this.btn770i.Visible = false;
            this.btn770i.Click += new EventHandler(this.btn770i_Click);

            this.groupBox4.Controls.Add(this.btnCalibration);
            this.groupBox4.Controls.Add(this.btnLensCalib);
            this.groupBox4.Controls.Add(this.btnKeyboardConfig);
            this.groupBox4.Controls.Add(this.btnReset);
            this.groupBox4.Controls.Add(this.btnEasyConfig);
            this.groupBox4.Location = new Point(12, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(224, 195);
            this.groupBox4.TabIndex = 214;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Touch Control";

            this.btnCalibration.Enabled = false;
            this.btnCalibration.Location = new Point(15, 104);
            this.btnCalibration.Name = "btnCalibration";
            this.btnCalibration.Size = new Size(94, 36);
            this.btnCalibration.TabIndex = 205;
            this.btnCalibration.Text = "Calibration";
            this.btnCalibration.UseVisualStyleBackColor = true;
            this.btnCalibration.Click += new EventHandler(this.btnCalibration_Click);

            this.btnLensCalib.Location = new Point(115, 104);
            this.btnLensCalib.Name = "btnLensCalib";
            this.btnLensCalib.Size = new Size(90, 36);
            this.btnLensCalib.TabIndex = 208;
            this.btnLensCalib.Text = "Lens Calib.";
            this.btnLensCalib.UseVisualStyleBackColor = true;
            this.btnLensCalib.Click += new EventHandler(this.btnLensCalib_Click);

            this.btnKeyboardConfig.Enabled = false;
            this.btnKeyboardConfig.Location = new Point(15, 62);
            this.btnKeyboardConfig.Name = "btnKeyboardConfig";
            this.btnKeyboardConfig.Size = new Size(190, 36);
            this.btnKeyboardConfig.TabIndex = 207;
            this.btnKeyboardConfig.Text = "Keyboard Config.";
            this.btnKeyboardConfig.UseVisualStyleBackColor = true;
            this.btnKeyboardConfig.Click += new EventHandler(this.btnKeyboardConfig_Click);

            this.btnReset.Enabled = false;
            this.btnReset.Location = new Point(15, 146);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(190, 36);
            this.btnReset.TabIndex = 206;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);

            this.btnEasyConfig.Enabled = false;
            this.btnEasyConfig.Location = new Point(15, 20);
            this.btnEasyConfig.Name = "btnEasyConfig";
            this.btnEasyConfig.Size = new Size(190, 36);
            this.btnEasyConfig.TabIndex = 204;
            this.btnEasyConfig.Text = "Easy Config.";
            this.btnEasyConfig.UseVisualStyleBackColor = true;
            this.btnEasyConfig.Click += new EventHandler(this.btnEasyConfig_Click);

            this.groupBox5.Controls.Add(this.btnExplorer);
            this.groupBox5.Controls.Add(this.btnRegiInfo);
            this.groupBox5.Controls.Add(this.btnPaint);
            this.groupBox5.Controls.Add(this.btnImgKeyboard);
            this.groupBox5.Location = new Point(12, 231);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(224, 154);
            this.groupBox5.TabIndex = 215;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Windows Command";

            this.btnExplorer.Location = new Point(15, 146);
            this.btnExplorer.Name = "btnExplorer";
            this.btnExplorer.Size = new Size(190, 36);
            this.btnExplorer.TabIndex = 210;
            this.btnExplorer.Text = "Explorer";
            this.btnExplorer.UseVisualStyleBackColor = true;
            this.btnExplorer.Visible = false;
            this.btnExplorer.Click += new EventHandler(this.btnExplorer_Click);

            this.btnRegiInfo.Location = new Point(15, 104);
            this.btnRegiInfo.Name = "btnRegiInfo";
            this.btnRegiInfo.Size = new Size(190, 36);
            this.btnRegiInfo.TabIndex = 209;
            this.btnRegiInfo.Text = "Mouse Config.";
            this.btnRegiInfo.UseVisualStyleBackColor = true;
            this.btnRegiInfo.Click += new EventHandler(this.btnRegiInfo_Click);

            this.btnPaint.Location = new Point(15, 62);
            this.btnPaint.Name = "btnPaint";
            this.btnPaint.Size = new Size(190, 36);
            this.btnPaint.TabIndex = 208;
            this.btnPaint.Text = "Paint";
            this.btnPaint.UseVisualStyleBackColor = true;
            this.btnPaint.Click += new EventHandler(this.btnPaint_Click);

            this.btnImgKeyboard.Location = new Point(15, 20);
            this.btnImgKeyboard.Name = "btnImgKeyboard";
            this.btnImgKeyboard.Size = new Size(190, 36);
            this.btnImgKeyboard.TabIndex = 207;
            this.btnImgKeyboard.Text = "Virtual Keyboard";
            this.btnImgKeyboard.UseVisualStyleBackColor = true;
            this.btnImgKeyboard.Click += new EventHandler(this.btnImgKeyboard_Click);

            this.pictureBoxAHA.Image = ((Image)(resources.GetObject("pictureBoxAHA.Image")));
            this.pictureBoxAHA.Location = new Point(288, 251);
            this.pictureBoxAHA.Name = "pictureBoxAHA";
            this.pictureBoxAHA.Size = new Size(176, 49);
            this.pictureBoxAHA.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxAHA.TabIndex = 216;
            this.pictureBoxAHA.TabStop = false;
            this.pictureBoxAHA.Visible = false;

            this.pictureBoxJALLETRA.Image = ((Image)(resources.GetObject("pictureBoxJALLETRA.Image")));
            this.pictureBoxJALLETRA.Location = new Point(288, 251);
            this.pictureBoxJALLETRA.Name = "pictureBoxJALLETRA";
            this.pictureBoxJALLETRA.Size = new Size(176, 49);
            this.pictureBoxJALLETRA.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxJALLETRA.TabIndex = 217;
            this.pictureBoxJALLETRA.TabStop = false;
            this.pictureBoxJALLETRA.Visible = false;

            this.groupBox6.Controls.Add(this.btnCameraImageRB);
            this.groupBox6.Controls.Add(this.btnCameraImageLB);
            this.groupBox6.Controls.Add(this.btnCameraImageRT);
            this.groupBox6.Controls.Add(this.btnCameraImageLT);
            this.groupBox6.Location = new Point(15, 527);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(478, 140);
            this.groupBox6.TabIndex = 223;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Camera Image";
            this.groupBox6.Visible = false;

            this.btnCameraImageRB.Location = new Point(261, 83);
            this.btnCameraImageRB.Name = "btnCameraImageRB";
            this.btnCameraImageRB.Size = new Size(190, 36);
            this.btnCameraImageRB.TabIndex = 221;
            this.btnCameraImageRB.Text = "Right Bottom";
            this.btnCameraImageRB.UseVisualStyleBackColor = true;
            this.btnCameraImageRB.Visible = false;
            this.btnCameraImageRB.Click += new EventHandler(this.btnCameraImageRB_Click);

            this.btnCameraImageLB.Location = new Point(26, 83);
            this.btnCameraImageLB.Name = "btnCameraImageLB";
            this.btnCameraImageLB.Size = new Size(190, 36);
            this.btnCameraImageLB.TabIndex = 220;
            this.btnCameraImageLB.Text = "Left Bottom";
            this.btnCameraImageLB.UseVisualStyleBackColor = true;
            this.btnCameraImageLB.Visible = false;
            this.btnCameraImageLB.Click += new EventHandler(this.btnCameraImageLB_Click);

            this.btnCameraImageRT.Location = new Point(261, 41);
            this.btnCameraImageRT.Name = "btnCameraImageRT";
            this.btnCameraImageRT.Size = new Size(190, 36);
            this.btnCameraImageRT.TabIndex = 219;
            this.btnCameraImageRT.Text = "Right Top";
            this.btnCameraImageRT.UseVisualStyleBackColor = true;
            this.btnCameraImageRT.Visible = false;
            this.btnCameraImageRT.Click += new EventHandler(this.btnCameraImageRT_Click);

            this.btnCameraImageLT.Location = new Point(26, 41);
            this.btnCameraImageLT.Name = "btnCameraImageLT";
            this.btnCameraImageLT.Size = new Size(190, 36);
            this.btnCameraImageLT.TabIndex = 218;
            this.btnCameraImageLT.Text = "Left Top";
            this.btnCameraImageLT.UseVisualStyleBackColor = true;
            this.btnCameraImageLT.Visible = false;
            this.btnCameraImageLT.Click += new EventHandler(this.btnCameraImageLT_Click);

            this.btnDorrovelCameraSetup.Location = new Point(525, 32);
            this.btnDorrovelCameraSetup.Name = "btnDorrovelCameraSetup";
            this.btnDorrovelCameraSetup.Size = new Size(94, 36);
            this.btnDorrovelCameraSetup.TabIndex = 224;
            this.btnDorrovelCameraSetup.Text = "DORROVEL Camera Setup";
            this.btnDorrovelCameraSetup.UseVisualStyleBackColor = true;
            this.btnDorrovelCameraSetup.Visible = false;
            this.btnDorrovelCameraSetup.Click += new EventHandler(this.btnDorrovelCameraSetup_Click);

            this.button3.Location = new Point(592, 361);
            this.button3.Name = "button3";
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 225;
            this.button3.Text = "Cam0 Gain";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new EventHandler(this.button3_Click);

            this.button4.Location = new Point(592, 390);
            this.button4.Name = "button4";
            this.button4.Size = new Size(75, 23);
            this.button4.TabIndex = 226;
            this.button4.Text = "Cam0 노출";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Visible = false;
            this.button4.Click += new EventHandler(this.button4_Click);

            this.btnCamFwUpgrade.Location = new Point(278, 158);
            this.btnCamFwUpgrade.Name = "btnCamFwUpgrade";
            this.btnCamFwUpgrade.Size = new Size(90, 37);
            this.btnCamFwUpgrade.TabIndex = 227;
            this.btnCamFwUpgrade.Text = "CAM Upgrade";
            this.btnCamFwUpgrade.UseVisualStyleBackColor = true;
            this.btnCamFwUpgrade.Click += new EventHandler(this.btnCamFwUpgrade_Click);

            this.btnMainFwUpgrade.Location = new Point(389, 158);
            this.btnMainFwUpgrade.Name = "btnMainFwUpgrade";
            this.btnMainFwUpgrade.Size = new Size(84, 37);
            this.btnMainFwUpgrade.TabIndex = 228;
            this.btnMainFwUpgrade.Text = "MAIN Upgrade";
            this.btnMainFwUpgrade.UseVisualStyleBackColor = true;
            this.btnMainFwUpgrade.Click += new EventHandler(this.btnMainFwUpgrade_Click);

            this.btnTuning.Location = new Point(389, 127);
            this.btnTuning.Name = "btnTuning";
            this.btnTuning.Size = new Size(84, 25);
            this.btnTuning.TabIndex = 436;
            this.btnTuning.Text = "Tuning";
            this.btnTuning.UseVisualStyleBackColor = true;
            this.btnTuning.Click += new EventHandler(this.btnTuning_Click);

            this.btnCalibrationTest.Location = new Point(527, 207);
            this.btnCalibrationTest.Name = "btnCalibrationTest";
            this.btnCalibrationTest.Size = new Size(92, 40);
            this.btnCalibrationTest.TabIndex = 438;
            this.btnCalibrationTest.Text = "Calibration Test";
            this.btnCalibrationTest.UseVisualStyleBackColor = true;
            this.btnCalibrationTest.Click += new EventHandler(this.btnCalibrationTest_Click);

            this.btnAuto.Location = new Point(279, 127);
            this.btnAuto.Name = "btnAuto";
            this.btnAuto.Size = new Size(90, 25);
            this.btnAuto.TabIndex = 439;
            this.btnAuto.Text = "AutoSetting";
            this.btnAuto.UseVisualStyleBackColor = true;
            this.btnAuto.Click += new EventHandler(this.btnAuto_Click);

            this.btnTargetBoardTest.Location = new Point(527, 253);
            this.btnTargetBoardTest.Name = "btnTargetBoardTest";
            this.btnTargetBoardTest.Size = new Size(92, 40);
            this.btnTargetBoardTest.TabIndex = 440;
            this.btnTargetBoardTest.Text = "Target Board Test";
            this.btnTargetBoardTest.UseVisualStyleBackColor = true;
            this.btnTargetBoardTest.Click += new EventHandler(this.btnTargetBoardTest_Click);

            this.btnDistotionUserInput.Location = new Point(525, 299);
            this.btnDistotionUserInput.Name = "btnDistotionUserInput";
            this.btnDistotionUserInput.Size = new Size(107, 40);
            this.btnDistotionUserInput.TabIndex = 441;
            this.btnDistotionUserInput.Text = "Distortion Config User Input";
            this.btnDistotionUserInput.UseVisualStyleBackColor = true;
            this.btnDistotionUserInput.Click += new EventHandler(this.btnDistotionUserInput_Click);

            this.usb.InterfaceIndex = -1;
            this.usb.ProductId = 1100;
            this.usb.VendorId = 8729;
            this.usb.OnSpecifiedDeviceArrived += new EventHandler(this.usb_OnSpecifiedDeviceArrived);
            this.usb.OnSpecifiedDeviceRemoved += new EventHandler(this.usb_OnSpecifiedDeviceRemoved);
            this.usb.OnDeviceArrived += new EventHandler(this.usb_OnDeviceArrived);
            this.usb.OnDeviceRemoved += new EventHandler(this.usb_OnDeviceRemoved);
            this.usb.OnDataRecieved += new DataRecievedEventHandler(this.usb_OnDataRecieved);
            this.usb.OnDataSend += new EventHandler(this.usb_OnDataSend);

            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(915, 680);
            this.Controls.Add(this.btnDistotionUserInput);
            this.Controls.Add(this.btnTargetBoardTest);
            this.Controls.Add(this.btnAuto);
            this.Controls.Add(this.btnCalibrationTest);
            this.Controls.Add(this.btnTuning);
            this.Controls.Add(this.btnMainFwUpgrade);
            this.Controls.Add(this.btnCamFwUpgrade);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.btn770i);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btnDorrovelCameraSetup);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblCommStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pictureBoxAHA);
            this.Controls.Add(this.pictureBoxJALLETRA);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.Text = "TouchV3_Factory_Build";
            this.Activated += new EventHandler(this.frmMain_Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new EventHandler(this.frmMain_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxAHA)).EndInit();
            ((ISupportInitialize)(this.pictureBoxJALLETRA)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Layout

        #region USB

        /// <summary>
        /// Gives the port this window's handle once the handle exists. WndProc then passes it every
        /// window message. The port's arrival, removal and data events are wired in
        /// InitializeComponent.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            usb.RegisterHandle(Handle);
        }

        /// <summary>
        /// Each message goes to the port before the form's normal handling, so the port sees every
        /// message, including those the form also processes itself.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            usb.ParseMessages(ref m);
           
            base.WndProc(ref m);
        }

        //스레드 작업 맞추기
        private void SetLabelInvoke(Label tb, string str)
        {
            // On the label's own thread the text is set at once. From another thread the call is
            // posted with BeginInvoke and runs later, and only if the label is a direct child of
            // this form. A label inside a group box would be dropped silently, and exceptions are
            // swallowed.
            try
            {
                if (!tb.InvokeRequired)
                {
                    tb.Text = str;
                }
                else
                {
                    if (Controls.Contains(tb) == true)
                    {
                        BeginInvoke(new SetLabelCallback(SetLabelInvoke), new object[] { tb, str });
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same pattern as SetLabelInvoke but without the Controls check, so it also reaches
        /// controls inside group boxes. BeginInvoke returns at once, and the change lands when the
        /// UI thread processes it.
        /// </summary>
        private void SetControlEnableInvoke(Control ct, bool e)
        {
            try
            {
                if (!ct.InvokeRequired)
                {
                    ct.Enabled = e;
                }
                else
                {
                    BeginInvoke(new SetControlEnable_Callback(SetControlEnableInvoke), new object[] { ct, e });
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Visibility version of the same pattern. IncommingDataHandler uses it for btnLensCalib,
        /// which sits inside groupBox4.
        /// </summary>
        private void SetControlVisibleInvoke(Control ct, bool e)
        {
            try
            {
                if (!ct.InvokeRequired)
                {
                    ct.Visible = e;
                }
                else
                {
                    BeginInvoke(new SetControlVisible_Callback(SetControlVisibleInvoke), new object[] { ct, e });
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Width version of the same pattern, used for btnCalibration when a 0x31 reply changes the
        /// lens calibration mode.
        /// </summary>
        private void SetControlWidthInvoke(Control ct, int e)
        {
            try
            {
                if (!ct.InvokeRequired)
                {
                    ct.Width = e;
                }
                else
                {
                    BeginInvoke(new SetControlWidth_Callback(SetControlWidthInvoke), new object[] { ct, e });
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Moves the bar forward by num and wraps to Minimum once the sum reaches Maximum; the
        /// overshoot is dropped. Example with Maximum 2000: a value of 1990 plus 15 gives 2005, so
        /// the bar restarts at 0, not 5. Cross-thread calls are posted only when the bar is a
        /// direct child of the form.
        /// </summary>
        private void SetProgressBarMove(ProgressBar tb, int num)
        {
            int i;
            try
            {
                if (!tb.InvokeRequired)
                {
                    i = tb.Value;
                    i += num;
                    if (i >= tb.Maximum)
                    {
                        i = tb.Minimum;
                    }
                    tb.Value = i;
                }
                else
                {
                    if (Controls.Contains(tb) == true)
                    {
                        BeginInvoke(new SetProgressBarMoveCallback(SetProgressBarMove), new object[] { tb, num });
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Hands each received report to hgUSB for parsing, then records receive traffic for the
        /// next tick's label and progress bar. Once hgUSB is null after form closing, reports are
        /// ignored and nothing is counted.
        /// </summary>
        void usb_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            if (hgUSB != null)
            {
                hgUSB.ReceiveData(args.data);
                byteCommStatus = 1;
                byteProgressBar1NumSum++;
            }
        }

        /// <summary>
        /// Records send traffic for the next tick. It does not check hgUSB, so sends keep being
        /// counted in any state.
        /// </summary>
        void usb_OnDataSend(object sender, EventArgs e)
        {

            byteCommStatus = 2;
            byteProgressBar1NumSum++;

        }

        /// <summary>
        /// Runs when the port finds the device with the configured IDs. The port is handed to hgUSB
        /// and Connected is set before any request is sent; then the device buttons are enabled and
        /// the board code and mode values are requested. An exception shows ERROR and leaves any
        /// steps that already ran in place.
        /// </summary>
        void usb_OnSpecifiedDeviceArrived(object sender, EventArgs e)
        {
            try
            {
                if (hgUSB != null)
                {
                    label1.Text = "Connected";
                    hgUSB.SetUSB(usb);
                    hgUSB.Connected = true;

                    Enable_Button(hgUSB.Connected);

                    hgUSB.SendRequest(hgComm.MAIN, 0x42);
                    hgUSB.SendRequest(hgComm.CAM_0, 0x42);
                    // The 0x31 request in Load goes out before Connected is set, so it is sent here.
                    hgUSB.SendRequest(hgComm.MAIN, 0x31);

                }

            }
            catch (Exception)
            {
                label1.Text = "ERROR";
            }
        }

        /// <summary>
        /// Enables or disables every button that needs a device. Controls not listed, such as
        /// btnDebug, btnPacket, btnLensCalib and the upgrade buttons, keep their own state;
        /// timer1_Tick and the reply handler manage some of those.
        /// </summary>
        void Enable_Button(bool state)
        {
            btnCameraGraphMinMax.Enabled = state;
            btnInstallerConfig.Enabled = state;
            btnInstallerHotkey.Enabled = state;
            btnDistortion.Enabled = state;
            btnMainModeData.Enabled = state;
            button1.Enabled = state;
            btnForcedControl.Enabled = state;


            btnForcedCalibration.Enabled = state;
            button2.Enabled = state;
    
            btnEasyConfig.Enabled = state;
            btnKeyboardConfig.Enabled = state;

            btnCalibration.Enabled = state;
            btnReset.Enabled = state;
            btnInstallerPair.Enabled = state;
            
        }

        /// <summary>
        /// Marks hgUSB disconnected and clears its list before closing the child forms. It then
        /// closes this form with DialogResult.Retry, which the code that showed the form can read.
        /// Closing runs frmMain_FormClosing, which sets hgUSB to null.
        /// </summary>
        void usb_OnSpecifiedDeviceRemoved(object sender, EventArgs e)
        {
            // Lets pending window messages run before the connection state is torn down.
            Application.DoEvents();
            hgUSB.Connected = false;
            hgUSB.ListRemoveAll();
            label1.Text = "Disconnected";

            Enable_Button(hgUSB.Connected);

            if (hgFrmCameraGraphMinMax != null) hgFrmCameraGraphMinMax.Close();
            if (hgFrmDorrovelCameraSetup != null) hgFrmDorrovelCameraSetup.Close();
            
            if (hgFrmDistortion2 != null) hgFrmDistortion2.Close();
            if (hgInstallerConfig != null) hgInstallerConfig.Close();
            if (hgInstallerConfig != null) hgInstallerConfig.Close();
            if (hgMainModeData != null) hgMainModeData.Close();
            if (hgEasyConfig != null) hgEasyConfig.Close();
            if (hgKeyboardConfig != null) hgKeyboardConfig.Close();
            if (hgInstallerPair != null) hgInstallerPair.Close();
            if (installerDialog != null) installerDialog.Close();
            if (hgCamFwUpgrade != null) hgCamFwUpgrade.Close();
            if (hgMainFwUpgrade != null) hgMainFwUpgrade.Close();
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        #endregion USB

        /// <summary>
        /// Hides the Factory Tool group, shows the installer config button and keeps the hotkey
        /// button hidden.
        /// </summary>
        void invisibleUser()
        {
            this.groupBox1.Visible = false;
            btnInstallerConfig.Visible = true;
            btnInstallerHotkey.Visible = false;
          
        }

        /// <summary>
        /// Hides only the Factory Tool group; frmMain_Load calls it to build the installer view.
        /// </summary>
        void invisibleInstaller()
        {
            this.groupBox1.Visible = false;
        }

        /// <summary>
        /// Builds the installer view: a title made from the build number with an _Installer suffix,
        /// a smaller fixed window, hidden factory and test controls, and queued board-code and mode
        /// requests. If the main upgrade backup file is still in the user's application data
        /// folder, the main firmware upgrade form opens right away.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            String str = "TouchV3_";
            bIs4Cams = false;
            bIs770i = false;//770i 지원 안함
            bIsDorrovel = false;
            // The build number comes from hgInformation. The title set from it next is replaced a
            // few lines below by the _Installer form of it.
            str += new hgInformation().strBuildNum;

            Text = str;


            // A 520 × 545 window leaves out the controls placed at x 525 and beyond and the camera
            // image group at y 527. These include Dorrovel camera setup, the calibration and target
            // board tests, distortion input and the Cam0 buttons.
            this.Width = 520;
            this.Height = 545;
            
            this.Text = str + "_Installer";
            
            invisibleInstaller();
            btnCalibrationTest.Visible = false;
            btnTargetBoardTest.Visible = false;
            // FixedDialog stops the user from resizing the window, so controls outside the 520 ×
            // 545 area stay out of view.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            // The same board-code requests go out again when the device arrives.
            hgUSB.SendRequest(hgComm.MAIN, 0x42);
            hgUSB.SendRequest(hgComm.CAM_0, 0x42);
            hgUSB.SendRequest(hgComm.MAIN, 0x31);
            hgUSB.SendRequest(hgComm.MAIN, 0x32);

            btnInstallerHelp.Visible = false;
            btnInstallerHelp.Enabled = false;
            // The config button takes the whole row at x 16 and width 190, the space the hidden
            // help button would share. timer1_Tick keeps this layout afterwards.
            btnInstallerConfig.Location = new Point(16, 62);
            btnInstallerConfig.Width = 190;

            //Firmware Upgrade 된 이력이 있을 경우
            string strInUpgradeFileMain = Application.UserAppDataPath + @"\tmpFwUpgradeMain.bak";
            if (File.Exists(strInUpgradeFileMain))
            {
                // Called with null sender and arguments; the handler does not read them.
                btnMainFwUpgrade_Click(null, null);
            }
        }

        /// <summary>
        /// Dispatches each parsed reply by module, then by mode, and acts only on entries whose
        /// Status is Received. The main board handles modes 0x31, 0x32 and 0x42, the event module
        /// handles 0x06, and any camera module handles 0x42; every other combination is ignored.
        /// Some control changes go through the *Invoke helpers, while others are written directly.
        /// </summary>
        void IncommingDataHandler(object sender, hgData e)
        {
            string strErr;
            byte bId;
            byte bMode;

            bId = e.Module;
            switch (bId)
            {
                case hgComm.MAIN:
                    bMode = e.Mode;
                   switch (bMode)
                    {
                        case 0x31:
                                                       
                            // When lens calibration mode is on, btnLensCalib is shown beside a
                            // half-width btnCalibration (94). When it is off, btnLensCalib is
                            // hidden and btnCalibration gets the full width of 190.
                            if (e.Status == DataStatusType.Received)
                            {
                                if (e.Data == 0)
                                {
                                    bIsUserLensCalibrationMode = false;
                                }
                                else
                                {
                                    bIsUserLensCalibrationMode = true;
                                }


                                if (bIsUserLensCalibrationMode == true)
                                {
                                    SetControlVisibleInvoke(btnLensCalib, true);
                                    SetControlWidthInvoke(btnCalibration, 94);
                                }
                                else
                                {
                                    SetControlVisibleInvoke(btnLensCalib, false);
                                    SetControlWidthInvoke(btnCalibration, 190);
                                }
                            }
                                
                            break;
                        case 0x32:
                            // The IR pen flag uses the same zero and non-zero rule. No control
                            // changes here.
                            if (e.Status == DataStatusType.Received)
                            {
                                if (e.Data == 0)
                                {
                                    bIsIrPenMode = false;
                                }
                                else
                                {
                                    bIsIrPenMode = true;
                                }
                            }

                            break;
                        case 0x42:                            
                            if (e.Status == DataStatusType.Received)
                            {
                                

                                // All four flags are cleared first, so a code outside every range
                                // leaves them false instead of keeping values from an earlier
                                // reply. bIsUpgradable is not touched here, because only camera
                                // replies set it.
                                bIs4Cams = false;
                                bIsDorrovel = false;
                                bIsMainUpgradable = false;
                                bIsLensCorrectable = false;

                                // The board code sets the feature flags. A code from x400 to x490,
                                // with x from 1 to 5, means four cameras. 4000 and up means a Dorrovel
                                // board, and 5000 and up adds lens correction. Example: 4450 gives
                                // 4 cams, Dorrovel and main upgradable. 4400 gives the same except
                                // that the main board is not upgradable. 3420 gives 4 cams only.
                                if ((1400 <= e.Data) && (e.Data <= 1490)) bIs4Cams = true;
                                if ((2400 <= e.Data) && (e.Data <= 2490)) bIs4Cams = true;
                                if ((3400 <= e.Data) && (e.Data <= 3490)) bIs4Cams = true;
                                if ((4400 <= e.Data) && (e.Data <= 4490)) bIs4Cams = true;
                                if ((5400 <= e.Data) && (e.Data <= 5490)) bIs4Cams = true;
                                if (e.Data >= 4000) bIsDorrovel = true;
                                if (bIsDorrovel && (e.Data != 4400)) bIsMainUpgradable = true;
                                if (e.Data >= 5000) bIsLensCorrectable = true;

                                // Re-applies the lens button layout from the flag the last 0x31
                                // reply set, so a 0x42 reply that arrives after it keeps the same
                                // layout.
                                if (bIsUserLensCalibrationMode == true)
                                {
                                    SetControlVisibleInvoke(btnLensCalib, true);
                                    btnCalibration.Width = 94;
                                }
                                else
                                {
                                    SetControlVisibleInvoke(btnLensCalib, false);
                                    btnCalibration.Width = 190;
                                }
                            }

                            break;
                        default:
                            break;
                    }
                    break;
                case hgComm.MAIN_EVENT:
                    bMode = e.Mode;
                    switch (bMode)
                    {
                        // Result of the auto configuration. Zero reports success. Any other value
                        // is tested by isError one bit per camera: 8 left top, 4 right top, 2
                        // right bottom, 1 left bottom. Example: 5 = 4 + 1 lists the right top and
                        // left bottom modules.
                        case 0x06:
                            if (e.Status == DataStatusType.Received)
                            {
                                
                                if (e.Data > 0)
                                {
                                    strErr = "ERROR: Auto configuration task is failed.\r\n";
                                    if(isError(0,e.Data))
                                    {
                                        strErr += "\r\n Left Top camera module failed";
                                    }
                                    if(isError(1,e.Data))
                                    {
                                        strErr += "\r\n Right Top camera module failed";
                                    }
                                    if(isError(2,e.Data))
                                    {
                                        strErr += "\r\n Right Botton camera module failed";
                                    }
                                    if(isError(3,e.Data))
                                    {
                                        strErr += "\r\n Left Botton camera module failed";
                                    }
                                    // MessageBox.Show blocks this handler until the user dismisses
                                    // the box.
                                    MessageBox.Show(strErr, "Error - Auto setting", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show("Auto setting is completed.", "Auto setting", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;

                // Any of the four camera modules may answer 0x42. Because both branches clear and
                // set bIs4Cams and bIsDorrovel, whichever board-code reply arrives last decides
                // them.
                case hgComm.CAM_0:
                case hgComm.CAM_1:
                case hgComm.CAM_2:
                case hgComm.CAM_3:
                    bMode = e.Mode;
                    switch (bMode)
                    {
                        case 0x42:
                            if (e.Status == DataStatusType.Received)
                            {
                                // Unlike the main board branch, 4400 is not excluded here: every
                                // code from 4000 up sets bIsUpgradable. For example, 4400 from a
                                // camera sets bIsUpgradable, while 4400 from the main board leaves
                                // bIsMainUpgradable false. bIsMainUpgradable is left as the main
                                // reply set it.
                                bIs4Cams = false;
                                bIsDorrovel = false;
                                bIsUpgradable = false;
                                bIsLensCorrectable = false;

                                if ((1400 <= e.Data) && (e.Data <= 1490)) bIs4Cams = true;
                                if ((2400 <= e.Data) && (e.Data <= 2490)) bIs4Cams = true;
                                if ((3400 <= e.Data) && (e.Data <= 3490)) bIs4Cams = true;
                                if ((4400 <= e.Data) && (e.Data <= 4490)) bIs4Cams = true;
                                if ((5400 <= e.Data) && (e.Data <= 5490)) bIs4Cams = true;
                                if (e.Data >= 4000) bIsUpgradable = true;
                                if (e.Data >= 4000) bIsDorrovel = true;
                                if (e.Data >= 5000) bIsLensCorrectable = true;

                                if (bIsUserLensCalibrationMode == true)
                                {
                                    SetControlVisibleInvoke(btnLensCalib, true);
                                    btnCalibration.Width = 94;
                                }
                                else
                                {
                                    SetControlVisibleInvoke(btnLensCalib, false);
                                    btnCalibration.Width = 190;
                                }
                            }

                            break;
                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the Dorrovel camera setup form when that flag is set, otherwise the camera
        /// waveform form. Each is created once and then reused.
        /// </summary>
        private void btnCameraGraphMinMax_Click(object sender, EventArgs e)
        {
            
            // The Dorrovel flag tested below comes from an earlier 0x42 reply; this request only
            // refreshes it for the next click.
            hgUSB.SendRequest(hgComm.MAIN, 0x42);
            try
            {
                if (bIsDorrovel == true)
                {
                    if (hgFrmDorrovelCameraSetup == null)
                    {
                        hgFrmDorrovelCameraSetup = new frmDorrovelCameraSetup(this);
                    }
                    hgFrmDorrovelCameraSetup.Show();
                    hgFrmDorrovelCameraSetup.Activate();
                }
                else
                {
                    if (hgFrmCameraGraphMinMax == null) hgFrmCameraGraphMinMax = new frmCameraGraphMinMax(this);
                    hgFrmCameraGraphMinMax.Show();
                    hgFrmCameraGraphMinMax.Activate();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Closes some of the cached child forms and detaches hgUSB. hgEasyConfig, hgKeyboardConfig
        /// and the two upgrade forms are not closed here; usb_OnSpecifiedDeviceRemoved closes them
        /// on device removal.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (hgFrmCameraGraphMinMax != null) hgFrmCameraGraphMinMax.Close();
            if (hgFrmDistortion2 != null) hgFrmDistortion2.Close();
            
            if (hgInstallerConfig != null) hgInstallerConfig.Close();
            if (hgMainModeData != null) hgMainModeData.Close();
            if (hgInstallerPair != null) hgInstallerPair.Close();
            if (hgUSB != null)
            {
                hgUSB.Connected = false;
                hgUSB.ListRemoveAll();
                hgUSB = null;
            }
        }

        /// <summary>
        /// Wired for any device arriving or leaving. Only the specified-device events act on the
        /// connection.
        /// </summary>
        private void usb_OnDeviceArrived(object sender, EventArgs e)
        {
            
        }

        private void usb_OnDeviceRemoved(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Data Bank window, created once and then reused.
        /// </summary>
        private void btnMainModeData_Click(object sender, EventArgs e)
        {
            try
            {
                if (hgMainModeData == null) hgMainModeData = new frmMainModeData(this);
                hgMainModeData.Show();
                hgMainModeData.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Closing runs frmMain_FormClosing, which releases hgUSB.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs the two-step modal installer flow for four-camera or Dorrovel boards. Any other
        /// board gets the single non-modal installer config form, which is created once and reused.
        /// </summary>
        private void btnInstallerConfig_Click(object sender, EventArgs e)
        {
            try
            {
                // The reply to this request arrives later through IncommingDataHandler. The
                // bIsDorrovel / bIs4Cams test below therefore uses flags from an earlier reply, not
                // from this one.
                hgUSB.SendRequest(hgComm.MAIN, 0x42);
                
                if ((bIsDorrovel == true) || (bIs4Cams == true))
                {
                    // Writes 1 to the main board entry 0x91 and pauses 10 ms before the basic
                    // dialog opens.
                    hgUSB.FindData(hgComm.MAIN, 0x91).SetDataUser(1);

                    Thread.Sleep(10);

                    // installerDialog holds whichever one is open, so a device removal can
                    // close it. The check dialog reads iShiftX and iShiftY only after the basic
                    // dialog has closed, so any value set there while the basic dialog was open is
                    // the one passed on.
                    frmInstallerConfigBasic  frmInsBasic = new frmInstallerConfigBasic(this);
                    installerDialog = frmInsBasic;
                    frmInsBasic.ShowDialog(this);

                    // Only OK from the basic dialog opens the check dialog, and only OK from the
                    // check dialog writes 0 to the event entry 0x12. Cancelling either step skips
                    // that write.
                    if (frmInsBasic.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        frmInstallerConfig4CamCheck hgInstallerConfig4CamCheck = new frmInstallerConfig4CamCheck(this);
                        hgInstallerConfig4CamCheck.TargetBoard_Shift_X = iShiftX;
                        hgInstallerConfig4CamCheck.TargetBoard_Shift_Y = iShiftY;
                        if (installerDialog != null)
                        {
                            installerDialog = null;
                        }
                        installerDialog = hgInstallerConfig4CamCheck;
                        hgInstallerConfig4CamCheck.ShowDialog();

                        if (hgInstallerConfig4CamCheck.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            hgUSB.FindData(hgComm.MAIN_EVENT, 0x12).SetDataUser(0);
                        }
                    }
                    // Cleared once both dialogs are done, so a later device removal no longer
                    // refers to them.
                    if (installerDialog != null)
                    {
                        installerDialog = null;
                    }
                }
                else
                {
                    if (hgInstallerConfig == null) hgInstallerConfig = new frmInstallerConfig(this);
                    hgInstallerConfig.Show();
                    hgInstallerConfig.Activate();
                }
            }
            catch (Exception) { }
        }

        
        /// <summary>
        /// Distortion config form, created once and then reused.
        /// </summary>
        private void btnDistortion_Click(object sender, EventArgs e)
        {
            if (hgFrmDistortion2 == null) hgFrmDistortion2 = new frmDistortion2(this);
            hgFrmDistortion2.Show();
            hgFrmDistortion2.Activate();
        }

        /// <summary>
        /// A new debug window on each click. It is not cached, so device removal does not close it.
        /// </summary>
        private void btnDebug_Click(object sender, EventArgs e)
        {
            frmDebug  hgDebug = new frmDebug(this);
            hgDebug.Show();
            hgDebug.Activate();
        }

        

        /// <summary>
        /// Writes 0 to the debug module entry 0x00 through the entry FindData returns.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            hgUSB.FindData(hgComm.DEBUG_MODULE, 0x00).SetDataUser(0);
        }

        /// <summary>
        /// A Forms timer fires every 200 ms on the UI thread, so controls are set directly here.
        /// The handler relabels and rearranges buttons from the flags set by IncommingDataHandler,
        /// then calls UpdateCommStatus. Several branches compare first and write only on a change,
        /// so repeated ticks do not rewrite the same properties.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Application.DoEvents();
            // UpdateCommStatus replaces this text at the end of the same tick.
            SetLabelInvoke(lblCommStatus, "Data : ");

            // The label reads (4 Cams) when either flag is set. This is the same test
            // btnInstallerConfig_Click uses to choose the two-step flow.
            if (bIs4Cams || bIsDorrovel)
            {
                if (btnInstallerConfig.Text != "Installer Config. (4 Cams)")
                {
                    btnInstallerConfig.Text = "Installer Config. (4 Cams)";
                }
            }
            else
            {
                if (btnInstallerConfig.Text != "Installer Config.")
                {
                    btnInstallerConfig.Text = "Installer Config.";
                }
            }

            // Both branches hide and disable the help button and give the config button the full
            // row. The conditions only decide whether the writes happen: with four cameras they
            // run when the help button is hidden or disabled, otherwise when it is shown or
            // enabled.
            if (this.bIs4Cams)
            {
                if (!btnInstallerHelp.Enabled || !btnInstallerHelp.Visible)
                {
                    btnInstallerHelp.Visible = false;
                    btnInstallerHelp.Enabled = false;
                    btnInstallerConfig.Location = new Point(16, 62);
                    btnInstallerConfig.Width = 190;
                }
            }
            else
            {
                if (btnInstallerHelp.Enabled || btnInstallerHelp.Visible)
                {
                    btnInstallerHelp.Visible = false;
                    btnInstallerHelp.Enabled = false;
                    btnInstallerConfig.Location = new Point(16, 62);
                    btnInstallerConfig.Width = 190;
                }
            }

            // With bIs770i set, the sensor button shares the first row with a half-width waveform
            // button at x 112. Otherwise, on non-Dorrovel boards, the sensor button is hidden and
            // the waveform button returns to x 16 at width 190. Dorrovel boards without bIs770i
            // get neither change.
            if (bIs770i)
            {
                if ((btn770i.Enabled == false) || (btn770i.Visible == false))
                {
                    btn770i.Visible = true;
                    btn770i.Enabled = true;

                    btnCameraGraphMinMax.Location = new Point(112, 20);
                    btnCameraGraphMinMax.Width = 94;
                }
            }
            else if (bIsDorrovel == false)
            {
                if ((btn770i.Enabled == true) || (btn770i.Visible == true))
                {
                    btn770i.Text = "Sensor Config.";
                    btn770i.Visible = false;
                    btn770i.Enabled = false;

                    btnCameraGraphMinMax.Location = new Point(16, 20);
                    btnCameraGraphMinMax.Width = 190;
                }
            }

            // Dorrovel boards show the MAIN and CAM upgrade buttons from bIsMainUpgradable and
            // bIsUpgradable. Example: a main code of 4400 and a camera code of 4400 show CAM
            // Upgrade only.
            if (bIsDorrovel)
            {
                btnInstallerConfig.Visible = true;

                if (bIsMainUpgradable)
                {
                    this.btnMainFwUpgrade.Visible = true;
                }
                else
                {
                    this.btnMainFwUpgrade.Visible = false;
                }

                if (bIsUpgradable)
                {
                    this.btnCamFwUpgrade.Visible = true;
                }
                else
                {
                    this.btnCamFwUpgrade.Visible = false;
                }

                // Four-camera Dorrovel boards hide Tuning and AutoSetting and move the upgrade buttons
                // up to y 126, the row those two buttons use. Other Dorrovel boards keep the upgrade
                // buttons at y 158, below them.
                if ((bIs4Cams == false))
                {
                    this.btnTuning.Visible = true;
                    this.btnAuto.Visible = true;

                    btnCamFwUpgrade.Location = new Point(btnCamFwUpgrade.Location.X, 158);
                    btnMainFwUpgrade.Location = new Point(btnMainFwUpgrade.Location.X, 158);
                }
                else
                {
                    this.btnTuning.Visible = false;
                    this.btnAuto.Visible = false;

                    btnCamFwUpgrade.Location = new Point(btnCamFwUpgrade.Location.X, 126);
                    btnMainFwUpgrade.Location = new Point(btnMainFwUpgrade.Location.X, 126);


                }
            }
            else
            {
                // Non-Dorrovel boards hide the two upgrade buttons, Tuning and AutoSetting. The
                // installer config button stays visible in both branches.
                this.btnCamFwUpgrade.Visible = false;
                this.btnMainFwUpgrade.Visible = false;
                this.btnTuning.Visible = false;
                this.btnAuto.Visible = false;
                btnInstallerConfig.Visible = true;
                this.btnCamFwUpgrade.Visible = false;
                this.btnMainFwUpgrade.Visible = false;
            }
            UpdateCommStatus();

        }

        /// <summary>
        /// Moves the progress bar by the event count since the last tick and shows the direction of
        /// the latest traffic, or a blank label when there was none. Both values are zeroed after
        /// being read, so each tick reports only its own 200 ms.
        /// </summary>
        private void UpdateCommStatus()
        {
            try
            {
                SetProgressBarMove(progressBar1, byteProgressBar1NumSum);
                byteProgressBar1NumSum = 0;
                if (byteCommStatus == 1)
                {
                    lblCommStatus.Text = "Data : Micom -> PC";
                }
                else if (byteCommStatus == 2)
                {
                    lblCommStatus.Text = "Data : PC -> Micom";
                }
                else
                {
                    lblCommStatus.Text = "";
                }

                byteCommStatus = 0;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Public. Opens a new debug window first and then writes 0 to the error module entry 0x00.
        /// </summary>
        public void button2_Click(object sender, EventArgs e)
        {
            btnDebug_Click(null, null);
            hgUSB.FindData(hgComm.ERROR_MODULE, 0x00).SetDataUser(0);
        }

        /// <summary>
        /// Starts the on-screen keyboard unless the process started by an earlier click is still
        /// running. A failed start is ignored.
        /// </summary>
        private void btnImgKeyboard_Click(object sender, EventArgs e)
        {
            try
            {
                string str = @"osk.exe";
                if (prKB == null)
                {
                    prKB = Process.Start(str);
                }
                else
                {
                    if (prKB.HasExited == true)
                    {
                        prKB = Process.Start(str);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same rule for Paint: a new process starts only if none was started yet or the last one
        /// has exited.
        /// </summary>
        private void btnPaint_Click(object sender, EventArgs e)
        {
            try
            {
                string str = @"mspaint.exe";
                if (prPaint == null)
                {
                    prPaint = Process.Start(str);
                }
                else
                {
                    if (prPaint.HasExited == true)
                    {
                        prPaint = Process.Start(str);
                    }
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the mouse control panel item on every click without keeping the process.
        /// </summary>
        private void btnRegiInfo_Click(object sender, EventArgs e)
        {
            try
            {
                string str = @"main.cpl";
                Process.Start(str);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Starts explorer.exe; the layout keeps this button hidden.
        /// </summary>
        private void btnExplorer_Click(object sender, EventArgs e)
        {
            try
            {
                string str = @"explorer.exe";
                prPaint = Process.Start(str);
            }
            catch (Exception) { }
        }

        private void btnCalibration_Click(object sender, EventArgs e)
        {
            StartCalibration();
        }

        /// <summary>
        /// Public entry point for touch calibration. It shows frmTouchCalibration modally and
        /// returns when that form closes.
        /// </summary>
        public void StartCalibration()
        {
            try
            {
                DialogResult result = System.Windows.Forms.DialogResult.OK;
                if (result != System.Windows.Forms.DialogResult.Cancel)
                {
                    frmTouchCalibration hgCalibration = new frmTouchCalibration(this);
                    hgCalibration.ShowDialog();
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Writes 1 to the event entry 0x10. An exception from the lookup or the write is ignored.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                hgUSB.FindData(hgComm.MAIN_EVENT, 0x10).SetDataUser(1);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Easy config form, created once and then reused.
        /// </summary>
        private void btnEasyConfig_Click(object sender, EventArgs e)
        {
            try
            {
                if (hgEasyConfig == null) hgEasyConfig = new frmEasyConfig(this);
                hgEasyConfig.Show();
                hgEasyConfig.Activate();
            }
            catch (Exception) { }
        }
        
        /// <summary>
        /// A new forced tuning window on each click, not tracked for closing.
        /// </summary>
        private void btnForcedControl_Click(object sender, EventArgs e)
        {
            try
            {
                frmForcedControl  frmFrc = new frmForcedControl(this);
                frmFrc.Show();
                frmFrc.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes 1 to the event entry 0x15. An exception from the lookup or the write is ignored.
        /// </summary>
        private void btnForcedCalibration_Click(object sender, EventArgs e)
        {
            try
            {
                hgUSB.FindData(hgComm.MAIN_EVENT, 0x15).SetDataUser(1);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Installer pair form, created once and then reused.
        /// </summary>
        private void btnInstallerPair_Click(object sender, EventArgs e)
        {
            try
            {
                if (hgInstallerPair == null) hgInstallerPair = new frmInstallerPair(this);
                hgInstallerPair.Show();
                hgInstallerPair.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keyboard config form, created once and then reused.
        /// </summary>
        private void btnKeyboardConfig_Click(object sender, EventArgs e)
        {
            try
            {
                if (hgKeyboardConfig == null) hgKeyboardConfig = new frmKeyboardConfig(this);
                hgKeyboardConfig.Show();
                hgKeyboardConfig.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This view window and the ones below are created anew on each click and are not tracked,
        /// so several can be open at once.
        /// </summary>
        private void btnViewAngle_Click(object sender, EventArgs e)
        {
            try
            {
                frmViewAngle  frmVA = new frmViewAngle(this);
                frmVA.Show();
                frmVA.Activate();
            }
            catch (Exception) { }
        }

        private void btnViewCoordinate_Click(object sender, EventArgs e)
        {
            try
            {
                frmViewCoordinate  frmVC = new frmViewCoordinate(this);
                frmVC.Show();
                frmVC.Activate();
            }
            catch (Exception) { }
        }

        private void btnViewSimulation_Click(object sender, EventArgs e)
        {
            try
            {
                frmViewSimulation  frmVS = new frmViewSimulation(this);
                frmVS.Show();
                frmVS.Activate();
            }
            catch (Exception) { }
        }

        private void btnPacket_Click(object sender, EventArgs e)
        {
            try
            {
                frmViewPacket  frmVP = new frmViewPacket(this);
                frmVP.Show();
                frmVP.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Installer hotkey window, created anew on each click. The layout starts this button
        /// hidden.
        /// </summary>
        private void btnInstallerHotkey_Click(object sender, EventArgs e)
        {
            try
            {
                frmInstallerHotkey  frmIH = new frmInstallerHotkey(this);
                frmIH.Show();
                frmIH.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs the basic dialog and then the check dialog, as btnInstallerConfig_Click does. Here,
        /// though, the check dialog opens whatever the basic dialog returned, installerDialog is
        /// not set, and no device value is written afterwards.
        /// </summary>
        private void btnInstallerConfig4Cam_Click(object sender, EventArgs e)
        {
            try
            {
                frmInstallerConfigBasic frmInsBasic = new frmInstallerConfigBasic(this);
                frmInsBasic.ShowDialog();

                frmInstallerConfig4CamCheck hgInstallerConfig4CamCheck = new frmInstallerConfig4CamCheck(this);
                hgInstallerConfig4CamCheck.TargetBoard_Shift_X = iShiftX;
                hgInstallerConfig4CamCheck.TargetBoard_Shift_Y = iShiftY;
                hgInstallerConfig4CamCheck.ShowDialog();


            }
            catch (Exception) { }
        }

        /// <summary>
        /// On Dorrovel boards this writes to main entry 0x79. The 770i form opens only when bIs770i
        /// is set, and both steps can run on a single click.
        /// </summary>
        private void btn770i_Click(object sender, EventArgs e)
        {
            try
            {

                if (bIsDorrovel == true)
                {
                    hgUSB.FindData(hgComm.MAIN, 0x79).SetDataUser(1);
                    
                }
                if (bIs770i == true)
                {
                    if (hgFrm770i == null) hgFrm770i = new frm770i(this);
                    hgFrm770i.Show();
                    hgFrm770i.Activate();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Closes any open installer dialog and then this form.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (installerDialog != null)
            {
                installerDialog.Close();
            }
            this.Close();
        }

        /// <summary>
        /// Installer help form, created once and then reused.
        /// </summary>
        private void btnInstallerHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (hgInstallerHelp == null) hgInstallerHelp = new frmInstallerHelp(this);
                hgInstallerHelp.Show();
                hgInstallerHelp.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each camera image button opens a new frmCameraImage and selects one module: LT CAM_0, RT
        /// CAM_1, RB CAM_2, LB CAM_3. This is the same order isError uses for its bits.
        /// </summary>
        private void btnCameraImageLT_Click(object sender, EventArgs e)
        {
            try
            {
                frmCameraImage hgtmp = new frmCameraImage(this);
                hgtmp.Show();
                hgtmp.Activate();
                hgtmp.SelectCamera(hgComm.CAM_0);
            }
            catch (Exception) { }
        }

        private void btnCameraImageRT_Click(object sender, EventArgs e)
        {
            try
            {
                frmCameraImage hgtmp = new frmCameraImage(this);
                hgtmp.SelectCamera(hgComm.CAM_1);
                hgtmp.Show();
                hgtmp.Activate();
            }
            catch (Exception) { }
        }

        private void btnCameraImageRB_Click(object sender, EventArgs e)
        {
            try
            {
                frmCameraImage hgtmp = new frmCameraImage(this);
                hgtmp.SelectCamera(hgComm.CAM_2);
                hgtmp.Show();
                hgtmp.Activate();
            }
            catch (Exception) { }
        }

        private void btnCameraImageLB_Click(object sender, EventArgs e)
        {
            try
            {
                frmCameraImage hgtmp = new frmCameraImage(this);
                hgtmp.SelectCamera(hgComm.CAM_3);
                hgtmp.Show();
                hgtmp.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Requests the board code again and then shows the cached Dorrovel setup form. The reply
        /// to this request does not affect the current click.
        /// </summary>
        private void btnDorrovelCameraSetup_Click(object sender, EventArgs e)
        {
            hgUSB.SendRequest(hgComm.MAIN, 0x42);
            try
            {
                if (hgFrmDorrovelCameraSetup == null)
                {
                    hgFrmDorrovelCameraSetup = new frmDorrovelCameraSetup(this);
                }
                hgFrmDorrovelCameraSetup.Show();
                hgFrmDorrovelCameraSetup.Activate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends a request to camera 0 for entry 0x93; button4 does the same for entry 0x92. Both
        /// buttons start hidden.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            hgUSB.SendRequest(hgComm.CAM_0, 0x93);
        }

        private void button4_Click(object sender, EventArgs e)
        {
            hgUSB.SendRequest(hgComm.CAM_0, 0x92);
        }

        /// <summary>
        /// CAM upgrade form, created once and then reused. Device removal closes it.
        /// </summary>
        private void btnCamFwUpgrade_Click(object sender, EventArgs e)
        {

            if (hgCamFwUpgrade == null)
            {
                hgCamFwUpgrade = new frmCamFwUpgrade(this);
            }
            hgCamFwUpgrade.Show();
            hgCamFwUpgrade.Activate();
        }

        /// <summary>
        /// Main upgrade form, created once and then reused. frmMain_Load also calls this when the
        /// upgrade backup file exists.
        /// </summary>
        private void btnMainFwUpgrade_Click(object sender, EventArgs e)
        {
            if (hgMainFwUpgrade == null)
            {
                hgMainFwUpgrade = new frmMainFwUpgrade(this);
            }
            hgMainFwUpgrade.Show();
            hgMainFwUpgrade.Activate();
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A new, non-modal calibration test window on each click.
        /// </summary>
        private void btnCalibrationTest_Click(object sender, EventArgs e)
        {
            frmCalibTest hgtmp = new frmCalibTest(this);
            hgtmp.Show();
        }

        /// <summary>
        /// Writes 1 to the event entry 0x09 and waits in the target board dialog that watches event
        /// entry 0x0b. Touch calibration runs once that dialog closes, whatever it returned.
        /// </summary>
        private void btnTuning_Click(object sender, EventArgs e)
        {
            hgUSB.FindData(hgComm.MAIN_EVENT, 0x09).SetDataUser(1);
            frmTargetBoard frmTarBoard = new frmTargetBoard(this, hgComm.MAIN_EVENT, 0x0b);
            frmTarBoard.ShowDialog();
            frmTouchCalibration hgCalibration = new frmTouchCalibration(this);
            hgCalibration.ShowDialog();
        }

        /// <summary>
        /// Writes 0xf0/0x79 = 1 and shows the target board dialog on 0xe0/0x0b. btn770i sends the
        /// same write on Dorrovel boards.
        /// </summary>
        private void btnAuto_Click(object sender, EventArgs e)
        {
            hgUSB.FindData(hgComm.MAIN, 0x79).SetDataUser(1);
            
            frmTargetBoard frmTarBoard = new frmTargetBoard(this, hgComm.MAIN_EVENT, 0x0b);
            frmTarBoard.ShowDialog();
            
            
        }

        /// <summary>
        /// Writes 1 to the event entry 0x96, then keeps the target board dialog for event entry
        /// 0x97 open until it closes.
        /// </summary>
        private void btnTargetBoardTest_Click(object sender, EventArgs e)
        {
            try
            {
                hgUSB.FindData(hgComm.MAIN_EVENT, 0x96).SetDataUser(1);
                frmTargetBoard frmTarBoard = new frmTargetBoard(this, hgComm.MAIN_EVENT, 0x97);
                frmTarBoard.ShowDialog();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This button and btnLensCalib open the same modal distortion input dialog.
        /// </summary>
        private void btnDistotionUserInput_Click(object sender, EventArgs e)
        {
            try
            {
                frmDistortionUserInput  hgtmp = new frmDistortionUserInput(this);
                hgtmp.ShowDialog();
            }
            catch (Exception) { }
        }

        private void btnLensCalib_Click(object sender, EventArgs e)
        {
            try
            {
                frmDistortionUserInput hgtmp = new frmDistortionUserInput(this);
                hgtmp.ShowDialog();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Requests the board code from the main board. The reply updates the flags through
        /// IncommingDataHandler.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            this.hgUSB.SendRequest(hgComm.MAIN, 0x42);
        }

        /// <summary>
        /// Tests one bit of the auto configuration result by subtracting the higher bit values
        /// first: camera 0 is 8, camera 1 is 4, camera 2 is 2, camera 3 is 1. Example for camera 2
        /// with 6: 6 is below 8, 6 - 4 = 2, and 2 &gt;= 2 gives true. Values of 16 and up are not
        /// reduced further, so 16 reports every camera. Other camera numbers return false.
        /// </summary>
        private bool isError(int CamNum, double data)
        {
            bool ret = false;
            switch(CamNum)
            {
                case 0:
                    if (data >= 8)
                    {
                        ret = true;
                    }
                    break;
                case 1:
                    if (data >= 8)
                    {
                        data = data - 8;
                    }
                    if (data >= 4)
                    {
                        ret = true;
                    }
                    break;
                case 2:
                    if (data >= 8)
                    {
                        data = data - 8;
                    }
                    if (data >= 4)
                    {
                        data = data - 4;
                    }
                    if (data >= 2)
                    {
                        ret = true;
                    }
                    break;
                case 3:
                    if (data >= 8)
                    {
                        data = data - 8;
                    }
                    if (data >= 4)
                    {
                        data = data - 4;
                    }
                    if (data >= 2)
                    {
                        data = data - 2;
                    }
                    if (data >= 1)
                    {
                        ret = true;
                    }
                    break;
                default:
                    break;
            }
            return ret;
        }
    }
}
