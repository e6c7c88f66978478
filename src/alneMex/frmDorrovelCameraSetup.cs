/*
 * Holds the state of a camera setup form and keeps it in step with the hgUSB link. The constructor
 * takes hgUSB from the main form and subscribes to its data and start/stop events. The start/stop
 * handler clears the bDf, bCt and bFd flags when modules 225 to 228 report a stop. SaveMinMax
 * copies eight min/max entries out of hgUSB into the Saved fields, and RestoreMinMax writes them
 * back and calls RequestGraph, so Save must run first or zeros are restored. The Set*Invoke
 * helpers let other threads update controls by posting the same call back onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;


namespace alneMex
{
    public partial class frmDorrovelCameraSetup : Form
    {
        /// <summary>
        /// Named byte values 144, 145 and 96 to 98. Because they are public const, any code that
        /// references them compiles the number in, and changing one here means rebuilding that
        /// code.
        /// </summary>
        public const byte ModeCamImageWidth = 144;
        public const byte ModeCamImageHeight = 145;
        public const byte ModeCamImageValue = 96;
        public const byte ModeCamImageSmall = 97;
        public const byte ModeCamImageSmallMask = 98;
        /// <summary>
        /// Set once in the constructor by casting the parent form. It is needed to reach the shared
        /// hgUSB instance.
        /// </summary>
        private frmMain hgFrmMain;
        /// <summary>
        /// The same hgUSB object the main form holds, not a copy. Both event subscriptions and
        /// every FindData lookup go through it.
        /// </summary>
        private hgComm hgUSB;


        #region ###### Members.. ####################
        private Bitmap GridMap;
        private Bitmap GraphMap;

        /// <summary>
        /// Pens come in a base, a 2 and a 3 variant per colour. None are created in the
        /// constructor, so each one is null until something assigns it.
        /// </summary>
        private Pen GridPen;
        private Pen GrayPen;
        private Pen BlackPen;
        private Pen RedPen;
        private Pen Red2Pen;
        private Pen Red3Pen;
        private Pen BluePen;
        private Pen Blue2Pen;
        private Pen Blue3Pen;
        private Pen OrangePen;
        private Pen Orange2Pen;
        private Pen Orange3Pen;
        private Pen VioletPen;
        private Pen Violet2Pen;
        private Pen Violet3Pen;

        private Pen GridPen_Min;
        private Pen GridPen_Max;
        private Pen GreenPen;
        #region ###########

        /// <summary>
        /// Public flags named for the four corners. Other code can read and change them directly.
        /// </summary>
        public bool bLT;
        public bool bRT;
        public bool bLB;
        public bool bRB;
        /// <summary>
        /// IncommingStartStopHandler only ever sets these to false, on a stop report, and never
        /// back to true.
        /// </summary>
        public bool bDf;
        public bool bCt;
        public bool bFd;
        public bool bIsUsing10Lines;

        #endregion
        #endregion

        #region ###### Members.. ####################
        private double Cross_data;
        private bool bMin;
        private bool bMax;
        /// <summary>
        /// Snapshot taken by SaveMinMax and written back by RestoreMinMax. Until SaveMinMax runs,
        /// each field holds the double default of 0.0.
        /// </summary>
        private double SavedCam0Min;
        private double SavedCam1Min;
        private double SavedCam2Min;
        private double SavedCam3Min;
        private double SavedCam0Max;
        private double SavedCam1Max;
        private double SavedCam2Max;
        private double SavedCam3Max;

        /// <summary>
        /// Working min/max values per camera. They are kept apart from the Saved snapshot, so edits
        /// here do not disturb what RestoreMinMax writes back.
        /// </summary>
        private double Cam0_Min;
        private double Cam1_Min;
        private double Cam2_Min;
        private double Cam3_Min;
        private double Cam0_Max;
        private double Cam1_Max;
        private double Cam2_Max;
        private double Cam3_Max;



        /// <summary>
        /// Three byte arrays per camera, cameras 0 to 3. They stay null until SetArray allocates
        /// them.
        /// </summary>
        private byte[] Cam0_DF;
        private byte[] Cam0_CT;
        private byte[] Cam0_FD;
        private byte[] Cam1_DF;
        private byte[] Cam1_CT;
        private byte[] Cam1_FD;
        private byte[] Cam2_DF;
        private byte[] Cam2_CT;
        private byte[] Cam2_FD;
        private byte[] Cam3_DF;
        private byte[] Cam3_CT;
        private byte[] Cam3_FD;
        /// <summary>
        /// Two-dimensional image and mask buffers. They have no allocation in the constructor, so
        /// they are null until assigned.
        /// </summary>
        private byte[,] ImageValue;
        private byte[,] ImageMask;

        /// <summary>
        /// Both start false. A new form instance therefore treats the mask and the small image as
        /// not yet received.
        /// </summary>
        private bool ReceivedMask = false;
        private bool ReceivedCameraImageSmall = false;

        /// <summary>
        /// Start at zero, so any size derived from them is empty until they are set.
        /// </summary>
        private int CameraWidth = 0;
        private int CameraHeight = 0;

        private Bitmap ImageMap;
        private Bitmap ImageMaskMap;
        private Bitmap ImageBlankMap;

        private bool CameraImageReady = false;
        private bool MaskReady = false;

        private bool ShowMask = false;
        private bool ShowCameraImage;

        /// <summary>
        /// Replaces all twelve camera arrays with new zero-filled arrays of length Max, dropping
        /// whatever they held before. Max = 0 gives empty arrays, and a negative Max throws
        /// OverflowException before any array is replaced.
        /// </summary>
        private void SetArray(int Max)
        {
            Cam0_DF = new byte[Max];
            Cam0_CT = new byte[Max];
            Cam0_FD = new byte[Max];

            Cam1_DF = new byte[Max];
            Cam1_CT = new byte[Max];
            Cam1_FD = new byte[Max];

            Cam2_DF = new byte[Max];
            Cam2_CT = new byte[Max];
            Cam2_FD = new byte[Max];

            Cam3_DF = new byte[Max];
            Cam3_CT = new byte[Max];
            Cam3_FD = new byte[Max];
        }

        #endregion ###### Members..

        #region ###### Members.. ####################
        /// <summary>
        /// Paired double fields: each _temp value has a matching _temp_cnt value under the same
        /// prefix.
        /// </summary>
        private double YStart_temp;
        private double YStart_temp_cnt;
        private double XStart_temp;
        private double XStart_temp_cnt;
        private double GAIN_temp;
        private double GAIN_temp_cnt;
        private double MinimumLevel_temp;
        private double MinimumLevel_temp_cnt;
        private double EXP_temp;
        private double EXP_temp_cnt;
        private double Thre_temp;
        private double Thre_temp_cnt;

        private double CAM_Model;

        #endregion

        #region ###### Controls.. ####################
        /// <summary>
        /// Designer controls created by InitializeComponent. groupBox1, groupBox2 and groupBox3 are
        /// the containers the Set*Invoke helpers search for a direct child.
        /// </summary>
        private IContainer components;
        private PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer1;
        private Label lblWaveAvgRT;
        private Label lblWaveAvgLT;
        private Label label20;
        private Label lblWaveMaxRT;
        private GroupBox groupBox2;
        private Button btnMaxPlus;
        private Button btnMaxMinus;
        private Button btnMinMinus;
        private Button btnMinPlus;
        private Label lblMin;
        private Label lblMax;
        private Button btnMax;
        private Button btnMin;
        private Label lblWaveMaxLT;
        private GroupBox groupBox1;
        private Label lblMaxRT;
        private Label lblMaxLT;
        private Label label9;
        private Label lblMinRT;
        private Label lblMinLT;
        private Label label6;
        private Button btnRTMax;
        private Button btnRTMin;
        private Button btnRTMinMax;
        private Button btnLTMax;
        private Button btnLTMin;
        private Button btnLTMinMax;
        private Button btnMinMaxAuto;
        private Label label12;
        private Label lblWaveMinRT;
        private Label lblWaveMinLT;
        private Label label15;
        private Label label16;
        private Label label17;
        private Button btnClose;
        private TextBox txtUSB;
        private Button btnUSB;
        private Button btnSaveNow;
        private Button btnReset;
        private Button btnDf;
        private Button btnStopAll;
        private Button btnFd;
        private Button btnSend;
        private Button btnCt;
        private Button btnRightBottom;
        private Button btnLeftBottom;
        private Button btnAll;
        private Button btnRightTop;
        private Button btnLeftTop;
        private Label lblWaveAvgRB;
        private Label lblWaveAvgLB;
        private Label lblWaveMaxRB;
        private Label lblWaveMaxLB;
        private Label lblWaveMinRB;
        private Label lblWaveMinLB;
        private Label label11;
        private Label label13;
        private Button btnRBMax;
        private Button btnRBMin;
        private Button btnRBMinMax;
        private Button btnLBMax;
        private Button btnLBMin;
        private Button btnLBMinMax;
        private Label lblMaxRB;
        private Label lblMaxLB;
        private Label lblMinRB;
        private Label lblMinLB;
        private ContextMenuStrip contextMenuStrip1;
        private ContextMenuStrip contextMenuStrip2;
        private Button btnMaxCut;
        private Button btnAllBottom;
        private Button btnOpen;
        private Button btnSave;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private Button button1;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private Label label31;
        private NumericUpDown numGAIN;
        private NumericUpDown numEXPO;
        private Label label38;
        private NumericUpDown numYStart;
        private Label label37;
        private NumericUpDown numYRESOL;
        private Label label35;
        private Label label36;
        private NumericUpDown numXRESOL;
        private NumericUpDown numVBLANK;
        private Label label32;
        private NumericUpDown numHBLANK;
        private Label label30;
        private Label label29;
        private NumericUpDown numXStart;
        private Label label5;
        private NumericUpDown numCtRate;
        private PictureBox pictureBox2;
        private CheckBox checkBoxCameraImageSmall;
        private CheckBox checkBoxShowMask;
        private System.Windows.Forms.Timer timer2;
        private GroupBox groupBox3;
        private Button btnAutoWave;
        private Button btnTuning;
        private Label label2;
        private NumericUpDown numAGC;
        private Button btnBackup_mem;
        private GroupBox groupBox12;
        private RadioButton rbSetMenual;
        private RadioButton rbSetSemiAuto;
        private RadioButton rbSetAuto;
        private CheckBox checkBoxBootAutoSetting;
        private GroupBox gbFormMode;
        private RadioButton rbWaveModeCross;
        private RadioButton rbWaveModeWave;
        private Button btnCam_backup;
        private Button btnCam_Save;
        private NumericUpDown numMinimumLevel;
        private Label label1;
        #endregion

        #region #### SaveMinMax() / RestoreMinMax() ####
        /// <summary>
        /// Copies the current Data of eight hgUSB entries into the Saved fields. Call it before
        /// RestoreMinMax so there is a real snapshot to restore.
        /// </summary>
        public void SaveMinMax()
        {
            // The first FindData argument runs 245 to 248 for cameras 0 to 3, and the second is 80
            // for Min and 81 for Max. The same pairs are used in RestoreMinMax.
            hgData D_Cam0Min = hgUSB.FindData(245, 80);
            hgData D_Cam0Max = hgUSB.FindData(245, 81);
            hgData D_Cam1Min = hgUSB.FindData(246, 80);
            hgData D_Cam1Max = hgUSB.FindData(246, 81);
            hgData D_Cam2Min = hgUSB.FindData(247, 80);
            hgData D_Cam2Max = hgUSB.FindData(247, 81);
            hgData D_Cam3Min = hgUSB.FindData(248, 80);
            hgData D_Cam3Max = hgUSB.FindData(248, 81);

            // Each lookup result is dereferenced at once, so all eight FindData calls must find an
            // entry.
            SavedCam0Min = D_Cam0Min.Data;
            SavedCam1Min = D_Cam1Min.Data;
            SavedCam2Min = D_Cam2Min.Data;
            SavedCam3Min = D_Cam3Min.Data;
            SavedCam0Max = D_Cam0Max.Data;
            SavedCam1Max = D_Cam1Max.Data;
            SavedCam2Max = D_Cam2Max.Data;
            SavedCam3Max = D_Cam3Max.Data;
        }
        /// <summary>
        /// Writes the Saved snapshot back into the same eight hgUSB entries through SetDataUser,
        /// then asks for a redrawn graph.
        /// </summary>
        public void RestoreMinMax()
        {
            hgData D_Cam0Min = hgUSB.FindData(245, 80);
            hgData D_Cam0Max = hgUSB.FindData(245, 81);
            hgData D_Cam1Min = hgUSB.FindData(246, 80);
            hgData D_Cam1Max = hgUSB.FindData(246, 81);
            hgData D_Cam2Min = hgUSB.FindData(247, 80);
            hgData D_Cam2Max = hgUSB.FindData(247, 81);
            hgData D_Cam3Min = hgUSB.FindData(248, 80);
            hgData D_Cam3Max = hgUSB.FindData(248, 81);

            // All four minimums are written first, then all four maximums.
            D_Cam0Min.SetDataUser(SavedCam0Min);
            D_Cam1Min.SetDataUser(SavedCam1Min);
            D_Cam2Min.SetDataUser(SavedCam2Min);
            D_Cam3Min.SetDataUser(SavedCam3Min);

            D_Cam0Max.SetDataUser(SavedCam0Max);
            D_Cam1Max.SetDataUser(SavedCam1Max);
            D_Cam2Max.SetDataUser(SavedCam2Max);
            D_Cam3Max.SetDataUser(SavedCam3Max);
            // Called only after all eight writes, so the requested graph reflects the whole
            // restored set rather than a partial one.
            RequestGraph();
        }




        #endregion #### SaveMinMax() / RestoreMinMax() ####


        /// <summary>
        /// Sets a NumericUpDown's colour and value from any thread. Off the UI thread, it posts
        /// itself through BeginInvoke on whichever of the form, groupBox1, groupBox2 or groupBox3
        /// directly holds the control. The re-entered call then finds InvokeRequired false and
        /// assigns. If the control is in none of these, nothing happens.
        /// </summary>
        private void SetNumericUpDownInvoke(NumericUpDown tb, decimal num, Color c)
        {
            try
            {
                if (!tb.InvokeRequired)
                {
                    // Each property is assigned only when it differs, so an unchanged value or
                    // colour is left alone.
                    if (c != tb.ForeColor)
                        tb.ForeColor = c;

                    // A value outside the control's Minimum to Maximum range makes the Value
                    // setter throw ArgumentOutOfRangeException. The empty catch swallows it,
                    // leaving the old value shown.
                    if (num != tb.Value)
                        tb.Value = num;
                }
                else if (this.Controls.Contains(tb))
                {
                    // BeginInvoke is asynchronous, so the caller returns before the control is
                    // updated.
                    this.BeginInvoke(new SetNumericUpDownCallback(this.SetNumericUpDownInvoke), tb, num, c);
                }
                else if (this.groupBox1.Controls.Contains(tb))
                {
                    this.groupBox1.BeginInvoke(new SetNumericUpDownCallback(this.SetNumericUpDownInvoke), tb, num, c);
                }
                else if (this.groupBox2.Controls.Contains(tb))
                {
                    this.groupBox2.BeginInvoke(new SetNumericUpDownCallback(this.SetNumericUpDownInvoke), tb, num, c);
                }
                else if (this.groupBox3.Controls.Contains(tb))
                {
                    this.groupBox3.BeginInvoke(new SetNumericUpDownCallback(this.SetNumericUpDownInvoke), tb, num, c);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Same pattern as SetNumericUpDownInvoke for a TextBox, but only the form, groupBox1 and
        /// groupBox2 are searched. The colour and text are written without comparing them first.
        /// </summary>
        private void SetTextInvoke(TextBox tb, string str, Color c)
        {
            try
            {
                // ForeColor is assigned with the text on the UI thread; a call from another thread
                // queues both.
                if (!tb.InvokeRequired)
                {
                    tb.ForeColor = c;
                    tb.Text = str;
                }
                else if (this.Controls.Contains(tb))
                {
                    // Posts the same call, with its arguments, back onto the UI thread.
                    this.BeginInvoke(new SetTextBoxCallback(this.SetTextInvoke), tb, str, c);
                }
                else if (this.groupBox1.Controls.Contains(tb))
                {
                    this.groupBox1.BeginInvoke(new SetTextBoxCallback(this.SetTextInvoke), tb, str, c);
                }
                else if (this.groupBox2.Controls.Contains(tb))
                {
                    this.groupBox2.BeginInvoke(new SetTextBoxCallback(this.SetTextInvoke), tb, str, c);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets a Label's text from any thread by the same post-back pattern. It searches the form,
        /// groupBox1 and groupBox2, and any exception is swallowed.
        /// </summary>
        private void SetLabelInvoke(Label tb, string str)
        {
            try
            {
                if (!tb.InvokeRequired)
                {
                    tb.Text = str;
                }
                else if (this.Controls.Contains(tb))
                {
                    this.BeginInvoke(new SetLabelCallback(this.SetLabelInvoke), tb, str);
                }
                else if (this.groupBox1.Controls.Contains(tb))
                {
                    this.groupBox1.BeginInvoke(new SetLabelCallback(this.SetLabelInvoke), tb, str);
                }
                else if (this.groupBox2.Controls.Contains(tb))
                {
                    this.groupBox2.BeginInvoke(new SetLabelCallback(this.SetLabelInvoke), tb, str);
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// Shows or hides a Button. Off the UI thread, the call is posted back only when the button
        /// is a direct child of the form; otherwise nothing happens.
        /// </summary>
        private void SetButtonInvoke(Button tb, bool v)
        {
            try
            {
                if (!tb.InvokeRequired)
                    tb.Visible = v;
                else if (this.Controls.Contains(tb))
                    this.BeginInvoke(new SetButtonCallback(this.SetButtonInvoke), tb, v);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Delegate types whose signatures match the helpers above, so each helper can be passed to
        /// BeginInvoke or Invoke along with its own arguments.
        /// </summary>
        private delegate void SetNumericUpDownCallback(NumericUpDown tb, decimal num, Color c);
        private delegate void SetTextBoxCallback(TextBox tb, string str, Color c);
        private delegate void SetLabelCallback(Label tb, string str);
        private delegate void SetButtonCallback(Button tb, bool v);
        private delegate void SetControlCallback(Control control, bool v);

        #region ####  FormCameraSetup()

        bool YStart_bool = true;
        bool XStart_bool = true;
        bool GAIN_bool = true;
        bool MinimumLevel_bool = true;
        bool EXP_bool = true;
        bool Thre_bool = true;

        /// <summary>
        /// Takes the owning form, which must be a frmMain, and wires this form to its hgUSB link
        /// before building the controls.
        /// </summary>
        public frmDorrovelCameraSetup(Form pParent)
        {
            // If pParent is not a frmMain, the cast throws InvalidCastException and no events are
            // subscribed.
            this.hgFrmMain = (frmMain)pParent;
            this.hgUSB = hgFrmMain.hgUSB;
            // hgUSB keeps a reference to this form through both handlers for as long as they stay
            // subscribed.
            this.hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            this.hgUSB.OnDataStartStop += new DataStartStopEventHandler(IncommingStartStopHandler);
            // Runs after the subscriptions. A handler that fires in between would find the
            // designer controls still null; IncommingStartStopHandler touches only bool fields.
            InitializeComponent();
        }
        
        #endregion  #### FormCameraSetup()

        #region #### IncommingStartStopHandler(e)


        /// <summary>
        /// Reacts to start/stop reports by module and mode. Modules 225 to 228 are handled
        /// identically: mode 0x20 clears bDf, 0x21 clears bCt and 0x22 clears bFd, but only when
        /// StartStop is 0. For example, Module 226, Mode 0x21, StartStop 0 sets bCt to false. Other
        /// modes, other modules and any nonzero StartStop change nothing.
        /// </summary>
        private void IncommingStartStopHandler(object sender, hgData e)
        {
            switch (e.Module)
            {
                // Module 240 is matched but does nothing, the same as an unmatched module.
                case 240:
                    {
                        break;
                    }
                // The flags are shared across modules, so a stop from any one of 225 to 228 clears
                // the flag for all of them.
                case 225:
                    {
                        switch (e.Mode)
                        {
                            case 0x20:
                                {
                                    // Only a stop report (StartStop 0) acts here; a start report
                                    // leaves the flag as it is.
                                    if (e.StartStop == 0)
                                    {
                                        bDf = false;
                                    }
                                }
                                break;
                            case 0x21:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bCt = false;
                                    }
                                }
                                break;
                            case 0x22:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bFd = false;
                                    }
                                }
                                break;
                        }
                    }
                    break;
                // Same handling as module 225.
                case 226:
                    {
                        switch (e.Mode)
                        {
                            case 0x20:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bDf = false;
                                    }
                                }
                                break;
                            case 0x21:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bCt = false;
                                    }
                                }
                                break;
                            case 0x22:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bFd = false;
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case 227:
                    {
                        switch (e.Mode)
                        {
                            case 0x20:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bDf = false;
                                    }
                                }
                                break;
                            case 0x21:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bCt = false;
                                    }
                                }
                                break;
                            case 0x22:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bFd = false;
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case 228:
                    {
                        switch (e.Mode)
                        {
                            case 0x20:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bDf = false;
                                    }
                                }
                                break;
                            case 0x21:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bCt = false;
                                    }
                                }
                                break;
                            case 0x22:
                                {
                                    if (e.StartStop == 0)
                                    {
                                        bFd = false;
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
        }



        #endregion #### IncommingStartStopHandler(e)




        #region Thread-Safe Version of Control Methods

        /// <summary>
        /// Sets the Checked property of any control that has one, using reflection. Unlike the
        /// other helpers, it marshals with the synchronous Invoke and has no try/catch, so the
        /// calling thread waits for the update and sees any exception.
        /// </summary>
        private void SetControlInvoke(Control control, bool v)
        {
            // Control.Invoke runs the call on the UI thread and rethrows any exception there to
            // this caller.
            if (control.InvokeRequired)
            {
                SetControlCallback d = new SetControlCallback(SetControlInvoke);
                control.Invoke(d, new object[] { control, v });
                return;
            }

            Type t = control.GetType();
            // GetProperties returns the public properties, so Checked is found by name on
            // CheckBox, RadioButton or any other control that exposes it.
            System.Reflection.PropertyInfo[] p = t.GetProperties();

            foreach (System.Reflection.PropertyInfo p1 in p)
            {
                // A control with no Checked property is left unchanged. If Checked is not a bool
                // property, SetValue throws ArgumentException.
                if (p1.Name.Equals("Checked"))
                    p1.SetValue(control, v, null);
            }
        }

        /// <summary>
        /// Routes through SetControlInvoke. When v is true and AutoCheck is on, the RadioButton
        /// also unchecks the other radio buttons in its container.
        /// </summary>
        private void SetRadioButtonInvoke(RadioButton tb, bool v)
        {
            SetControlInvoke(tb, v);
        }

        #endregion

    }
}
