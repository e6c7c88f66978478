/*
 * Runs a camera-board firmware and bootloader upgrade over hgUSB, with optional backup and restore
 * of board parameters through a data grid. A 200 ms timer works through the steps held in
 * m_CurrentState: verify, back up, flash firmware, wait for reset, flash bootloader, wait,
 * restore, and a final wait for model and version replies. IncommingDataHandler is attached to
 * hgUSB.OnDataReceived. It records the last reply and moves each board's CamInfo state on an ACK
 * or NACK, and it sends the next data frame itself. SelectFirmwareFileName must load the images
 * before step 1 starts. The backup file written in step 2 is the one that step 7 reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using alneMex;
using Microsoft.Win32;

namespace alneMex {
    public class frmCamFwUpgrade : Form {
        /// <summary>
        /// These are Invoke targets. SetControlTextInvoke, SetControlPropertyValue and
        /// SetDataGridViewInvoke call themselves again through them on the control's thread when
        /// they are called from another thread.
        /// </summary>
        private delegate void SetControlTextCallback(Control control, string str, Color c);

        private delegate void SetControlValueCallback(Control control, string propName, object propValue);

        private delegate void SetDataGridViewCallback(DataGridView tb, string str, int column, int row, Color c);

        /// <summary>
        /// Holds one slot per board position 0–3, each filled in the constructor with its checkbox
        /// and module. Paths that use hgFrmMain.bIs4Cams look only at slots 0 and 1 when it is
        /// false.
        /// </summary>
        private CamInfo[] camInfos = new CamInfo[4];
        /// <summary>
        /// Stays true until Upgrade is clicked. While it is true, model and version replies enable
        /// and check the board checkboxes automatically. Nothing here sets it back to true, so
        /// later replies only refresh the checkbox text.
        /// </summary>
        private bool m_bFirstCheck = true;

        /// <summary>
        /// Set from the main module's model reply (0x42) when the value falls in one of the
        /// x400–x490 ranges; nothing here resets it to false. AddGridRows reads this flag, while
        /// the other selection paths read hgFrmMain.bIs4Cams.
        /// </summary>
        public bool bIs4Cams;
        /// <summary>
        /// Set once the main model is 5000 or more. It keeps CAM1's checkbox (slot 0) disabled and
        /// unchecked, including after a finished upgrade.
        /// </summary>
        public bool bIsLensCorrectable;
        /// <summary>
        /// Board count used by AddGridRows, either 4 or 2.
        /// </summary>
        public int Cam_Max;
        private frmMain hgFrmMain;
        private hgComm hgUSB;
        private int MAX_CAM;
        /// <summary>
        /// Set by SelectFirmwareFileName and parsed again by VerifyModel to get the model and the
        /// target version.
        /// </summary>
        public string m_FirmwareFileName = "";
        public ushort m_Version = 0x100; // Host Version not Used
        public byte m_DtuType = 0xFF; // Device Type Not Used
        public string BackupDataFileName;

        #region Firmware Upgrade Variables

        /// <summary>
        /// Cleared at the start of each SendModuleVersion round and after each flash or restore,
        /// and set by the main module's version reply. Steps 0, 4, 6 and 8 read it to decide
        /// whether to poll again.
        /// </summary>
        private bool MainModuleVersionReceived;
        /// <summary>
        /// Bootloader image taken from a BOOT block. It is null when the file has none, and then
        /// step 5 skips bootloader flashing.
        /// </summary>
        public byte[] m_BootBuffer;
        /// <summary>
        /// CRC16 read from the BOOT block header. It is compared with calc_crc16 on load and sent
        /// in the bootloader END payload.
        /// </summary>
        public ushort m_BootCRC;
        public int m_BootFileLength;
        /// <summary>
        /// Firmware image taken from an APP block, or the whole file when no block tag is found.
        /// When it is null, step 3 moves straight to step 5.
        /// </summary>
        public byte[] m_FwBuffer;
        /// <summary>
        /// CRC16 from the APP block header, or computed when the file is raw. It is sent in the
        /// firmware END payload.
        /// </summary>
        public ushort m_FwCRC;
        /// <summary>
        /// A nonzero image length makes SelectFirmwareFileName reuse the loaded images instead of
        /// opening a dialog.
        /// </summary>
        public int m_FwFileLength;
        /// <summary>
        /// Counts the data frames sent for the current image. It is reset when PREP is sent and
        /// goes out in the END payload. It is a ushort shared by every board, and the boards are
        /// flashed one after another.
        /// </summary>
        public ushort m_FrameCount; // Total Frames Sent
        /// <summary>
        /// Byte offset of the next frame in the current image, shared by all boards and reset to 0
        /// when each board's PREP is sent. A DATA ACK compares it with m_BufSize to choose between
        /// the next frame and END.
        /// </summary>
        public int m_BufferOffset; // Current Buffer Offset
        /// <summary>
        /// m_VendorId and m_CpuType are not assigned in this form. Their low bytes fill payload
        /// bytes 6 and 7 of each PREP command.
        /// </summary>
        public byte m_VendorId;
        public byte m_CpuType;

        /// <summary>
        /// Current step from 0 to 8. Steps 1–8 match labels lbl1–lbl8, and 0 is idle, where the
        /// timer only polls versions.
        /// </summary>
        private int m_CurrentState; // Host Flow Control
        /// <summary>
        /// The step labels' bold and regular fonts, made once by ChangeStep.
        /// </summary>
        private Font m_SelFont, m_DefFont;
        /// <summary>
        /// m_iModel and m_iVersion hold the main module's model and version, taken from replies
        /// 0x42 and 0x40 on MAIN. A model of 5000 or more changes how the CAM1 checkbox is handled.
        /// </summary>
        private int m_iModel;
        private int m_iVersion;

        private DateTime LastReceivedTime;
        /// <summary>
        /// LastReceivedMode and LastReceivedModule hold the last event of any status.
        /// IncommingDataHandler writes them and WaitForReceiving polls them.
        /// </summary>
        private byte LastReceivedMode;
        private byte LastReceivedModule;
        /// <summary>
        /// Counts timer ticks since the last command in a flash step, or since a reset wait began.
        /// At 200 ms per tick, 20 ticks is about 4 s and 200 ticks about 40 s.
        /// </summary>
        private uint WaitCount;
        /// <summary>
        /// b_TransmitStarted, b_TransmitEnded and i_TransmitCount run the three passes of steps 2
        /// and 7. Started marks that pass 1 has begun, ended lets the next tick run pass 2 or 3,
        /// and the count tells which pass it is.
        /// </summary>
        private bool b_TransmitStarted;
        private bool b_TransmitEnded;
        private int i_TransmitCount;

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnUpgrade;
        private System.Windows.Forms.ProgressBar progressTotal;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbl3;
        private System.Windows.Forms.Label lbl2;
        private System.Windows.Forms.Label lbl1;
        private System.Windows.Forms.TextBox txtHistory;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ProgressBar progressStep;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lblTargetVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lbl7;
        private System.Windows.Forms.Label lbl4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox cbCamParameterBackup;
        private System.Windows.Forms.Button btnSaveFile;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModuleString;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModuleValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModeString;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModeValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index0;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index4;
        private System.Windows.Forms.Button btnSendAll;
        private System.Windows.Forms.Button btnReadFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.Label lbl8;
        private System.Windows.Forms.Label lbl6;
        private System.Windows.Forms.Label lbl5;

        /// <summary>
        /// Takes hgUSB from the main form and attaches the data handler, then builds the controls.
        /// Slot n is tied to checkBox(n+1), CAM_EVENT_CAM_n and index n, and GetCamInfoPtr later
        /// finds slots by that module.
        /// </summary>
        public frmCamFwUpgrade(Form pParent) {
            // pParent must be a frmMain; any other Form throws InvalidCastException here.
            hgFrmMain = (frmMain) pParent;
            hgUSB = hgFrmMain.hgUSB;
            hgUSB.OnDataReceived += IncommingDataHandler;

            InitializeComponent();

            // Initialize CamInfo i.e. struct construtor in C++
            for (var i = 0; i < 4; i++) {
                camInfos[i] = new CamInfo();
            }
            camInfos[0].m_cCheckBox = checkBox1;
            camInfos[0].m_Module = hgComm.CAM_EVENT_CAM_0;
            camInfos[0].m_CamIndex = 0;
            camInfos[1].m_cCheckBox = checkBox2;
            camInfos[1].m_Module = hgComm.CAM_EVENT_CAM_1;
            camInfos[1].m_CamIndex = 1;
            camInfos[2].m_cCheckBox = checkBox3;
            camInfos[2].m_Module = hgComm.CAM_EVENT_CAM_2;
            camInfos[2].m_CamIndex = 2;
            camInfos[3].m_cCheckBox = checkBox4;
            camInfos[3].m_Module = hgComm.CAM_EVENT_CAM_3;
            camInfos[3].m_CamIndex = 3;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid and the File Read, File Save and Transmit buttons sit at x 696
        /// and beyond, outside the 681-pixel client width, so they only show once the form is
        /// widened. All four board checkboxes start disabled, and timer1 ticks every 200 ms once it
        /// is enabled.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCamFwUpgrade));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnUpgrade = new System.Windows.Forms.Button();
            this.progressTotal = new System.Windows.Forms.ProgressBar();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbl6 = new System.Windows.Forms.Label();
            this.lbl5 = new System.Windows.Forms.Label();
            this.lbl8 = new System.Windows.Forms.Label();
            this.lbl7 = new System.Windows.Forms.Label();
            this.lbl4 = new System.Windows.Forms.Label();
            this.lbl3 = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.txtHistory = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.progressStep = new System.Windows.Forms.ProgressBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblTargetVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblModel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cbCamParameterBackup = new System.Windows.Forms.CheckBox();
            this.btnSaveFile = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ModuleString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ModuleValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ModeString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ModeValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSendAll = new System.Windows.Forms.Button();
            this.btnReadFile = new System.Windows.Forms.Button();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBox3);
            this.groupBox3.Controls.Add(this.checkBox4);
            this.groupBox3.Controls.Add(this.checkBox2);
            this.groupBox3.Controls.Add(this.checkBox1);
            this.groupBox3.Location = new System.Drawing.Point(277, 60);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(394, 142);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Select CAM Boards ";
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Enabled = false;
            this.checkBox3.Location = new System.Drawing.Point(21, 79);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(100, 16);
            this.checkBox3.TabIndex = 3;
            this.checkBox3.Text = "CAM3 : None";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Enabled = false;
            this.checkBox4.Location = new System.Drawing.Point(20, 106);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(100, 16);
            this.checkBox4.TabIndex = 2;
            this.checkBox4.Text = "CAM4 : None";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Enabled = false;
            this.checkBox2.Location = new System.Drawing.Point(21, 52);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(100, 16);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "CAM2 : None";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new System.Drawing.Point(21, 26);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(100, 16);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "CAM1 : None";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(365, 521);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(145, 30);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.Location = new System.Drawing.Point(131, 521);
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(145, 30);
            this.btnUpgrade.TabIndex = 13;
            this.btnUpgrade.Text = "Upgrade";
            this.btnUpgrade.UseVisualStyleBackColor = false;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // 
            // progressTotal
            // 
            this.progressTotal.Location = new System.Drawing.Point(14, 50);
            this.progressTotal.Name = "progressTotal";
            this.progressTotal.Size = new System.Drawing.Size(634, 15);
            this.progressTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressTotal.TabIndex = 15;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbl6);
            this.groupBox2.Controls.Add(this.lbl5);
            this.groupBox2.Controls.Add(this.lbl8);
            this.groupBox2.Controls.Add(this.lbl7);
            this.groupBox2.Controls.Add(this.lbl4);
            this.groupBox2.Controls.Add(this.lbl3);
            this.groupBox2.Controls.Add(this.lbl2);
            this.groupBox2.Controls.Add(this.lbl1);
            this.groupBox2.Location = new System.Drawing.Point(14, 60);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(251, 220);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Progress Step ";
            // 
            // lbl6
            // 
            this.lbl6.AutoSize = true;
            this.lbl6.Location = new System.Drawing.Point(14, 130);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(107, 12);
            this.lbl6.TabIndex = 5;
            this.lbl6.Text = "6.  Reset and Wait";
            // 
            // lbl5
            // 
            this.lbl5.AutoSize = true;
            this.lbl5.Location = new System.Drawing.Point(14, 110);
            this.lbl5.Name = "lbl5";
            this.lbl5.Size = new System.Drawing.Size(134, 12);
            this.lbl5.TabIndex = 4;
            this.lbl5.Text = "5.  Upgrade Bootloader";
            // 
            // lbl8
            // 
            this.lbl8.AutoSize = true;
            this.lbl8.Location = new System.Drawing.Point(14, 170);
            this.lbl8.Name = "lbl8";
            this.lbl8.Size = new System.Drawing.Size(184, 12);
            this.lbl8.TabIndex = 3;
            this.lbl8.Text = "8.  Finalize upgrading Firmware";
            // 
            // lbl7
            // 
            this.lbl7.AutoSize = true;
            this.lbl7.Location = new System.Drawing.Point(14, 150);
            this.lbl7.Name = "lbl7";
            this.lbl7.Size = new System.Drawing.Size(167, 12);
            this.lbl7.TabIndex = 2;
            this.lbl7.Text = "7.  Restore CAM Parameters";
            // 
            // lbl4
            // 
            this.lbl4.AutoSize = true;
            this.lbl4.Location = new System.Drawing.Point(14, 90);
            this.lbl4.Name = "lbl4";
            this.lbl4.Size = new System.Drawing.Size(107, 12);
            this.lbl4.TabIndex = 1;
            this.lbl4.Text = "4.  Reset and Wait";
            // 
            // lbl3
            // 
            this.lbl3.AutoSize = true;
            this.lbl3.Location = new System.Drawing.Point(14, 70);
            this.lbl3.Name = "lbl3";
            this.lbl3.Size = new System.Drawing.Size(159, 12);
            this.lbl3.TabIndex = 0;
            this.lbl3.Text = "3.  Upgrade CAM Firmware";
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Location = new System.Drawing.Point(14, 50);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(166, 12);
            this.lbl2.TabIndex = 0;
            this.lbl2.Text = "2.  Backup CAM Parameters";
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl1.Location = new System.Drawing.Point(14, 30);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(184, 12);
            this.lbl1.TabIndex = 0;
            this.lbl1.Text = "1.  Verify MODEL and VERSION";
            // 
            // txtHistory
            // 
            this.txtHistory.AcceptsReturn = true;
            this.txtHistory.BackColor = System.Drawing.SystemColors.Control;
            this.txtHistory.Location = new System.Drawing.Point(13, 74);
            this.txtHistory.Multiline = true;
            this.txtHistory.Name = "txtHistory";
            this.txtHistory.ReadOnly = true;
            this.txtHistory.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHistory.Size = new System.Drawing.Size(634, 132);
            this.txtHistory.TabIndex = 23;
            this.txtHistory.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // progressStep
            // 
            this.progressStep.Location = new System.Drawing.Point(22, 251);
            this.progressStep.Name = "progressStep";
            this.progressStep.Size = new System.Drawing.Size(231, 15);
            this.progressStep.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressStep.TabIndex = 24;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "*.MCU";
            // 
            // lblTargetVersion
            // 
            this.lblTargetVersion.AutoSize = true;
            this.lblTargetVersion.Location = new System.Drawing.Point(521, 16);
            this.lblTargetVersion.Name = "lblTargetVersion";
            this.lblTargetVersion.Size = new System.Drawing.Size(65, 12);
            this.lblTargetVersion.TabIndex = 9;
            this.lblTargetVersion.Text = "**********";
            this.lblTargetVersion.DoubleClick += new System.EventHandler(this.lblTargetVersion_DoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(390, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "Target CAM Version : ";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(201, 16);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(65, 12);
            this.lblVersion.TabIndex = 7;
            this.lblVersion.Text = "**********";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblTargetVersion);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lblVersion);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lblModel);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(14, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(657, 41);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(139, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "Version : ";
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(65, 16);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(65, 12);
            this.lblModel.TabIndex = 5;
            this.lblModel.Text = "**********";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "Model : ";
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.Location = new System.Drawing.Point(20, 25);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(63, 12);
            this.lblInstruction.TabIndex = 26;
            this.lblInstruction.Text = "Instruction";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblInstruction);
            this.groupBox4.Controls.Add(this.txtHistory);
            this.groupBox4.Controls.Add(this.progressTotal);
            this.groupBox4.Location = new System.Drawing.Point(14, 286);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(657, 224);
            this.groupBox4.TabIndex = 27;
            this.groupBox4.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbCamParameterBackup);
            this.groupBox5.Location = new System.Drawing.Point(277, 217);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(393, 63);
            this.groupBox5.TabIndex = 28;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = " Select Option ";
            // 
            // cbCamParameterBackup
            // 
            this.cbCamParameterBackup.AutoSize = true;
            this.cbCamParameterBackup.Checked = true;
            this.cbCamParameterBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCamParameterBackup.Location = new System.Drawing.Point(19, 26);
            this.cbCamParameterBackup.Name = "cbCamParameterBackup";
            this.cbCamParameterBackup.Size = new System.Drawing.Size(239, 16);
            this.cbCamParameterBackup.TabIndex = 29;
            this.cbCamParameterBackup.Text = "Backup and Restore CAM Parameters";
            this.cbCamParameterBackup.UseVisualStyleBackColor = true;
            // 
            // btnSaveFile
            // 
            this.btnSaveFile.Location = new System.Drawing.Point(924, 520);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new System.Drawing.Size(87, 31);
            this.btnSaveFile.TabIndex = 215;
            this.btnSaveFile.Text = "File Save";
            this.btnSaveFile.UseVisualStyleBackColor = true;
            this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ModuleString,
            this.ModuleValue,
            this.ModeString,
            this.ModeValue,
            this.DataValue,
            this.Index0,
            this.Index1,
            this.Index2,
            this.Index3,
            this.Index4});
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.Location = new System.Drawing.Point(696, 10);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(630, 500);
            this.dataGridView1.TabIndex = 214;
            // 
            // ModuleString
            // 
            this.ModuleString.Frozen = true;
            this.ModuleString.HeaderText = "Module String";
            this.ModuleString.Name = "ModuleString";
            this.ModuleString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ModuleString.Width = 89;
            // 
            // ModuleValue
            // 
            this.ModuleValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ModuleValue.HeaderText = "Module Value";
            this.ModuleValue.Name = "ModuleValue";
            this.ModuleValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ModuleValue.Width = 50;
            // 
            // ModeString
            // 
            this.ModeString.HeaderText = "Mode String";
            this.ModeString.Name = "ModeString";
            this.ModeString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ModeString.Width = 79;
            // 
            // ModeValue
            // 
            this.ModeValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ModeValue.HeaderText = "Mode Value";
            this.ModeValue.Name = "ModeValue";
            this.ModeValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ModeValue.Width = 50;
            // 
            // DataValue
            // 
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.DataValue.DefaultCellStyle = dataGridViewCellStyle1;
            this.DataValue.HeaderText = "Data Value";
            this.DataValue.Name = "DataValue";
            this.DataValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataValue.Width = 72;
            // 
            // Index0
            // 
            this.Index0.HeaderText = "Index0";
            this.Index0.Name = "Index0";
            this.Index0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Index0.Width = 48;
            // 
            // Index1
            // 
            this.Index1.HeaderText = "Index1";
            this.Index1.Name = "Index1";
            this.Index1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Index1.Width = 48;
            // 
            // Index2
            // 
            this.Index2.HeaderText = "Index2";
            this.Index2.Name = "Index2";
            this.Index2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Index2.Width = 48;
            // 
            // Index3
            // 
            this.Index3.HeaderText = "Index3";
            this.Index3.Name = "Index3";
            this.Index3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Index3.Width = 48;
            // 
            // Index4
            // 
            this.Index4.HeaderText = "Index4";
            this.Index4.Name = "Index4";
            this.Index4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Index4.Width = 48;
            // 
            // btnSendAll
            // 
            this.btnSendAll.Location = new System.Drawing.Point(698, 521);
            this.btnSendAll.Name = "btnSendAll";
            this.btnSendAll.Size = new System.Drawing.Size(105, 30);
            this.btnSendAll.TabIndex = 217;
            this.btnSendAll.Text = "Transmit";
            this.btnSendAll.UseVisualStyleBackColor = true;
            this.btnSendAll.Click += new System.EventHandler(this.btnSendAll_Click);
            // 
            // btnReadFile
            // 
            this.btnReadFile.Location = new System.Drawing.Point(820, 520);
            this.btnReadFile.Name = "btnReadFile";
            this.btnReadFile.Size = new System.Drawing.Size(86, 31);
            this.btnReadFile.TabIndex = 216;
            this.btnReadFile.Text = "File Read";
            this.btnReadFile.UseVisualStyleBackColor = true;
            this.btnReadFile.Click += new System.EventHandler(this.btnReadFile_Click);
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.RestoreDirectory = true;
            // 
            // frmCamFwUpgrade
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(681, 572);
            this.Controls.Add(this.btnSaveFile);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.btnSendAll);
            this.Controls.Add(this.btnReadFile);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.progressStep);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpgrade);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCamFwUpgrade";
            this.Text = "frmCamFwUpgrade";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCamFwUpgrade_FormClosing);
            this.Load += new System.EventHandler(this.frmCamFwUpgrade_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #region Temp Functions

        /// <summary>
        /// Formats a byte as 0x followed by two uppercase hex digits, so 10 gives 0x0A.
        /// </summary>
        private string Byte2Hex(byte x) {
            return "0x" + x.ToString("X").PadLeft(2, '0');
        }

        /// <summary>
        /// Strips either 0x or 0X, since grid rows use both, and parses the rest as hex; "0X5C"
        /// gives 92. Other text throws FormatException, and values above FF throw
        /// OverflowException.
        /// </summary>
        private byte Hex2Byte(string x) {
            x = x.Replace("0x", "");
            x = x.Replace("0X", "");
            return byte.Parse(x, System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Returns true when the value parses as a double with the Float style under the current
        /// culture. Null, empty or any other text returns false instead of throwing.
        /// </summary>
        private bool IsDoubleValue(string value) {
            var ret = false;
            try {
                double.Parse(value, System.Globalization.NumberStyles.Float);
                ret = true;
            } catch (Exception) {
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Starts the idle timer, which at step 0 polls module versions until the checkboxes fill
        /// in. Upgrade stays disabled until the first tick finds a usable box checked.
        /// </summary>
        private void frmCamFwUpgrade_Load(object sender, EventArgs e) {
            txtHistory.Text = "";
            lblInstruction.Text = "";
            timer1.Enabled = true;
            btnClose.Enabled = true;
            btnUpgrade.Enabled = false;
            progressTotal.Value = 0;
            ChangeStep(0);
            SetLabelInvoke(lblInstruction, "Check CAM Boards for FW Upgrade and Click Upgrade Button", Color.Blue);
        }

        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Stops the timer and unsubscribes, so hgUSB no longer calls into the closed form. While
        /// a board is being flashed (steps 3 and 5) the title bar does not close the form, as the
        /// disabled Close button does not; a removed device still closes it.
        /// </summary>
        private void frmCamFwUpgrade_FormClosing(object sender, FormClosingEventArgs e) {
            if ((m_CurrentState == 3 || m_CurrentState == 5) && e.CloseReason == CloseReason.UserClosing && hgUSB.Connected) {
                e.Cancel = true;
                return;
            }
            try {
                timer1.Enabled = false;
                if (hgFrmMain.hgCamFwUpgrade != null) {
                    hgUSB.OnDataReceived -= IncommingDataHandler;
                }
                // Clears the main form's hgCamFwUpgrade reference, which the check just above
                // reads.
                hgFrmMain.hgCamFwUpgrade = null;
                m_BootBuffer = null;
                m_FwBuffer = null;
                hgUSB.OnDataReceived -= IncommingDataHandler;
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Runs its checks first: at least one enabled, checked board, backup support for every
        /// checked board when backup is on, and a valid image. Only then are the controls locked
        /// and m_bFirstCheck cleared, so replies stop changing the boxes. The grid is built next,
        /// and each slot's m_bSelect is copied from its box before step 1 hands control to the
        /// timer.
        /// </summary>
        private void btnUpgrade_Click(object sender, EventArgs e) {
            if (isChecked()) {
                if (cbCamParameterBackup.Checked && !CanDataBackup()) {
                    SetLabelInvoke(lblInstruction, "Can't Backup / Restore CAM Parameters. Please Uncheck it", Color.Red);
                    return;
                }
                if (SelectFirmwareFileName()) {
                    // Start Firmware Upgrade
                    SetLabelInvoke(lblInstruction, "CAM FW Upgrade started", Color.Blue);
                    SetTextInvoke(txtHistory, "CAM FW Upgrade started" + Environment.NewLine + txtHistory.Text, Color.Navy);

                    // Close stays disabled until step 8 finishes or the timer reports an error.
                    btnUpgrade.Enabled = btnClose.Enabled = cbCamParameterBackup.Enabled = false;
                    checkBox1.Enabled = checkBox2.Enabled = checkBox3.Enabled = checkBox4.Enabled = false;

                    progressStep.Value = progressTotal.Value = 0;

                    m_bFirstCheck = false;

                    // AddGridRows must run before step 2, because the backup requests walk the
                    // grid rows.
                    if (cbCamParameterBackup.Checked) {
                        AddGridRows();
                    }

                    // Check which cam is selected
                    if (hgFrmMain.bIs4Cams) {
                        for (var i = 0; i < 4; i++) {
                            camInfos[i].m_bSelect = camInfos[i].m_cCheckBox.Checked;
                        }
                    } else {
                        for (var i = 0; i < 2; i++) {
                            camInfos[i].m_bSelect = camInfos[i].m_cCheckBox.Checked;
                        }
                    }
                    ChangeStep(1);
                }
            }
        }

        /// <summary>
        /// Sets a property found by a case-insensitive name match through reflection. From other
        /// threads it marshals with a synchronous Invoke. Every exception is swallowed, so a
        /// ProgressBar Value outside 0–100 leaves the bar unchanged, and an unknown property name
        /// changes nothing.
        /// </summary>
        private void SetControlPropertyValue(Control control, string propName, object propValue) {
            try {
                if (control.InvokeRequired) {
                    var d = new SetControlValueCallback(SetControlPropertyValue);
                    control.Invoke(d, new object[] {control, propName, propValue});
                } else {
                    var type = control.GetType();
                    var props = type.GetProperties();
                    foreach (var prop in props) {
                        if (prop.Name.ToUpper() == propName.ToUpper()) {
                            prop.SetValue(control, propValue, null);
                        }
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Writes a grid cell's text and color. Unlike the other setters it marshals with the
        /// form's BeginInvoke, so from another thread the write is queued and this returns before
        /// the cell changes. A bad column or row index throws and is swallowed.
        /// </summary>
        private void SetDataGridViewInvoke(DataGridView tb, string str, int column, int row, Color c) {
            try {
                if (!tb.InvokeRequired) {
                    tb[column, row].Style.ForeColor = c;
                    tb[column, row].Value = str;
                } else {
                    BeginInvoke(new SetDataGridViewCallback(SetDataGridViewInvoke), new object[] {tb, str, column, row, c});
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Sets Text and ForeColor through reflection, using a synchronous Invoke from other
        /// threads. There is no catch here, so an exception raised inside reaches the caller.
        /// </summary>
        private void SetControlTextInvoke(Control control, string str, Color c) {
            if (control.InvokeRequired) {
                var d = new SetControlTextCallback(SetControlTextInvoke);
                control.Invoke(d, new object[] {control, str, c});
            } else {
                var type = control.GetType();
                var props = type.GetProperties();
                foreach (var prop in props) {
                    if (prop.Name.Equals("Text"))
                        prop.SetValue(control, str, null);
                    else if (prop.Name.Equals("ForeColor"))
                        prop.SetValue(control, c, null);
                }
            }
        }

        /// <summary>
        /// Callers that write to txtHistory put the new line in front of the old text, so the
        /// newest entry is always at the top.
        /// </summary>
        private void SetTextInvoke(TextBox tb, string str, Color c) {
            SetControlTextInvoke(tb, str, c);
        }

        private void SetCheckBoxInvoke(CheckBox cb, string str, Color c) {
            SetControlTextInvoke(cb, str, c);
        }

        /// <summary>
        /// Overload that takes a property name. The data handler uses it with "Checked" and
        /// "Enabled".
        /// </summary>
        private void SetCheckBoxInvoke(CheckBox cb, string str, bool value) {
            SetControlPropertyValue(cb, str, value);
        }

        private void SetLabelInvoke(Label tb, string str, Color c) {
            SetControlTextInvoke(tb, str, c);
        }

        /// <summary>
        /// Searches the four slots in order for the given CAM_EVENT module. It returns null when no
        /// slot matches, and every handler case checks for that before use.
        /// </summary>
        private CamInfo GetCamInfoPtr(byte Module) {
            for (var i = 0; i < 4; i++) {
                if (camInfos[i].m_Module == Module) {
                    return camInfos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when any box is both enabled and checked. A box that is checked but
        /// disabled, such as CAM1 on lens-correctable models, does not count.
        /// </summary>
        private bool isChecked() {
            var ret = false;
            if (checkBox1.Enabled && checkBox1.Checked) {
                ret = true;
            } else if (checkBox2.Enabled && checkBox2.Checked) {
                ret = true;
            } else if (checkBox3.Enabled && checkBox3.Checked) {
                ret = true;
            } else if (checkBox4.Enabled && checkBox4.Checked) {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Counts checked boxes whether they are enabled or not. The flash steps divide 12 by this
        /// count to get each board's share of the total bar: 2 boards give 6 points each and 4
        /// boards give 3.
        /// </summary>
        private int numChecked() {
            var ret = 0;
            for (var i = 0; i < 4; i++) {
                if (camInfos[i].m_cCheckBox.Checked) {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps model numbers to display names. Some pairs share a name (4400 and 5400 both show
        /// 2S4RM), and any unlisted number shows Unknown.
        /// </summary>
        private string ModelStr(int idModel) {
            var ret = "Unknown";
            switch (idModel) {
                case 1100:
                    ret = "R1";
                    break;
                case 1400:
                    ret = "R4";
                    break;
                case 4000:
                    ret = "2S2RM";
                    break;
                case 4010:
                    ret = "2S2RC";
                    break;
                case 4400:
                    ret = "2S4RM";
                    break;
                case 4410:
                    ret = "2S4RC";
                    break;
                case 5400:
                    ret = "2S4RM";
                    break;
                case 5410:
                    ret = "2S4RC";
                    break;
                case 7:
                    ret = "2S4RC(BOOT)";
                    break;
                case 2000:
                    ret = "T0";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns true when every checked board has sent both its model and its version since the
        /// flags were last cleared; with no box checked it returns true. The reset waits combine it
        /// with MainModuleVersionReceived to detect that the boards are answering again.
        /// </summary>
        private bool CheckCamModeNormal() {
            var ret = true;
            for (var i = 0; i < 4; i++) {
                if (camInfos[i].m_cCheckBox.Checked) {
                    if (camInfos[i].m_bModelReceived == false || camInfos[i].m_bVersionReceived == false) {
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Requests the model (0x42) and then the version (0x40) from the main module and from each
        /// camera in turn. Each request is retried once if WaitForReceiving sees no reply. CAM_2's
        /// model is requested in either mode, while CAM_2's version and all of CAM_3 are requested
        /// only when hgFrmMain.bIs4Cams is set. Each wait pumps messages, so replies are handled
        /// while this method runs.
        /// </summary>
        private void SendModuleVersion() {
            // Cleared first, so the main module's version reply has to arrive during this round to
            // mark it received again.
            MainModuleVersionReceived = false;
            byte module = hgComm.MAIN;
            byte mode = 0x42;
            hgUSB.SendRequest(module, mode);
            if (!WaitForReceiving(module, mode)) {
                hgUSB.SendRequest(module, mode);
            }
            module = hgComm.MAIN;
            mode = 0x40;
            hgUSB.SendRequest(module, mode);
            if (!WaitForReceiving(module, mode)) {
                hgUSB.SendRequest(module, mode);
            }
            module = hgComm.CAM_0;
            mode = 0x42;
            hgUSB.SendRequest(module, mode);
            if (!WaitForReceiving(module, mode)) {
                hgUSB.SendRequest(module, mode);
            }
            module = hgComm.CAM_0;
            mode = 0x40;
            hgUSB.SendRequest(module, mode);
            if (!WaitForReceiving(module, mode)) {
                hgUSB.SendRequest(module, mode);
            }

            module = hgComm.CAM_1;
            mode = 0x42;
            hgUSB.SendRequest(module, mode);
            if (!WaitForReceiving(module, mode)) {
                hgUSB.SendRequest(module, mode);
            }
            module = hgComm.CAM_1;
            mode = 0x40;
            hgUSB.SendRequest(module, mode);
            if (!WaitForReceiving(module, mode)) {
                hgUSB.SendRequest(module, mode);
            }

            module = hgComm.CAM_2;
            mode = 0x42;
            hgUSB.SendRequest(module, mode);
            if (!WaitForReceiving(module, mode)) {
                hgUSB.SendRequest(module, mode);
            }

            if (hgFrmMain.bIs4Cams) {
                module = hgComm.CAM_2;
                mode = 0x40;
                hgUSB.SendRequest(module, mode);
                if (!WaitForReceiving(module, mode)) {
                    hgUSB.SendRequest(module, mode);
                }

                module = hgComm.CAM_3;
                mode = 0x42;
                hgUSB.SendRequest(module, mode);
                if (!WaitForReceiving(module, mode)) {
                    hgUSB.SendRequest(module, mode);
                }
                module = hgComm.CAM_3;
                mode = 0x40;
                hgUSB.SendRequest(module, mode);
                if (!WaitForReceiving(module, mode)) {
                    hgUSB.SendRequest(module, mode);
                }
            }
        }

        /// <summary>
        /// Returns true at once when an image is already loaded, so a second upgrade reuses it
        /// without a dialog. Otherwise it asks for an .MCU file, checks the name pattern, and loads
        /// and CRC-checks the image blocks. On success it remembers the folder in the user
        /// registry. On failure both images are dropped and it returns false.
        /// </summary>
        private bool SelectFirmwareFileName() {
            if (m_BootFileLength != 0 || m_FwFileLength != 0) return true; // Use Previous File

            var reg = Application.UserAppDataRegistry;
            var dir = reg.GetValue("LAST_DIR_LOAD") as string;
            if (dir == null) dir = Application.StartupPath;
            openFileDialog1.InitialDirectory = dir;
            openFileDialog1.FileName = "*.MCU";
            openFileDialog1.Filter = "Firmware Image File (*.MCU)|*.MCU";
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                m_FirmwareFileName = openFileDialog1.FileName;
                try {
                    var szPath = Path.GetFileName(m_FirmwareFileName);
                    // Model Condition Check
                    string szModel;
                    string szVer;
                    int idModel;
                    int HexVer;

                    // Name parse example: for "2S4RC_4410_0x01020304.MCU", idx is 10 and idx2 is
                    // 5, so szModel is "4410" and szVer is "01020304". For "2S4RC_0x01020304.MCU",
                    // idx2 is -1 and szModel is "2S4RC", which is mapped to 4410 below. A name
                    // without "_0x" makes idx -1, the next LastIndexOf throws, and control lands
                    // in the outer catch.
                    var idx = szPath.LastIndexOf("_0x");
                    var idx2 = szPath.LastIndexOf('_', idx - 1);
                    szModel = szPath.Substring(idx2 + 1, idx - idx2 - 1);
                    szVer = szPath.Substring(idx + 3).ToUpper().Replace(".MCU", "");
                    try {
                        idModel = int.Parse(szModel);
                    } catch (Exception) {
                        if (szModel.CompareTo("2S4RC") == 0) {
                            idModel = 4410;
                        } else if (szModel.CompareTo("2S2RC") == 0) {
                            idModel = 4010;
                        } else {
                            MessageBox.Show("Valid example name is \"2S4RC_4410_0x01020304.MCU\" or \"2S4RC_0x01020304.MCU\" ",
                                "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }
                    // Only checks that the version is valid hex. Neither idModel nor HexVer is
                    // kept, because VerifyModel parses the name again.
                    HexVer = int.Parse(szVer, System.Globalization.NumberStyles.HexNumber);

                    // Reads the whole file into memory; closing the BinaryReader also closes the
                    // stream.
                    var file = new FileStream(m_FirmwareFileName, FileMode.Open, FileAccess.Read);
                    var reader = new BinaryReader(file);
                    var buffer = reader.ReadBytes((int) file.Length);
                    reader.Close();

                    int nType = 1;
                    long pos = 0;
                    string szErrorString;
                    var crc = new CRC16();
                    var bResult = false;

                    // Block layout read here: a tag at offset 0 (APP plus a type byte, or BOOT), a
                    // 32-bit length at +6, a CRC16 at +14, and the image from +16. An APP block of
                    // type 1 ends the scan, and any other type skips 16 + length bytes to the next
                    // block. A BOOT block ends the scan. With no tag at the current position, the
                    // whole file is taken as a raw firmware image.
                    do {
                        if (buffer == null) break;
                        if (buffer[pos + 0] == 'A' && buffer[pos + 1] == 'P' && buffer[pos + 2] == 'P') {
                            nType = buffer[pos + 3];
                            m_FwFileLength = BitConverter.ToInt32(buffer, (int) pos + 6);
                            m_FwCRC = BitConverter.ToUInt16(buffer, (int) pos + 14);
                            m_FwBuffer = new byte[m_FwFileLength];
                            Buffer.BlockCopy(buffer, (int) pos + 16, m_FwBuffer, 0, m_FwFileLength);
                            var FwCRC = crc.calc_crc16(m_FwBuffer, m_FwFileLength);
                            // A CRC mismatch leaves bResult false, so both images are dropped
                            // below and the upgrade does not start.
                            if (m_FwCRC != FwCRC) {
                                szErrorString = string.Format("Firmware CRC Mismatch, Content CRC=0x{0:X4}, Calculated CRC=0x{1:X4}", m_FwCRC, FwCRC);
                                MessageBox.Show(szErrorString, "Invalid Firmware File", MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                                break;
                            }
                            if (nType == 0x01) {
                                bResult = true;
                                break;
                            }
                            pos += 16 + m_FwFileLength;
                            continue;
                        } else if (buffer[pos + 0] == 'B' && buffer[pos + 1] == 'O' && buffer[pos + 2] == 'O' && buffer[pos + 3] == 'T') {
                            // A BOOT block reached after an APP block of another type leaves both
                            // images loaded, so steps 3 and 5 both flash.
                            m_BootFileLength = BitConverter.ToInt32(buffer, (int) pos + 6);
                            m_BootCRC = BitConverter.ToUInt16(buffer, (int) pos + 14);
                            m_BootBuffer = new byte[m_BootFileLength];
                            Buffer.BlockCopy(buffer, (int) pos + 16, m_BootBuffer, 0, m_BootFileLength);
                            var BootCRC = crc.calc_crc16(m_BootBuffer, m_BootFileLength);
                            if (m_BootCRC != BootCRC) {
                                szErrorString = string.Format("Boot CRC Mismatch, Content CRC=0x{0:X4}, Calculated CRC=0x{1:X4}", m_BootCRC, BootCRC);
                                MessageBox.Show(szErrorString, "Invalid Firmware File", MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                                break;
                            }
                            pos += 16 + m_BootFileLength;
                            bResult = true;
                            break;
                        }
                        // For a raw image the CRC is computed rather than checked, since there is
                        // no header value to compare it with.
                        m_FwFileLength = buffer.Length;
                        m_FwBuffer = buffer;
                        m_FwCRC = crc.calc_crc16(m_FwBuffer, m_FwFileLength);
                        pos += m_FwFileLength;
                        bResult = true;
                        break;
                    } while (pos < buffer.Length);
                    // bResult is false after a CRC mismatch, or when the scan runs past the end of
                    // the data before reaching a type-1 APP block or a BOOT block.
                    if (!bResult) {
                        m_BootBuffer = null;
                        m_FwBuffer = null;
                        m_BootFileLength = m_FwFileLength = 0;
                        SetTextInvoke(txtHistory, "Invalid Firmware File, Aborted." + Environment.NewLine + txtHistory.Text, Color.Navy);
                    } else {
                        // The folder is saved under LAST_DIR_LOAD so the next dialog opens there.
                        reg.SetValue("LAST_DIR_LOAD", Path.GetDirectoryName(m_FirmwareFileName));
                    }
                    buffer = null;
                    crc = null;
                    // Sizes and CRCs are logged only after a valid load. After a failure both
                    // buffers are null, so nothing is logged here.
                    if (m_FwBuffer != null) {
                        SetTextInvoke(txtHistory, "Firmware Size = " + m_FwFileLength + " Bytes, " +
                                                  "Calculated CRC16 = 0x" + m_FwCRC.ToString("X4") + Environment.NewLine +
                                                  txtHistory.Text, Color.Navy);
                    }
                    if (m_BootBuffer != null) {
                        SetTextInvoke(txtHistory,
                            "Boot Size = " + m_BootFileLength + " Bytes, " + "Calculated CRC16 = 0x" + m_BootCRC.ToString("X4") +
                            Environment.NewLine + txtHistory.Text, Color.Navy);
                    }
                    return bResult;
                } catch (Exception) {
                }
                // Reached after any exception, such as a malformed name, a short file, or a block
                // length that runs past the data.
                m_BootBuffer = null;
                m_FwBuffer = null;
                m_BootFileLength = m_FwFileLength = 0;
                SetTextInvoke(txtHistory, "Invalid Firmware File, Aborted." + Environment.NewLine + txtHistory.Text, Color.Navy);
                MessageBox.Show("Valid example name is \"2S4RC_4410_0x01020304.MCU\" or \"2S4RC_0x01020304.MCU\" ",
                    "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return false;
        }

        /// <summary>
        /// Busy-waits for a reply whose module and mode match, pumping messages with DoEvents so
        /// the data handler and the UI keep running. timer1 is stopped meanwhile, so a tick cannot
        /// start another step inside the pumped loop. A miss ends after 50 sleeps of 1 ms, which
        /// takes at least about 50 ms; mode 0x00 gives up after the first miss. Returns true on a
        /// match.
        /// </summary>
        private bool WaitForReceiving(byte Module, byte Mode) {
            var bReceived = false;
            var bTimeOut = false;
            var cnt = 0;

            timer1.Enabled = false;
            while (!bReceived && !bTimeOut) {
                Application.DoEvents();
                if (LastReceivedMode == Mode && LastReceivedModule == Module) {
                    bReceived = true;
                    continue;
                }
                Thread.Sleep(1);
                cnt++;
                if (Mode == 0x00) // START
                    bTimeOut = true;
                if (cnt >= 50) // 50ms
                    bTimeOut = true;
            }
            // The timer is re-enabled on return, whatever its state was before the call, unless
            // the form was closed while the messages were pumped.
            if (!IsDisposed) timer1.Enabled = true;
            return bReceived;
        }

        /// <summary>
        /// Finds the grid row with this reply's module and mode, skipping the last row, which is
        /// the grid's new-row placeholder. It writes e.Data to DataValue, green for Received, blue
        /// for RequestSent and red otherwise. With long data, up to five doubles from 8-byte slots
        /// fill Index0–Index4. For example, a LongDataLen of 20 fills Index0 and Index1 and writes
        /// 0.0 to the rest. Only the first matching row is updated.
        /// </summary>
        private void SetDataField(hgData e) {
            var cnt = dataGridView1.RowCount;
            for (var i = 0; i < cnt - 1; i++) {
                var iModule = Hex2Byte(dataGridView1[1, i].Value.ToString());
                var iMode = Hex2Byte(dataGridView1[3, i].Value.ToString());
                if (e.Mode == iMode && e.Module == iModule) {
                    var c = Color.Red;
                    if (e.Status == DataStatusType.Received) {
                        c = Color.Green;
                    } else if (e.Status == DataStatusType.RequestSent) {
                        c = Color.Blue;
                    }
                    SetDataGridViewInvoke(dataGridView1, e.Data.ToString(), 4 /* DataValue */, i, c);
                    if (!e.LongDataUsed) break;
                    if (e.LongDataLen >= 8) {
                        var data = BitConverter.ToDouble(e.LongData, 0 + 8 * 0);
                        SetDataGridViewInvoke(dataGridView1, data.ToString(), 5 /* Ind0 */, i, c);
                    } else {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 5 /* Ind0 */, i, c);
                    }
                    if (e.LongDataLen >= 16) {
                        var data = BitConverter.ToDouble(e.LongData, 0 + 8 * 1);
                        SetDataGridViewInvoke(dataGridView1, data.ToString(), 6 /* Ind1 */, i, c);
                    } else {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 6 /* Ind1 */, i, c);
                    }
                    if (e.LongDataLen >= 24) {
                        var data = BitConverter.ToDouble(e.LongData, 0 + 8 * 2);
                        SetDataGridViewInvoke(dataGridView1, data.ToString(), 7 /* Ind2 */, i, c);
                    } else {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 7 /* Ind2 */, i, c);
                    }
                    if (e.LongDataLen >= 32) {
                        var data = BitConverter.ToDouble(e.LongData, 0 + 8 * 3);
                        SetDataGridViewInvoke(dataGridView1, data.ToString(), 8 /* Ind3 */, i, c);
                    } else {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 8 /* Ind3 */, i, c);
                    }
                    if (e.LongDataLen >= 40) {
                        var data = BitConverter.ToDouble(e.LongData, 0 + 8 * 4);
                        SetDataGridViewInvoke(dataGridView1, data.ToString(), 9 /* Ind4 */, i, c);
                    } else {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 9 /* Ind4 */, i, c);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Handles each hgUSB data event. Every event updates the last module and mode, which
        /// WaitForReceiving polls. Received events then drive the flash handshake for CAM_EVENT
        /// modules, fill checkbox text from CAM_n model and version replies, and set the model,
        /// version and board count from MAIN replies.
        /// </summary>
        private void IncommingDataHandler(object sender, hgData e) {
            LastReceivedTime = DateTime.Now;
            LastReceivedMode = e.Mode;
            LastReceivedModule = e.Module;
            if (e.Status == DataStatusType.Received) {
                switch (e.Module) {
                    case hgComm.CAM_EVENT_CAM_0:
                    case hgComm.CAM_EVENT_CAM_1:
                    case hgComm.CAM_EVENT_CAM_2:
                    case hgComm.CAM_EVENT_CAM_3:
                        #region SELECTED CAMS
                        // Handles the handshake replies. The 0x7x modes belong to the firmware
                        // step and the 0x8x modes to the bootloader step. A zero status byte is an
                        // ACK and moves the board to its next state; any other value moves it to 8
                        // (ERROR), which the timer turns into an abort. Each move out of 7 (WAIT)
                        // lets the next tick send the following command.
                        switch (e.Mode) {
                            case 0x70:
                            case 0x80: {
                                    var pCam = GetCamInfoPtr(e.Module);
                                    if (pCam == null) break;
                                    // A Ready ACK sets state 2, so the next tick sends the PREP
                                    // command with the image size.
                                    pCam.ChangeState(e.Packet[7] == 0x00 ? 2 : 8);
                                    if (pCam.m_iState == 8) {
                                        SetTextInvoke(txtHistory, pCam.CamIndexStr() + " : Ready NACK Response" + Environment.NewLine + txtHistory.Text,
                                            Color.Navy);
                                    }
                                } break;
                            case 0x71:
                            case 0x81: {
                                    var pCam = GetCamInfoPtr(e.Module);
                                    if (pCam == null) break;
                                    // The PREP reply carries its status at byte 17, not byte 7. An
                                    // ACK moves the board to 3, where the timer sends
                                    // DOWNLOAD_START.
                                    pCam.ChangeState(e.Packet[17] == 0x00 ? 3 : 8);
                                    if (pCam.m_iState == 8) {
                                        SetTextInvoke(txtHistory, pCam.CamIndexStr() + " : Prepare NACK Response" + Environment.NewLine + txtHistory.Text,
                                            Color.Navy);
                                    }
                                } break;
                            case 0x72:
                            case 0x82: {
                                    var pCam = GetCamInfoPtr(e.Module);
                                    if (pCam == null) break;
                                    pCam.ChangeState(e.Packet[7] == 0x00 ? 4 : 8);
                                    if (pCam.m_iState == 4) {
                                        // A Start ACK sends the first frame straight from here,
                                        // and SendDataFrame puts the board back in WAIT.
                                        SendDataFrame(ref pCam);
                                    } else {
                                        SetTextInvoke(txtHistory, pCam.CamIndexStr() + " : START NACK Response" + Environment.NewLine + txtHistory.Text,
                                            Color.Navy);
                                    }
                                } break;
                            case 0x73:
                            case 0x83: {
                                    var pCam = GetCamInfoPtr(e.Module);
                                    if (pCam == null) break;
                                    if (e.Packet[7] == 0x00) {
                                        // On a Data ACK, the next frame is sent if bytes remain;
                                        // otherwise state 5 lets the timer send the END frame.
                                        // Example: a 130-byte image goes out as frames of 56, 56
                                        // and 18 bytes, and the ACK after the third frame finds
                                        // offset 130 and moves the board to 5.
                                        if (m_BufferOffset < pCam.m_BufSize) {
                                            pCam.ChangeState(4);
                                            SendDataFrame(ref pCam);
                                        } else {
                                            pCam.ChangeState(5);
                                        }
                                    } else {
                                        pCam.ChangeState(8);
                                        SetTextInvoke(txtHistory, pCam.CamIndexStr() + " : DATA NACK Response" + Environment.NewLine + txtHistory.Text,
                                            Color.Navy);
                                    }
                                } break;
                            case 0x74:
                            case 0x84: {
                                    var pCam = GetCamInfoPtr(e.Module);
                                    if (pCam == null) break;
                                    if (e.Packet[7] == 0x00) {
                                        // An END ACK clears m_bSelect, which takes the board out
                                        // of the timer's loop. The next tick then starts the next
                                        // selected board, or leaves the step when none remain.
                                        pCam.m_bSelect = false;
                                        pCam.ChangeState(0);
                                    } else {
                                        pCam.ChangeState(8);
                                        SetTextInvoke(txtHistory, pCam.CamIndexStr() + " : END NACK Response" + Environment.NewLine + txtHistory.Text,
                                            Color.Navy);
                                    }
                                } break;
                        }
                        #endregion
                        break;
                    case hgComm.CAM_0: // CAM #0 - Top Left
                    case hgComm.CAM_1: // CAM #1 - Top Right
                    case hgComm.CAM_2: // CAM #2 - Bottom Left
                    case hgComm.CAM_3: // CAM #3 - Bottom Right
                        switch (e.Mode) {
                            case 0x40: {
                                    // For a reply from CAM_n, the slot is found by the reply's
                                    // module minus 0x10, which has to equal that slot's CAM_EVENT
                                    // module. With no match, the reply only reaches SetDataField.
                                    var camInfo = GetCamInfoPtr((byte) (e.Module - 0x10));
                                    if (camInfo != null) {
                                        camInfo.m_iVersion = (int) e.Data;
                                        camInfo.m_bVersionReceived = true;
                                        // Before the first upgrade, a version reply checks the
                                        // box, except slot 0 (CAM1) when the main model is 5000 or
                                        // more.
                                        if (m_bFirstCheck) {
                                            if (m_iModel >= 5000) {
                                                if (camInfo.m_Module == hgComm.CAM_EVENT_CAM_0) {
                                                    SetCheckBoxInvoke(camInfo.m_cCheckBox, "Checked", false);
                                                } else {
                                                    SetCheckBoxInvoke(camInfo.m_cCheckBox, "Checked", true);
                                                }
                                            } else {
                                                SetCheckBoxInvoke(camInfo.m_cCheckBox, "Checked", true);
                                            }
                                        }
                                        // The checkbox text shows both values, so until both
                                        // replies have arrived one of them is whatever the slot
                                        // last held.
                                        SetCheckBoxInvoke(camInfo.m_cCheckBox,
                                            camInfo.CamIndexStr() + " : " + ModelStr(camInfo.m_iModel) + " Version 0x" + camInfo.m_iVersion.ToString("X8"),
                                            Color.Black);
                                    }
                                }
                                break;
                            case 0x42: {
                                    var camInfo = GetCamInfoPtr((byte) (e.Module - 0x10));
                                    if (camInfo != null) {
                                        camInfo.m_iModel = (int) e.Data;
                                        camInfo.m_bModelReceived = true;
                                        // Before the first upgrade, a model reply enables the box.
                                        // The exception is slot 0 when the main model is 5000 or
                                        // more, which is disabled and unchecked instead.
                                        if (m_bFirstCheck) {
                                            if (m_iModel >= 5000) {
                                                if (camInfo.m_Module == hgComm.CAM_EVENT_CAM_0) {
                                                    SetCheckBoxInvoke(camInfo.m_cCheckBox, "Enabled", false);
                                                    SetCheckBoxInvoke(camInfo.m_cCheckBox, "Checked", false);
                                                } else {
                                                    SetCheckBoxInvoke(camInfo.m_cCheckBox, "Enabled", true);
                                                }
                                            } else {
                                                SetCheckBoxInvoke(camInfo.m_cCheckBox, "Enabled", true);
                                            }
                                        }
                                        SetCheckBoxInvoke(camInfo.m_cCheckBox,
                                            camInfo.CamIndexStr() + " : " + ModelStr(camInfo.m_iModel) + " Version 0x" + camInfo.m_iVersion.ToString("X8"),
                                            Color.Black);
                                    }
                                }
                                break;
                        }
                        // Runs for every CAM_n reply, whether or not its mode was handled above,
                        // and fills any grid row with the same module and mode.
                        SetDataField(e);
                        break;
                    // Replies from modules 0xF1–0xF4 are accepted and ignored; they do not reach
                    // the grid.
                    case 0xF1:
                    case 0xF2:
                    case 0xF3:
                    case 0xF4:
                        break;
                    case hgComm.MAIN: // Module Address
                        switch (e.Mode) {
                            case 0x40:
                                // The main module's version reply also sets
                                // MainModuleVersionReceived. Together with CheckCamModeNormal,
                                // this ends the waits in steps 4, 6 and 8.
                                m_iVersion = (int) e.Data;
                                SetLabelInvoke(lblVersion, "0x" + m_iVersion.ToString("X8"), Color.Navy);
                                MainModuleVersionReceived = true;
                                break;
                            case 0x42:
                                m_iModel = (int) e.Data;
                                SetLabelInvoke(lblModel, ModelStr(m_iModel), Color.Navy);
                                // Checks the four-camera ranges. For example, 4410 falls in
                                // 4400–4490 and sets bIs4Cams, while 4010 matches no range and
                                // leaves it unchanged.
                                if (e.Data >= 1400 && e.Data <= 1490) {
                                    bIs4Cams = true;
                                }
                                if (e.Data >= 2400 && e.Data <= 2490) {
                                    bIs4Cams = true;
                                }
                                if (e.Data >= 3400 && e.Data <= 3490) {
                                    bIs4Cams = true;
                                }
                                if (e.Data >= 4400 && e.Data <= 4490) {
                                    bIs4Cams = true;
                                }
                                if (e.Data >= 5400 && e.Data <= 5490) {
                                    bIs4Cams = true;
                                }
                                // From model 5000 up, CAM1's box is disabled and unchecked each
                                // time this reply arrives.
                                if (m_iModel >= 5000) {
                                    bIsLensCorrectable = true;
                                }
                                if (bIsLensCorrectable) {
                                    SetCheckBoxInvoke(checkBox1, "Enabled", false);
                                    SetCheckBoxInvoke(checkBox1, "Checked", false);
                                }
                                break;
                        }
                        break;
                }
            } else if (e.Status == DataStatusType.ReadFromFile) {
                // Values read back from the backup file refill their grid rows for the restore.
                SetDataField(e);
            }
            LastReceivedTime = DateTime.Now;
        }

        /// <summary>
        /// Records the step for timer1_Tick and highlights its label: lblN gets the bold navy font
        /// for index N, and the others go regular black, so index 0 highlights none. Every caller
        /// here is a UI event or a timer tick, so it sets the label properties directly.
        /// </summary>
        private void ChangeStep(int index) {
            m_CurrentState = index;
            var selColor = Color.Navy;
            var defColor = Color.Black;
            float selSize = 9;
            float defSize = 9;
            if (m_SelFont == null) {
                m_SelFont = new Font(Font.FontFamily, selSize, FontStyle.Bold);
                m_DefFont = new Font(Font.FontFamily, defSize, FontStyle.Regular);
            }
            var selFont = m_SelFont;
            var defFont = m_DefFont;
            lbl1.ForeColor = (index == 1) ? selColor : defColor;
            lbl1.Font = (index == 1) ? selFont : defFont;

            lbl2.ForeColor = (index == 2) ? selColor : defColor;
            lbl2.Font = (index == 2) ? selFont : defFont;

            lbl3.ForeColor = (index == 3) ? selColor : defColor;
            lbl3.Font = (index == 3) ? selFont : defFont;

            lbl4.ForeColor = (index == 4) ? selColor : defColor;
            lbl4.Font = (index == 4) ? selFont : defFont;

            lbl5.ForeColor = (index == 5) ? selColor : defColor;
            lbl5.Font = (index == 5) ? selFont : defFont;

            lbl6.ForeColor = (index == 6) ? selColor : defColor;
            lbl6.Font = (index == 6) ? selFont : defFont;

            lbl7.ForeColor = (index == 7) ? selColor : defColor;
            lbl7.Font = (index == 7) ? selFont : defFont;

            lbl8.ForeColor = (index == 8) ? selColor : defColor;
            lbl8.Font = (index == 8) ? selFont : defFont;
        }

        /// <summary>
        /// Parses the chosen file name again, shows the target version, and checks each checked
        /// board. A board fails if its model is not the file's model, 7 or 4430, or if it is a 4410
        /// or 5410 running a version below 0x01000010. Each failure is logged, and the method
        /// returns true only when none failed. Any exception, such as one from a bad name, returns
        /// false.
        /// </summary>
        private bool VerifyModel() {
            try {
                var ret = false;
                var szPath = Path.GetFileName(m_FirmwareFileName);
                // Model Condition Check
                string szModel;
                string szVer;
                int idModel;
                int HexVer;

                var idx = szPath.LastIndexOf("_0x");
                var idx2 = szPath.LastIndexOf('_', idx - 1);
                szModel = szPath.Substring(idx2 + 1, idx - idx2 - 1);
                szVer = szPath.Substring(idx + 3).ToUpper().Replace(".MCU", "");
                try {
                    idModel = int.Parse(szModel);
                } catch (Exception) {
                    if (szModel.CompareTo("2S4RC") == 0) {
                        idModel = 4410;
                    } else if (szModel.CompareTo("2S2RC") == 0) {
                        idModel = 4010;
                    } else if (szModel.CompareTo("2S4RC_T") == 0) {
                        idModel = 5410;
                    } else {
                        return false;
                    }
                }
                HexVer = int.Parse(szVer, System.Globalization.NumberStyles.HexNumber);
                // Example: szVer "01020304" is shown as 0x01020304.
                SetLabelInvoke(lblTargetVersion, "0x" + Convert.ToUInt32(HexVer).ToString("X8"), Color.Navy);

                int numCam;
                if (hgFrmMain.bIs4Cams) {
                    numCam = 4;
                } else {
                    numCam = 2;
                }
                // The board count follows hgFrmMain.bIs4Cams, so slots 2 and 3 are not checked in
                // 2-camera mode.
                for (var i = 0; i < numCam; i++) {
                    if (camInfos[i].m_cCheckBox.Checked) {
                        if (camInfos[i].m_iModel != 7 && camInfos[i].m_iModel != idModel && camInfos[i].m_iModel != 4430) {
                            SetTextInvoke(txtHistory,
                                camInfos[i].CamIndexStr() + " Model = " + camInfos[i].m_iModel + ", CAM FW Model = " + idModel + Environment.NewLine +
                                txtHistory.Text, Color.Navy);
                            ret = true;
                        }
                        if (camInfos[i].m_iModel == 4410 || camInfos[i].m_iModel == 5410) {
                            if (camInfos[i].m_iVersion < 0x01000010) {
                                SetTextInvoke(txtHistory,
                                    camInfos[i].CamIndexStr() + " Model = " + camInfos[i].m_iModel + ", CAM FW Version = 0x" + camInfos[i].m_iVersion.ToString("X8") +
                                    "is not contains CAM Bootloader, failed." + Environment.NewLine + txtHistory.Text, Color.Navy);
                                ret = true;
                            }
                        }
                    }
                }

                return !ret;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Sends one data frame: a 2-byte frame counter followed by up to 56 image bytes from
        /// m_BufferOffset, in a 58-byte buffer whose unused tail stays zero. The opcode is 0x73
        /// when the board's buffer is the firmware image and 0x83 otherwise. The step bar moves
        /// from 20 to 100 as the offset grows.
        /// </summary>
        private void SendDataFrame(ref CamInfo camInfo) {
            try {
                // Example: an offset of 56 in a 130-byte image gives 56/130*80 = 34.46, so the bar
                // shows 20 + 34 = 54.
                var ratio = (double) m_BufferOffset / camInfo.m_BufSize * 80.0;
                SetControlPropertyValue(progressStep, "Value", 20 + (int) ratio);

                var FrameCount = BitConverter.GetBytes(m_FrameCount);
                var buf = new byte[58];

                // Last-frame example: 130 - 112 = 18 bytes remain, sent with a length of 20 to
                // include the counter.
                var bufSize = camInfo.m_BufSize - m_BufferOffset;
                if (bufSize > 56) bufSize = 56;

                buf[0] = FrameCount[0];
                buf[1] = FrameCount[1];
                Buffer.BlockCopy(camInfo.m_Buffer, m_BufferOffset, buf, 2, bufSize);

                hgUSB.SendData(camInfo.m_Module, (camInfo.m_Buffer == m_FwBuffer) ? (byte) 0x73 : (byte) 0x83, 0x00, (ushort) (2 + bufSize), 0x00, buf);

                // Each handshake command is sent and then passed to PushCommand with the same
                // arguments. The timer's WAIT case later calls RetryLastCommand on the same board.
                camInfo.PushCommand(camInfo.m_Module, (camInfo.m_Buffer == m_FwBuffer) ? (byte) 0x73 : (byte) 0x83, 0x00, (ushort) (2 + bufSize), 0x00, buf);
                // Offset and frame count advance only after the send. If an exception is thrown
                // above, they still point at the unsent frame and the board enters the ERROR
                // state, which the timer reports as an abort.
                m_BufferOffset += bufSize;
                m_FrameCount++;
                WaitCount = 0;
                camInfo.ChangeState(7); // { WAIT }
            } catch (Exception) {
                camInfo.ChangeState(8); // { ERROR }
                SetTextInvoke(txtHistory, camInfo.CamIndexStr() + " : Exception Error " + m_FrameCount + "(" + progressStep.Value + ")" + Environment.NewLine + txtHistory.Text, Color.Navy);
            }
        }

        /// <summary>
        /// Names a board state for timeout messages, from 0 NONE to 8 ERROR, in square brackets.
        /// Any other value gives UNKNOWN.
        /// </summary>
        private string GetCamStateStr(int state) {
            string szState;
            switch (state) {
                case 0:
                    szState = "NONE";
                    break;
                case 1:
                    szState = "READY";
                    break;
                case 2:
                    szState = "COMMAND";
                    break;
                case 3:
                    szState = "START";
                    break;
                case 4:
                    szState = "DATA";
                    break;
                case 5:
                    szState = "END";
                    break;
                case 6:
                    szState = "STOP";
                    break;
                case 7:
                    szState = "WAIT";
                    break;
                case 8:
                    szState = "ERROR";
                    break;
                default:
                    szState = "UNKNOWN";
                    break;
            }
            return "[" + szState + "]";
        }

        /// <summary>
        /// Runs one step of the upgrade per 200 ms tick, chosen by m_CurrentState. Each case either
        /// waits, sends the next command, or moves on with ChangeStep. To abort, a case sets bError
        /// and szErrorLabel; the end of the method then returns to step 0, re-enables Close and
        /// shows the error in red. WaitForReceiving disables the timer while it pumps messages, so
        /// no tick starts inside those waits.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            var bError = false;
            var szErrorLabel = "";
            switch (m_CurrentState) {
                case 0:
                    // In the idle step, polls the model and version until the main module answers,
                    // and keeps Upgrade enabled only while a usable box is checked.
                    if (!MainModuleVersionReceived) {
                        SendModuleVersion();
                    }
                    btnUpgrade.Enabled = isChecked();
                    break;
                case 1:
                    //===========================================================================
                    // ST= 1 - Check Firmware Image Validation
                    //===========================================================================
                    progressStep.Value = 0;
                    progressTotal.Value = 0;
                    SetTextInvoke(txtHistory, "Verifing device and firmware." + Environment.NewLine + txtHistory.Text, Color.Navy);
                    SetLabelInvoke(lblInstruction, "Verifing device and firmware.", Color.Blue);
                    // A failed check aborts through bError. VerifyModel has already written the
                    // rejected board and model to the history.
                    if (!VerifyModel()) {
                        bError = true;
                        szErrorLabel = "ERROR - Incompatible match condition. Please correct the CAM combination and Firmware Binary file.";
                        ChangeStep(0);
                        SetTextInvoke(txtHistory, "Incompatible match condition. Please correct the CAM combination and Firmware Binary file." + Environment.NewLine + txtHistory.Text,
                            Color.Navy);
                    } else {
                        SetTextInvoke(txtHistory, "Verified." + Environment.NewLine + txtHistory.Text, Color.Navy);
                        // Only the slots selected in btnUpgrade_Click start the handshake, in
                        // READY.
                        for (var i = 0; i < 4; i++) {
                            if (camInfos[i].m_bSelect) {
                                camInfos[i].ChangeState(1); // { READY }
                            }
                        }
                        b_TransmitEnded = false;
                        b_TransmitStarted = false;
                        i_TransmitCount = 0;
                        progressStep.Value = 100;
                        progressTotal.Value = 12;
                        // The total bar reaches 12 here, 24 after backup, a share per board in
                        // each flash step, 48 after each reset wait, 60 after the restore and 100
                        // at the end.
                        ChangeStep(cbCamParameterBackup.Checked ? 2 : 3); // { BACKUP_DATA }
                    }
                    break;
                case 2:
                    //===========================================================================
                    // ST= 2 - BackupData
                    //===========================================================================
                    if (!b_TransmitStarted) {
                        // Pass 1 runs synchronously inside this tick. SendAllRequests sets
                        // b_TransmitEnded when it returns, and each later tick runs one more pass
                        // until three are done.
                        progressStep.Value = 0;
                        b_TransmitStarted = true;
                        SetLabelInvoke(lblInstruction, "Receving Parameters ....", Color.Navy);

                        SetTextInvoke(txtHistory, "Collecting data from device(1/3)" + Environment.NewLine + txtHistory.Text, Color.Navy);
                        i_TransmitCount = 1;
                        SendAllRequests();
                    } else if (b_TransmitEnded) {
                        // Passes 2 and 3 request every grid value again, and the step bar shows 33
                        // and then 66.
                        if (i_TransmitCount < 3) {
                            progressStep.Value = 33 * i_TransmitCount;
                            i_TransmitCount++;
                            b_TransmitEnded = false;

                            SetTextInvoke(txtHistory, "Reconfirming collected data(" + i_TransmitCount + "/3)" + Environment.NewLine + txtHistory.Text, Color.Navy);
                            SendAllRequests();
                        } else {
                            SetLabelInvoke(lblInstruction, "Save Parameters to file ....", Color.Blue);
                            SetTextInvoke(txtHistory, "Saving current device configuration data" + Environment.NewLine + txtHistory.Text, Color.Navy);

                            // Called directly to write the file. It stores the path in
                            // BackupDataFileName, which step 7 reads back, and leaves it null when
                            // no file was saved; then nothing is flashed.
                            BackupDataFileName = null;
                            btnSaveFile_Click(null, null);
                            if (BackupDataFileName == null) {
                                szErrorLabel = "ERROR - Parameters could not be saved to a file, Aborted";
                                SetTextInvoke(txtHistory, szErrorLabel + Environment.NewLine + txtHistory.Text, Color.Navy);
                                bError = true;
                                break;
                            }
                            SetTextInvoke(txtHistory, "Saved to " + BackupDataFileName + Environment.NewLine + txtHistory.Text, Color.Navy);

                            timer1.Enabled = true;
                            progressStep.Value = 100;
                            progressTotal.Value = 24;
                            ChangeStep(3); // { UPGRADE_CAMS }
                        }
                    }
                    break;
                case 3:
                    //======================================================================
                    // ST= 3 - UPGRADE CAM
                    //======================================================================
                    if (m_FwBuffer == null) {
                        // When only a bootloader image is loaded, firmware flashing is skipped.
                        ChangeStep(5);
                        break;
                    }
                    // Runs the per-board handshake one board per tick, always the first selected
                    // board. READY sends START (0x70), COMMAND sends PREP (0x71) with version,
                    // size and type bytes, START sends DOWNLOAD_START (0x72), and END sends
                    // DOWNLOAD_END (0x74) with the frame count and CRC. After each send the board
                    // waits in state 7 until IncommingDataHandler moves it on.
                    var nSelected = 0;
                    for (var i = 0; i < 4; i++) {
                        if (camInfos[i].m_bSelect) {
                            nSelected++;
                            // The buffer and size are assigned again on every tick, so
                            // SendDataFrame and the DATA ACK always see the firmware image in this
                            // step.
                            camInfos[i].m_Buffer = m_FwBuffer;
                            camInfos[i].m_BufSize = m_FwFileLength;
                            switch (camInfos[i].m_iState) {
                                case 1: // { READY }
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Upgrade Prepare" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Prepare Firmware Upgrading....", Color.Blue);
                                    progressStep.Value = 0;
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendRequest(camInfos[i].m_Module, 0x70); // START
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x70);
                                    break;
                                case 2:
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Upgrade Request" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Erase Firmware Area....", Color.Blue);
                                    progressStep.Value = 10;
                                    // PREP payload: bytes 0–1 hold m_Version, bytes 2–5 the image
                                    // length, then one byte each of m_VendorId, m_CpuType and
                                    // m_DtuType, in the machine's byte order (little-endian on x86
                                    // and x64). Only 9 of the 10 bytes are sent. With 0x100 and
                                    // 0xFF and a 70000-byte image, the payload starts 00 01 70 11
                                    // 01 00 and byte 8 is FF.
                                    var buf = new byte[10];
                                    var version = BitConverter.GetBytes(m_Version);
                                    var fileSize = BitConverter.GetBytes(m_FwFileLength);
                                    var vendor = BitConverter.GetBytes((short) m_VendorId);
                                    buf[0] = version[0];
                                    buf[1] = version[1];
                                    buf[2] = fileSize[0];
                                    buf[3] = fileSize[1];
                                    buf[4] = fileSize[2];
                                    buf[5] = fileSize[3];
                                    buf[6] = vendor[0];
                                    vendor = BitConverter.GetBytes((short) m_CpuType);
                                    buf[7] = vendor[0];
                                    vendor = BitConverter.GetBytes((short) m_DtuType);
                                    buf[8] = vendor[0];
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendData(camInfos[i].m_Module, 0x71, 0x00, 9, 0x00, buf); // UPGRADE_PREP
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x71, 0x00, 9, 0x00, buf);
                                    // The offset and frame counter restart for each board, because
                                    // all boards share them.
                                    m_BufferOffset = 0;
                                    m_FrameCount = 0;
                                    break;
                                case 3:
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Download Start" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Firmware Writing ....", Color.Blue);
                                    progressStep.Value = 20;
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendRequest(camInfos[i].m_Module, 0x72); // DOWNLOAD_START
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x72);
                                    break;
                                case 4:
                                    // SendDataFrame moves a board out of DATA at once, so this
                                    // case only counts a tick if a board is found there.
                                    WaitCount++;
                                    break;
                                case 5:
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Download End" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Firmware Upgrade Finished ....", Color.Blue);
                                    progressStep.Value = 100;
                                    // Uses integer division: with 3 boards 12 / 3 adds 4, and with
                                    // 2 boards 12 / 2 adds 6. Values over 100 are capped.
                                    var total = progressTotal.Value + 12 / numChecked();
                                    if (total > 100)
                                        total = 100;
                                    SetControlPropertyValue(progressTotal, "Value", total);
                                    var buf2 = new byte[8];
                                    // END payload: the frame count and then the CRC16, 2 bytes
                                    // each. A 130-byte image sent in three frames starts 03 00.
                                    var FrameCnt = BitConverter.GetBytes(m_FrameCount);
                                    buf2[0] = FrameCnt[0];
                                    buf2[1] = FrameCnt[1];
                                    FrameCnt = BitConverter.GetBytes(m_FwCRC);
                                    buf2[2] = FrameCnt[0];
                                    buf2[3] = FrameCnt[1];
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendData(camInfos[i].m_Module, 0x74, 0x00, 4, 0x00, buf2); // DOWNLOAD_END
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x74, 0x00, 4, 0x00, buf2);
                                    break;
                                case 7:
                                    WaitCount++;
                                    // Every 20 ticks without a reply (about 4 s) the last command
                                    // is resent. At 200 ticks (about 40 s) the upgrade aborts, and
                                    // the message names the state the board was in before WAIT.
                                    if (WaitCount % 20 == 0) {
                                        SetTextInvoke(txtHistory, "Retry sending previous command" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                        camInfos[i].RetryLastCommand();
                                    }
                                    if (WaitCount >= 200) {
                                        szErrorLabel = "ERROR - " + camInfos[i].CamIndexStr() + " : Download Timeout, Aborted " + GetCamStateStr(camInfos[i].m_iStatePrev);
                                        SetTextInvoke(txtHistory, szErrorLabel + Environment.NewLine + txtHistory.Text, Color.Navy);
                                        camInfos[i].ChangeState(0);
                                        bError = true;
                                    }
                                    break;
                                case 8:
                                    // A NACK or a send exception ends the whole upgrade, not just
                                    // this board: the board goes to NONE and bError returns the
                                    // form to step 0.
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Download Error" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    szErrorLabel = "ERROR - " + camInfos[i].CamIndexStr() +  " : Download Error, Aborted";
                                    camInfos[i].ChangeState(0);
                                    bError = true;
                                    break;
                            }
                            break; // one CAM at a time
                        }
                    }
                    // No selected board is left, so every board has answered END. The received
                    // flags are cleared so that step 4 waits until the main module and each
                    // checked board report again after their reset, and hgUSB.ListRemoveAll is
                    // called.
                    if (nSelected == 0) {
                        SetLabelInvoke(lblInstruction, "Selected CAM Board's Firmware Write Finished ....", Color.Blue);
                        MainModuleVersionReceived = false;
                        for (var i = 0; i < 4; i++) {
                            camInfos[i].m_bModelReceived = camInfos[i].m_bVersionReceived = false;
                            hgUSB.ListRemoveAll();
                        }
                        WaitCount = 0;
                        ChangeStep(4);
                    }
                    break;
                case 4:
                    //======================================================================
                    // ST= 4 - WAIT MODULE RESET
                    //======================================================================
                    progressStep.Value = (int) WaitCount % 100;
                    // In the reset wait, the step bar counts ticks modulo 100 and wraps, since
                    // there is no time limit. Each tick sends another model and version round
                    // until everything has answered.
                    WaitCount++;
                    if (!MainModuleVersionReceived || !CheckCamModeNormal()) {
                        SetLabelInvoke(lblInstruction, "Waiting Module Reset", Color.Blue);
                        SendModuleVersion();
                    } else {
                        b_TransmitStarted = false;
                        b_TransmitEnded = false;
                        progressStep.Value = 100;
                        progressTotal.Value = 48;
                        for (var i = 0; i < 4; i++) {
                            // The selection is taken from the boxes again, because each board's
                            // m_bSelect was cleared by its END ACK.
                            camInfos[i].m_bSelect = camInfos[i].m_cCheckBox.Checked;
                            if (camInfos[i].m_bSelect) {
                                camInfos[i].ChangeState(1); // { READY }
                            }
                        }
                        ChangeStep(5); // UPGRADE_BOOT
                    }
                    break;
                case 5:
                    //======================================================================
                    // ST= 5 - UPGRADE BOOTLOADER
                    //======================================================================
                    if (m_BootBuffer == null) {
                        // Without a bootloader image, this goes straight to the restore, or to
                        // the final wait when backup is off.
                        ChangeStep(cbCamParameterBackup.Checked ? 7 : 8);
                        break;
                    }
                    // Runs the same handshake as step 3 with the bootloader image and the 0x8x
                    // opcodes. Here the retry interval is 40 ticks (about 8 s), and the limit is
                    // again 200 ticks.
                    nSelected = 0;
                    for (var i = 0; i < 4; i++) {
                        if (camInfos[i].m_bSelect) {
                            nSelected++;
                            camInfos[i].m_Buffer = m_BootBuffer;
                            camInfos[i].m_BufSize = m_BootFileLength;
                            switch (camInfos[i].m_iState) {
                                case 1: // { READY }
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Upgrade Prepare" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Prepare Bootloader Upgrading....", Color.Blue);
                                    progressStep.Value = 0;
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendRequest(camInfos[i].m_Module, 0x80); // BOOT_START
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x80);
                                    break;
                                case 2:
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Upgrade Request" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Erase Bootloader Area....", Color.Blue);
                                    progressStep.Value = 10;
                                    var buf = new byte[10];
                                    var version = BitConverter.GetBytes(m_Version);
                                    var fileSize = BitConverter.GetBytes(m_BootFileLength);
                                    var vendor = BitConverter.GetBytes((short) m_VendorId);
                                    buf[0] = version[0];
                                    buf[1] = version[1];
                                    buf[2] = fileSize[0];
                                    buf[3] = fileSize[1];
                                    buf[4] = fileSize[2];
                                    buf[5] = fileSize[3];
                                    buf[6] = vendor[0];
                                    vendor = BitConverter.GetBytes((short) m_CpuType);
                                    buf[7] = vendor[0];
                                    vendor = BitConverter.GetBytes((short) m_DtuType);
                                    buf[8] = vendor[0];
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendData(camInfos[i].m_Module, 0x81, 0x00, 9, 0x00, buf); // BOOT_PREP
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x81, 0x00, 9, 0x00, buf);
                                    m_BufferOffset = 0;
                                    m_FrameCount = 0;
                                    break;
                                case 3:
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Download Start" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Bootloader Writing ....", Color.Blue);
                                    progressStep.Value = 20;
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendRequest(camInfos[i].m_Module, 0x82); // BOOT_START
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x82);
                                    break;
                                case 4:
                                    WaitCount++;
                                    break;
                                case 5:
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Download End" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, camInfos[i].CamIndexStr() + " : Bootloader Upgrade Finished ....", Color.Blue);
                                    progressStep.Value = 100;
                                    var total = progressTotal.Value + 12 / numChecked();
                                    if (total > 100)
                                        total = 100;
                                    SetControlPropertyValue(progressTotal, "Value", total);
                                    var buf2 = new byte[8];
                                    var FrameCnt = BitConverter.GetBytes(m_FrameCount);
                                    buf2[0] = FrameCnt[0];
                                    buf2[1] = FrameCnt[1];
                                    FrameCnt = BitConverter.GetBytes(m_BootCRC);
                                    buf2[2] = FrameCnt[0];
                                    buf2[3] = FrameCnt[1];
                                    WaitCount = 0;
                                    camInfos[i].ChangeState(7); // { WAIT }
                                    hgUSB.SendData(camInfos[i].m_Module, 0x84, 0x00, 4, 0x00, buf2); // BOOT_END
                                    camInfos[i].PushCommand(camInfos[i].m_Module, 0x84, 0x00, 4, 0x00, buf2);
                                    break;
                                case 7:
                                    WaitCount++;
                                    if (WaitCount % 40 == 0) {
                                        SetTextInvoke(txtHistory, "Retry sending previous command" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                        camInfos[i].RetryLastCommand();
                                    }
                                    if (WaitCount >= 200) {
                                        szErrorLabel = "ERROR - " + camInfos[i].CamIndexStr() + " : Download Timeout, Aborted " + GetCamStateStr(camInfos[i].m_iStatePrev);
                                        SetTextInvoke(txtHistory, szErrorLabel + Environment.NewLine + txtHistory.Text, Color.Navy);
                                        camInfos[i].ChangeState(0);
                                        bError = true;
                                    }
                                    break;
                                case 8:
                                    SetTextInvoke(txtHistory, camInfos[i].CamIndexStr() + " : Download Error" + Environment.NewLine + txtHistory.Text, Color.Navy);
                                    szErrorLabel = "ERROR - " + camInfos[i].CamIndexStr() + " : Download Error, Aborted";
                                    camInfos[i].ChangeState(0);
                                    bError = true;
                                    break;
                            }
                            break; // one CAM at a time
                        }
                    }
                    // With backup on, step 6 waits for the reset before the restore; with backup
                    // off, step 8 does the final wait.
                    if (nSelected == 0) {
                        SetLabelInvoke(lblInstruction, "Selected CAM Board's Bootloader Write Finished ....", Color.Blue);
                        MainModuleVersionReceived = false;
                        for (var i = 0; i < 4; i++) {
                            camInfos[i].m_bModelReceived = camInfos[i].m_bVersionReceived = false;
                            hgUSB.ListRemoveAll();
                        }

                        WaitCount = 0;
                        ChangeStep(cbCamParameterBackup.Checked ? 6 : 8); // UPGRADE_DATA
                    }
                    break;
                case 6:
                    //======================================================================
                    // ST= 6 - WAIT MODULE RESET
                    //======================================================================
                    progressStep.Value = (int) WaitCount % 100;
                    WaitCount++;
                    // Unlike step 4, this wait does not rebuild the selection, because the restore
                    // does not use it.
                    if (!MainModuleVersionReceived || !CheckCamModeNormal()) {
                        SetLabelInvoke(lblInstruction, "Waiting Module Reset", Color.Blue);
                        SendModuleVersion();
                    } else {
                        b_TransmitStarted = false;
                        b_TransmitEnded = false;
                        progressStep.Value = 100;
                        progressTotal.Value = 48;
                        ChangeStep(7);
                    }
                    break;
                case 7:
                    //======================================================================
                    // ST= 7 - RESTORE DATA
                    //======================================================================
                    if (!b_TransmitStarted) {
                        // Starts the restore: loads the saved file through hgUSB.ReadFileDataList,
                        // calls hgUSB.ListRemoveAll, then writes every numeric grid value back
                        // with btnSendAll_Click. That call is synchronous, so the pass is already
                        // finished when b_TransmitEnded is set.
                        progressStep.Value = 0;
                        SetLabelInvoke(lblInstruction, "Waiting Data Restore", Color.Blue);
                        progressStep.Value = 0;
                        hgUSB.ReadFileDataList(BackupDataFileName);
                        b_TransmitStarted = true;
                        i_TransmitCount = 1;
                        hgUSB.ListRemoveAll();
                        SetTextInvoke(txtHistory, "Restoring data(" + i_TransmitCount + "/3)" + Environment.NewLine + txtHistory.Text, Color.Navy);
                        btnSendAll_Click(null, null);
                        b_TransmitEnded = true;
                    } else if (b_TransmitEnded) {
                        // b_TransmitEnded stays true, so each tick runs one more write pass, three
                        // passes in all.
                        if (i_TransmitCount < 3) {
                            progressStep.Value = 33 * i_TransmitCount;
                            i_TransmitCount++;
                            SetTextInvoke(txtHistory, "Reconfirming restored data(" + i_TransmitCount + "/3)" + Environment.NewLine + txtHistory.Text, Color.Navy);
                            btnSendAll_Click(null, null);
                        } else {
                            // After the third pass, two MAIN_EVENT values are sent as 0.0, and the
                            // received flags are cleared so step 8 waits for fresh replies.
                            hgUSB.SendDataDouble(hgComm.MAIN_EVENT, 0x12, 0.0);
                            hgUSB.SendDataDouble(hgComm.MAIN_EVENT, 0x10, 0.0);
                            MainModuleVersionReceived = false;
                            for (var i = 0; i < 4; i++) {
                                camInfos[i].m_bModelReceived = camInfos[i].m_bVersionReceived = false;
                                hgUSB.ListRemoveAll();
                            }
                            progressStep.Value = 100;
                            progressTotal.Value = 60;
                            WaitCount = 0;
                            ChangeStep(8);
                        }
                    }
                    break;
                case 8:
                    //======================================================================
                    // ST= 8 - FINALIZE UPGRADE
                    //======================================================================
                    progressStep.Value = (int) WaitCount % 100;
                    // The final wait has no time limit. Once the main module and every checked
                    // board report again, the controls are unlocked and the form returns to idle.
                    WaitCount++;
                    if (!MainModuleVersionReceived || !CheckCamModeNormal()) {
                        SetLabelInvoke(lblInstruction, "Wating for Model and Version Information", Color.Blue);
                        SendModuleVersion();
                    } else {
                        SetLabelInvoke(lblInstruction, "Upgrade All Finished", Color.Blue);
                        SetTextInvoke(txtHistory, "Upgrade All Finished" + Environment.NewLine + txtHistory.Text, Color.Navy);

                        btnUpgrade.Enabled = btnClose.Enabled = true;
                        cbCamParameterBackup.Enabled = checkBox1.Enabled = checkBox2.Enabled = checkBox3.Enabled = checkBox4.Enabled = true;
                        // On lens-correctable models, CAM1's box is kept disabled and unchecked
                        // after the unlock above.
                        if (bIsLensCorrectable) {
                            checkBox1.Enabled = false;
                            if (checkBox1.Checked) {
                                checkBox1.Checked = false;
                            }
                        }

                        progressStep.Value = 100;
                        progressTotal.Value = 100;
                        ChangeStep(0); // { START_PROCESS }
                    }
                    break;
            }
            // Shared abort path for every step.
            if (bError) {
                btnClose.Enabled = true;
                btnUpgrade.Enabled = false;
                ChangeStep(0);
                SetLabelInvoke(lblInstruction, szErrorLabel, Color.Red);
            }
        }

        /// <summary>
        /// Backup is offered only when every checked board reports model 4410 in 4-camera mode, or
        /// 4010 in 2-camera mode. With no box checked it returns true.
        /// </summary>
        private bool CanDataBackup() {
            var ret = true;
            int nCam;
            if (hgFrmMain.bIs4Cams) {
                nCam = 4;
                for (var i = 0; i < nCam; i++) {
                    if (camInfos[i].m_cCheckBox.Checked) {
                        if (camInfos[i].m_iModel != 4410) {
                            ret = false;
                            break;
                        }
                    }
                }
            } else {
                nCam = 2;
                for (var i = 0; i < nCam; i++) {
                    if (camInfos[i].m_cCheckBox.Checked) {
                        if (camInfos[i].m_iModel != 4010) {
                            ret = false;
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds the grid with 51 parameter rows per checked board: mode 0x41, modes 0x50 to
        /// 0x75, and modes 0x90 to 0x9B. Column 1 holds the board's module and column 3 the mode,
        /// both as hex text that SetDataField, SendAllRequests and btnSendAll_Click parse back with
        /// Hex2Byte. Four checked boards give 204 rows plus the new-row placeholder.
        /// </summary>
        public void AddGridRows() {
            dataGridView1.Rows.Clear();
            if (!cbCamParameterBackup.Checked) return;

            var name = new string[4];
            var header = new string[4];
            name[0] = "Cam 0 (Top Left)";
            name[1] = "Cam 1 (Top Right)";
            name[2] = "Cam 2 (Bottom Left)";
            name[3] = "Cam 3 (Bottom Right)";
            header[0] = "0xF5";
            header[1] = "0xF6";
            header[2] = "0xF7";
            header[3] = "0xF8";
            // The board count comes from this form's bIs4Cams, which the main model reply sets.
            if (bIs4Cams) {
                Cam_Max = 4;
            } else {
                Cam_Max = 2;
            }
            for (ushort i = 0; i < Cam_Max; i++) {
                if (camInfos[i].m_cCheckBox.Checked) {
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Serial Number", "0x41", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "최외각 Min", "0x50", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "최와각 Max", "0x51", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "임계값 비율", "0x52", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "임계값 증감 계수", "0x53", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "신호 레벨 Low", "0x54", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 user k 계수(u-k)", "0x55", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "user 코너 픽셀(uck)", "0x56", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 user k 계수(u+k)", "0x57", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "전체이동된 각도", "0x58", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "현재 렌즈 중심 기준 픽셀", "0x59", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "현재 렌즈 중심 변경 픽셀", "0x5A", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "전체 이동 픽셀", "0x5B", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 k 계수(b-k)", "0X5C", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "코너 필셀(bck)", "0X5D", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 k 계수(b+k)", "0X5E", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^3 계수 (-f3)", "0x5F", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^2 계수 (-f2)", "0x60", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^1 계수 (-f1)", "0x61", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^3 계수 (+f3)", "0x62", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^2 계수 (+f2)", "0x63", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^1 계수 (+f1)", "0x64", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^6 계수 (-g6)", "0x65", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^5 계수 (-g5)", "0x66", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^4 계수 (-g4)", "0x67", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^3 계수 (-g3)", "0x68", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^2 계수 (-g2)", "0x69", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 x^1 계수 (-g1)", "0x6A", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^6 계수 (+g6)", "0x6B", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^5 계수 (+g5)", "0x6C", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^4 계수 (+g4)", "0x6D", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^3 계수 (+g3)", "0x6E", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^2 계수 (+g2)", "0x6F", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 x^1 계수 (+g1)", "0x70", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "설치 기준 픽셀", "0x71", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "설치 기준 각도", "0x72", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "픽셀 증가 방향", "0x73", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "-각 JIG 편차보정(-r)", "0x74", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "+각 JIG 편차보정(+r)", "0x75", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-Width", "0x90", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-Height", "0x91", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-노출 시간", "0x92", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-Analog Gain", "0x93", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-윈도우 X 좌표 조정", "0x94", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-윈도우 Y 좌표 조정", "0x95", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-윈도우 X 해상도 조정", "0x96", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-윈도우 Y 해상도 조정", "0x97", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-윈도우 Horizonal Blank 조정", "0x98", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "Image-윈도우 Vertical Blank 조정", "0x99", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "0도 기준 Shift Angle", "0x9A", ""});
                    dataGridView1.Rows.Add(new object[] {name[i], header[i], "CAM AGC(코너) VALUE", "0x9B", ""});
                }
            }
        }

        /// <summary>
        /// Requests every grid row's module and mode, retrying once when no reply comes, then sets
        /// b_TransmitEnded for step 2. Replies fill the rows through SetDataField. Bar example:
        /// with 103 rows (102 plus the placeholder), row 51 shows 50%.
        /// </summary>
        public void SendAllRequests() {
            var cnt = dataGridView1.RowCount;
            for (var i = 0; i < cnt - 1; i++) {
                try {
                    double progress = i / (double) (cnt - 1) * 100;
                    SetControlPropertyValue(progressStep, "Value", (int) progress);
                    var iModule = Hex2Byte(dataGridView1[1, i].Value.ToString());
                    var iMode = Hex2Byte(dataGridView1[3, i].Value.ToString());

                    hgUSB.SendRequest(iModule, iMode);
                    if (!WaitForReceiving(iModule, iMode)) {
                        hgUSB.SendRequest(iModule, iMode);
                    }
                } catch (ArgumentOutOfRangeException err) {
                    // An ArgumentOutOfRangeException on a row is written to the console and the
                    // loop continues with the next row.
                    Console.WriteLine("Error: {0}", err.Message);
                }
            }
            b_TransmitEnded = true;
        }

        /// <summary>
        /// Writes each row's DataValue back to the device through the hgUSB data object for that
        /// module and mode, retrying once if no reply is seen. Text that is not a number is
        /// replaced by ERROR in red and is not sent. Step 7 also calls this three times.
        /// </summary>
        private void btnSendAll_Click(object sender, EventArgs e) {
            var cnt = dataGridView1.RowCount;
            for (var i = 0; i < cnt - 1; i++) {
                double progress = i / (double) (cnt - 1) * 100;
                SetControlPropertyValue(progressStep, "Value", (int) progress);
                var iModule = Hex2Byte(dataGridView1[1, i].Value.ToString());
                var iMode = Hex2Byte(dataGridView1[3, i].Value.ToString());
                if (IsDoubleValue(dataGridView1[4, i].Value.ToString())) {
                    var vData = hgUSB.FindData(iModule, iMode);

                    vData.SetDataUser(double.Parse(dataGridView1[4, i].Value.ToString(), System.Globalization.NumberStyles.Float));
                    if (!WaitForReceiving(iModule, iMode)) {
                        vData.SetDataUser(double.Parse(dataGridView1[4, i].Value.ToString(), System.Globalization.NumberStyles.Float));
                    }
                } else {
                    SetDataGridViewInvoke(dataGridView1, "ERROR", 4, i, Color.Red);
                }
            }
        }

        /// <summary>
        /// Loads a saved data file into hgUSB's list. Its ReadFromFile events fill the matching
        /// grid rows.
        /// </summary>
        private void btnReadFile_Click(object sender, EventArgs e) {
            openFileDialog2.InitialDirectory = Application.UserAppDataPath;
            openFileDialog2.Filter = "Data File (*.dat)|*.dat";
            if (openFileDialog2.ShowDialog() == DialogResult.OK) {
                hgUSB.ReadFileDataList(openFileDialog2.FileName);
            }
        }

        /// <summary>
        /// Saves hgUSB's data list to the user app-data folder. The file is named from the main
        /// module's model (0xF0/0x42), the 0xF0/0x9E value shown as Inch, the serial (0xF0/0x41),
        /// and the current date and minute, with Not_Found for any missing value. Two saves in the
        /// same minute get the same name. Errors are swallowed: BackupDataFileName is changed only
        /// when the file was written.
        /// </summary>
        private void btnSaveFile_Click(object sender, EventArgs e) {
            try {
                var filename = "DataBank_";
                filename += "Model(";
                var vData = hgUSB.FindData(hgComm.MAIN, 0x42);
                if (vData.Status == DataStatusType.Received) {
                    filename += vData.Data;
                } else {
                    filename += "Not_Found";
                }
                filename += ")_";
                filename += "Inch(";
                vData = hgUSB.FindData(hgComm.MAIN, 0x9E);
                if (vData.Status == DataStatusType.Received) {
                    filename += vData.Data;
                } else {
                    filename += "Not_Found";
                }
                filename += ")_";
                filename += "SN(";
                vData = hgUSB.FindData(hgComm.MAIN, 0x41);
                if (vData.Status == DataStatusType.Received) {
                    filename += vData.Data;
                } else {
                    filename += "Not_Found";
                }
                filename += ")_";
                filename += "Date(";
                filename += DateTime.Now.ToString("yyMMdd");
                filename += ")_";
                filename += "Time(";
                filename += DateTime.Now.ToString("HHmm");
                filename += ").dat";

                var l_directory = Application.UserAppDataPath;
                // The folder path and the file name are joined with a backslash.
                var m_directory = l_directory + @"\" + filename;

                // SaveFileDataList throws when the file cannot be written, and the path is then
                // not taken.
                hgUSB.SaveFileDataList(m_directory);
                BackupDataFileName = m_directory;
            } catch (Exception) {
            }
        }

        /// <summary>
        /// With Ctrl or Alt held, a double-click on the target version toggles between a fixed and
        /// a sizable border. A sizable border lets the form be widened to show the grid and data
        /// buttons placed beyond the client area.
        /// </summary>
        private void lblTargetVersion_DoubleClick(object sender, EventArgs e) {
            if ((ModifierKeys & (Keys.Control | Keys.Alt)) != 0) {
                if (FormBorderStyle == FormBorderStyle.FixedDialog) {
                    FormBorderStyle = FormBorderStyle.Sizable;
                } else {
                    FormBorderStyle = FormBorderStyle.FixedDialog;
                }
            }
        }

        /// <summary>
        /// Keeps m_bSelect in step with the box that changed. Senders other than the four board
        /// boxes are ignored.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e) {
            for (var i = 0; i < 4; i++) {
                if (sender.Equals(camInfos[i].m_cCheckBox)) {
                    camInfos[i].m_bSelect = camInfos[i].m_cCheckBox.Checked;
                    return;
                }
            }
        }
    }
}
