using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;


namespace alneMex
{
    public partial class frmDorrovelCameraSetup : Form
    {
        /// <summary>
        /// Setting Mode radios have AutoCheck off, so rbSetMode_Click sets their checked state.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmDorrovelCameraSetup));
            this.pictureBox1 = new global::System.Windows.Forms.PictureBox();
            this.timer1 = new global::System.Windows.Forms.Timer(this.components);
            this.lblWaveAvgRT = new global::System.Windows.Forms.Label();
            this.lblWaveAvgLT = new global::System.Windows.Forms.Label();
            this.label20 = new global::System.Windows.Forms.Label();
            this.lblWaveMaxRT = new global::System.Windows.Forms.Label();
            this.groupBox2 = new global::System.Windows.Forms.GroupBox();
            this.btnMaxCut = new global::System.Windows.Forms.Button();
            this.btnMaxPlus = new global::System.Windows.Forms.Button();
            this.btnMaxMinus = new global::System.Windows.Forms.Button();
            this.btnMinMinus = new global::System.Windows.Forms.Button();
            this.btnMinPlus = new global::System.Windows.Forms.Button();
            this.lblMin = new global::System.Windows.Forms.Label();
            this.lblMax = new global::System.Windows.Forms.Label();
            this.btnMax = new global::System.Windows.Forms.Button();
            this.btnMin = new global::System.Windows.Forms.Button();
            this.lblWaveMaxLT = new global::System.Windows.Forms.Label();
            this.groupBox1 = new global::System.Windows.Forms.GroupBox();
            this.lblMaxRB = new global::System.Windows.Forms.Label();
            this.lblMaxLB = new global::System.Windows.Forms.Label();
            this.lblMinRB = new global::System.Windows.Forms.Label();
            this.lblMinLB = new global::System.Windows.Forms.Label();
            this.btnRBMax = new global::System.Windows.Forms.Button();
            this.btnRBMin = new global::System.Windows.Forms.Button();
            this.btnRBMinMax = new global::System.Windows.Forms.Button();
            this.btnLBMax = new global::System.Windows.Forms.Button();
            this.btnLBMin = new global::System.Windows.Forms.Button();
            this.btnLBMinMax = new global::System.Windows.Forms.Button();
            this.lblMaxRT = new global::System.Windows.Forms.Label();
            this.lblMaxLT = new global::System.Windows.Forms.Label();
            this.label9 = new global::System.Windows.Forms.Label();
            this.lblMinRT = new global::System.Windows.Forms.Label();
            this.lblMinLT = new global::System.Windows.Forms.Label();
            this.label6 = new global::System.Windows.Forms.Label();
            this.btnRTMax = new global::System.Windows.Forms.Button();
            this.btnRTMin = new global::System.Windows.Forms.Button();
            this.btnRTMinMax = new global::System.Windows.Forms.Button();
            this.btnLTMax = new global::System.Windows.Forms.Button();
            this.btnLTMin = new global::System.Windows.Forms.Button();
            this.btnLTMinMax = new global::System.Windows.Forms.Button();
            this.btnMinMaxAuto = new global::System.Windows.Forms.Button();
            this.label12 = new global::System.Windows.Forms.Label();
            this.lblWaveMinRT = new global::System.Windows.Forms.Label();
            this.lblWaveMinLT = new global::System.Windows.Forms.Label();
            this.label15 = new global::System.Windows.Forms.Label();
            this.label16 = new global::System.Windows.Forms.Label();
            this.label17 = new global::System.Windows.Forms.Label();
            this.btnClose = new global::System.Windows.Forms.Button();
            this.txtUSB = new global::System.Windows.Forms.TextBox();
            this.btnUSB = new global::System.Windows.Forms.Button();
            this.btnSaveNow = new global::System.Windows.Forms.Button();
            this.btnReset = new global::System.Windows.Forms.Button();
            this.btnDf = new global::System.Windows.Forms.Button();
            this.btnStopAll = new global::System.Windows.Forms.Button();
            this.btnFd = new global::System.Windows.Forms.Button();
            this.btnSend = new global::System.Windows.Forms.Button();
            this.btnCt = new global::System.Windows.Forms.Button();
            this.btnRightBottom = new global::System.Windows.Forms.Button();
            this.btnLeftBottom = new global::System.Windows.Forms.Button();
            this.btnAll = new global::System.Windows.Forms.Button();
            this.btnRightTop = new global::System.Windows.Forms.Button();
            this.btnLeftTop = new global::System.Windows.Forms.Button();
            this.lblWaveAvgRB = new global::System.Windows.Forms.Label();
            this.lblWaveAvgLB = new global::System.Windows.Forms.Label();
            this.lblWaveMaxRB = new global::System.Windows.Forms.Label();
            this.lblWaveMaxLB = new global::System.Windows.Forms.Label();
            this.lblWaveMinRB = new global::System.Windows.Forms.Label();
            this.lblWaveMinLB = new global::System.Windows.Forms.Label();
            this.label11 = new global::System.Windows.Forms.Label();
            this.label13 = new global::System.Windows.Forms.Label();
            this.contextMenuStrip1 = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnAllBottom = new global::System.Windows.Forms.Button();
            this.btnOpen = new global::System.Windows.Forms.Button();
            this.btnSave = new global::System.Windows.Forms.Button();
            this.saveFileDialog1 = new global::System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new global::System.Windows.Forms.OpenFileDialog();
            this.button1 = new global::System.Windows.Forms.Button();
            this.label24 = new global::System.Windows.Forms.Label();
            this.label25 = new global::System.Windows.Forms.Label();
            this.label26 = new global::System.Windows.Forms.Label();
            this.label27 = new global::System.Windows.Forms.Label();
            this.label28 = new global::System.Windows.Forms.Label();
            this.label31 = new global::System.Windows.Forms.Label();
            this.numGAIN = new global::System.Windows.Forms.NumericUpDown();
            this.numEXPO = new global::System.Windows.Forms.NumericUpDown();
            this.label38 = new global::System.Windows.Forms.Label();
            this.numYStart = new global::System.Windows.Forms.NumericUpDown();
            this.label37 = new global::System.Windows.Forms.Label();
            this.numYRESOL = new global::System.Windows.Forms.NumericUpDown();
            this.label35 = new global::System.Windows.Forms.Label();
            this.label36 = new global::System.Windows.Forms.Label();
            this.numXRESOL = new global::System.Windows.Forms.NumericUpDown();
            this.numVBLANK = new global::System.Windows.Forms.NumericUpDown();
            this.label32 = new global::System.Windows.Forms.Label();
            this.numHBLANK = new global::System.Windows.Forms.NumericUpDown();
            this.label30 = new global::System.Windows.Forms.Label();
            this.label29 = new global::System.Windows.Forms.Label();
            this.numXStart = new global::System.Windows.Forms.NumericUpDown();
            this.label5 = new global::System.Windows.Forms.Label();
            this.numCtRate = new global::System.Windows.Forms.NumericUpDown();
            this.pictureBox2 = new global::System.Windows.Forms.PictureBox();
            this.checkBoxCameraImageSmall = new global::System.Windows.Forms.CheckBox();
            this.checkBoxShowMask = new global::System.Windows.Forms.CheckBox();
            this.timer2 = new global::System.Windows.Forms.Timer(this.components);
            this.groupBox3 = new global::System.Windows.Forms.GroupBox();
            this.numMinimumLevel = new global::System.Windows.Forms.NumericUpDown();
            this.label1 = new global::System.Windows.Forms.Label();
            this.label2 = new global::System.Windows.Forms.Label();
            this.numAGC = new global::System.Windows.Forms.NumericUpDown();
            this.btnAutoWave = new global::System.Windows.Forms.Button();
            this.btnTuning = new global::System.Windows.Forms.Button();
            this.btnBackup_mem = new global::System.Windows.Forms.Button();
            this.groupBox12 = new global::System.Windows.Forms.GroupBox();
            this.rbSetMenual = new global::System.Windows.Forms.RadioButton();
            this.rbSetSemiAuto = new global::System.Windows.Forms.RadioButton();
            this.rbSetAuto = new global::System.Windows.Forms.RadioButton();
            this.gbFormMode = new global::System.Windows.Forms.GroupBox();
            this.rbWaveModeCross = new global::System.Windows.Forms.RadioButton();
            this.rbWaveModeWave = new global::System.Windows.Forms.RadioButton();
            this.btnCam_backup = new global::System.Windows.Forms.Button();
            this.btnCam_Save = new global::System.Windows.Forms.Button();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.numGAIN)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numEXPO)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numYStart)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numYRESOL)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numXRESOL)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numVBLANK)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numHBLANK)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numXStart)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numCtRate)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.numMinimumLevel)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numAGC)).BeginInit();
            this.groupBox12.SuspendLayout();
            this.gbFormMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new global::System.Drawing.Point(37, 220);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new global::System.Drawing.Size(1295, 256);
            this.pictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new global::System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // timer1
            // 
            this.timer1.Tick += new global::System.EventHandler(this.timer1_Tick);
            // 
            // lblWaveAvgRT
            // 
            this.lblWaveAvgRT.AutoSize = true;
            this.lblWaveAvgRT.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveAvgRT.Location = new global::System.Drawing.Point(706, 149);
            this.lblWaveAvgRT.Name = "lblWaveAvgRT";
            this.lblWaveAvgRT.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveAvgRT.TabIndex = 122;
            this.lblWaveAvgRT.Text = "0";
            // 
            // lblWaveAvgLT
            // 
            this.lblWaveAvgLT.AutoSize = true;
            this.lblWaveAvgLT.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveAvgLT.Location = new global::System.Drawing.Point(635, 149);
            this.lblWaveAvgLT.Name = "lblWaveAvgLT";
            this.lblWaveAvgLT.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveAvgLT.TabIndex = 121;
            this.lblWaveAvgLT.Text = "0";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label20.Location = new global::System.Drawing.Point(905, 149);
            this.label20.Name = "label20";
            this.label20.Size = new global::System.Drawing.Size(68, 12);
            this.label20.TabIndex = 120;
            this.label20.Text = ": Avg Level";
            // 
            // lblWaveMaxRT
            // 
            this.lblWaveMaxRT.AutoSize = true;
            this.lblWaveMaxRT.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMaxRT.Location = new global::System.Drawing.Point(706, 132);
            this.lblWaveMaxRT.Name = "lblWaveMaxRT";
            this.lblWaveMaxRT.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMaxRT.TabIndex = 119;
            this.lblWaveMaxRT.Text = "0";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnMaxCut);
            this.groupBox2.Controls.Add(this.btnMaxPlus);
            this.groupBox2.Controls.Add(this.btnMaxMinus);
            this.groupBox2.Controls.Add(this.btnMinMinus);
            this.groupBox2.Controls.Add(this.btnMinPlus);
            this.groupBox2.Controls.Add(this.lblMin);
            this.groupBox2.Controls.Add(this.lblMax);
            this.groupBox2.Controls.Add(this.btnMax);
            this.groupBox2.Controls.Add(this.btnMin);
            this.groupBox2.Location = new global::System.Drawing.Point(238, 52);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new global::System.Drawing.Size(270, 136);
            this.groupBox2.TabIndex = 113;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Manual Min Max  Pixel";
            this.groupBox2.Visible = false;
            // 
            // btnMaxCut
            // 
            this.btnMaxCut.Location = new global::System.Drawing.Point(159, 11);
            this.btnMaxCut.Name = "btnMaxCut";
            this.btnMaxCut.Size = new global::System.Drawing.Size(92, 23);
            this.btnMaxCut.TabIndex = 143;
            this.btnMaxCut.Text = "MaxCut";
            this.btnMaxCut.UseVisualStyleBackColor = true;
            this.btnMaxCut.Visible = false;
            this.btnMaxCut.Click += new global::System.EventHandler(this.btnMaxCut_Click);
            // 
            // btnMaxPlus
            // 
            this.btnMaxPlus.Location = new global::System.Drawing.Point(197, 88);
            this.btnMaxPlus.Name = "btnMaxPlus";
            this.btnMaxPlus.Size = new global::System.Drawing.Size(39, 36);
            this.btnMaxPlus.TabIndex = 20;
            this.btnMaxPlus.Text = "+";
            this.btnMaxPlus.UseVisualStyleBackColor = true;
            this.btnMaxPlus.Click += new global::System.EventHandler(this.btnMaxPlus_Click);
            // 
            // btnMaxMinus
            // 
            this.btnMaxMinus.Location = new global::System.Drawing.Point(157, 88);
            this.btnMaxMinus.Name = "btnMaxMinus";
            this.btnMaxMinus.Size = new global::System.Drawing.Size(39, 36);
            this.btnMaxMinus.TabIndex = 19;
            this.btnMaxMinus.Text = "-";
            this.btnMaxMinus.UseVisualStyleBackColor = true;
            this.btnMaxMinus.Click += new global::System.EventHandler(this.btnMaxMinus_Click);
            // 
            // btnMinMinus
            // 
            this.btnMinMinus.Location = new global::System.Drawing.Point(24, 88);
            this.btnMinMinus.Name = "btnMinMinus";
            this.btnMinMinus.Size = new global::System.Drawing.Size(39, 36);
            this.btnMinMinus.TabIndex = 15;
            this.btnMinMinus.Text = "-";
            this.btnMinMinus.UseVisualStyleBackColor = true;
            this.btnMinMinus.Click += new global::System.EventHandler(this.btnMinMinus_Click);
            // 
            // btnMinPlus
            // 
            this.btnMinPlus.Location = new global::System.Drawing.Point(64, 88);
            this.btnMinPlus.Name = "btnMinPlus";
            this.btnMinPlus.Size = new global::System.Drawing.Size(39, 36);
            this.btnMinPlus.TabIndex = 16;
            this.btnMinPlus.Text = "+";
            this.btnMinPlus.UseVisualStyleBackColor = true;
            this.btnMinPlus.Click += new global::System.EventHandler(this.btnMinPlus_Click);
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Location = new global::System.Drawing.Point(106, 67);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new global::System.Drawing.Size(11, 12);
            this.lblMin.TabIndex = 14;
            this.lblMin.Text = "0";
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Location = new global::System.Drawing.Point(239, 67);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new global::System.Drawing.Size(11, 12);
            this.lblMax.TabIndex = 18;
            this.lblMax.Text = "0";
            // 
            // btnMax
            // 
            this.btnMax.Location = new global::System.Drawing.Point(157, 43);
            this.btnMax.Name = "btnMax";
            this.btnMax.Size = new global::System.Drawing.Size(79, 39);
            this.btnMax.TabIndex = 17;
            this.btnMax.Text = "Max";
            this.btnMax.UseVisualStyleBackColor = true;
            this.btnMax.Click += new global::System.EventHandler(this.btnMax_Click);
            // 
            // btnMin
            // 
            this.btnMin.Location = new global::System.Drawing.Point(24, 43);
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new global::System.Drawing.Size(79, 39);
            this.btnMin.TabIndex = 13;
            this.btnMin.Text = "Min";
            this.btnMin.UseVisualStyleBackColor = true;
            this.btnMin.Click += new global::System.EventHandler(this.btnMin_Click);
            // 
            // lblWaveMaxLT
            // 
            this.lblWaveMaxLT.AutoSize = true;
            this.lblWaveMaxLT.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMaxLT.Location = new global::System.Drawing.Point(635, 132);
            this.lblWaveMaxLT.Name = "lblWaveMaxLT";
            this.lblWaveMaxLT.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMaxLT.TabIndex = 118;
            this.lblWaveMaxLT.Text = "0";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblMaxRB);
            this.groupBox1.Controls.Add(this.lblMaxLB);
            this.groupBox1.Controls.Add(this.lblMinRB);
            this.groupBox1.Controls.Add(this.lblMinLB);
            this.groupBox1.Controls.Add(this.btnRBMax);
            this.groupBox1.Controls.Add(this.btnRBMin);
            this.groupBox1.Controls.Add(this.btnRBMinMax);
            this.groupBox1.Controls.Add(this.btnLBMax);
            this.groupBox1.Controls.Add(this.btnLBMin);
            this.groupBox1.Controls.Add(this.btnLBMinMax);
            this.groupBox1.Controls.Add(this.lblMaxRT);
            this.groupBox1.Controls.Add(this.lblMaxLT);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.lblMinRT);
            this.groupBox1.Controls.Add(this.lblMinLT);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.btnRTMax);
            this.groupBox1.Controls.Add(this.btnRTMin);
            this.groupBox1.Controls.Add(this.btnRTMinMax);
            this.groupBox1.Controls.Add(this.btnLTMax);
            this.groupBox1.Controls.Add(this.btnLTMin);
            this.groupBox1.Controls.Add(this.btnLTMinMax);
            this.groupBox1.Controls.Add(this.btnMinMaxAuto);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new global::System.Drawing.Point(68, 381);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new global::System.Drawing.Size(45, 42);
            this.groupBox1.TabIndex = 111;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Auto Min Max  Pixel";
            this.groupBox1.Visible = false;
            // 
            // lblMaxRB
            // 
            this.lblMaxRB.AutoSize = true;
            this.lblMaxRB.Location = new global::System.Drawing.Point(301, 112);
            this.lblMaxRB.Name = "lblMaxRB";
            this.lblMaxRB.Size = new global::System.Drawing.Size(11, 12);
            this.lblMaxRB.TabIndex = 142;
            this.lblMaxRB.Text = "0";
            // 
            // lblMaxLB
            // 
            this.lblMaxLB.AutoSize = true;
            this.lblMaxLB.Location = new global::System.Drawing.Point(230, 112);
            this.lblMaxLB.Name = "lblMaxLB";
            this.lblMaxLB.Size = new global::System.Drawing.Size(11, 12);
            this.lblMaxLB.TabIndex = 141;
            this.lblMaxLB.Text = "0";
            // 
            // lblMinRB
            // 
            this.lblMinRB.AutoSize = true;
            this.lblMinRB.Location = new global::System.Drawing.Point(301, 98);
            this.lblMinRB.Name = "lblMinRB";
            this.lblMinRB.Size = new global::System.Drawing.Size(11, 12);
            this.lblMinRB.TabIndex = 140;
            this.lblMinRB.Text = "0";
            // 
            // lblMinLB
            // 
            this.lblMinLB.AutoSize = true;
            this.lblMinLB.Location = new global::System.Drawing.Point(230, 98);
            this.lblMinLB.Name = "lblMinLB";
            this.lblMinLB.Size = new global::System.Drawing.Size(11, 12);
            this.lblMinLB.TabIndex = 139;
            this.lblMinLB.Text = "0";
            // 
            // btnRBMax
            // 
            this.btnRBMax.Enabled = false;
            this.btnRBMax.Location = new global::System.Drawing.Point(303, 72);
            this.btnRBMax.Name = "btnRBMax";
            this.btnRBMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnRBMax.TabIndex = 85;
            this.btnRBMax.Text = "Max";
            this.btnRBMax.UseVisualStyleBackColor = true;
            this.btnRBMax.Click += new global::System.EventHandler(this.btnRBMax_Click);
            // 
            // btnRBMin
            // 
            this.btnRBMin.Enabled = false;
            this.btnRBMin.Location = new global::System.Drawing.Point(303, 43);
            this.btnRBMin.Name = "btnRBMin";
            this.btnRBMin.Size = new global::System.Drawing.Size(65, 23);
            this.btnRBMin.TabIndex = 84;
            this.btnRBMin.Text = "Min";
            this.btnRBMin.UseVisualStyleBackColor = true;
            this.btnRBMin.Click += new global::System.EventHandler(this.btnRBMin_Click);
            // 
            // btnRBMinMax
            // 
            this.btnRBMinMax.Enabled = false;
            this.btnRBMinMax.Location = new global::System.Drawing.Point(303, 14);
            this.btnRBMinMax.Name = "btnRBMinMax";
            this.btnRBMinMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnRBMinMax.TabIndex = 83;
            this.btnRBMinMax.Text = "RB";
            this.btnRBMinMax.UseVisualStyleBackColor = true;
            this.btnRBMinMax.Click += new global::System.EventHandler(this.btnRBMinMax_Click);
            // 
            // btnLBMax
            // 
            this.btnLBMax.Enabled = false;
            this.btnLBMax.Location = new global::System.Drawing.Point(232, 72);
            this.btnLBMax.Name = "btnLBMax";
            this.btnLBMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnLBMax.TabIndex = 82;
            this.btnLBMax.Text = "Max";
            this.btnLBMax.UseVisualStyleBackColor = true;
            this.btnLBMax.Click += new global::System.EventHandler(this.btnLBMax_Click);
            // 
            // btnLBMin
            // 
            this.btnLBMin.Enabled = false;
            this.btnLBMin.Location = new global::System.Drawing.Point(232, 43);
            this.btnLBMin.Name = "btnLBMin";
            this.btnLBMin.Size = new global::System.Drawing.Size(65, 23);
            this.btnLBMin.TabIndex = 81;
            this.btnLBMin.Text = "Min";
            this.btnLBMin.UseVisualStyleBackColor = true;
            this.btnLBMin.Click += new global::System.EventHandler(this.btnLBMin_Click);
            // 
            // btnLBMinMax
            // 
            this.btnLBMinMax.Enabled = false;
            this.btnLBMinMax.Location = new global::System.Drawing.Point(232, 14);
            this.btnLBMinMax.Name = "btnLBMinMax";
            this.btnLBMinMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnLBMinMax.TabIndex = 80;
            this.btnLBMinMax.Text = "LB";
            this.btnLBMinMax.UseVisualStyleBackColor = true;
            this.btnLBMinMax.Click += new global::System.EventHandler(this.btnLBMinMax_Click);
            // 
            // lblMaxRT
            // 
            this.lblMaxRT.AutoSize = true;
            this.lblMaxRT.Location = new global::System.Drawing.Point(156, 112);
            this.lblMaxRT.Name = "lblMaxRT";
            this.lblMaxRT.Size = new global::System.Drawing.Size(11, 12);
            this.lblMaxRT.TabIndex = 79;
            this.lblMaxRT.Text = "0";
            // 
            // lblMaxLT
            // 
            this.lblMaxLT.AutoSize = true;
            this.lblMaxLT.Location = new global::System.Drawing.Point(87, 112);
            this.lblMaxLT.Name = "lblMaxLT";
            this.lblMaxLT.Size = new global::System.Drawing.Size(11, 12);
            this.lblMaxLT.TabIndex = 78;
            this.lblMaxLT.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new global::System.Drawing.Point(357, 112);
            this.label9.Name = "label9";
            this.label9.Size = new global::System.Drawing.Size(70, 12);
            this.label9.TabIndex = 77;
            this.label9.Text = ": Max Pixel";
            // 
            // lblMinRT
            // 
            this.lblMinRT.AutoSize = true;
            this.lblMinRT.Location = new global::System.Drawing.Point(156, 98);
            this.lblMinRT.Name = "lblMinRT";
            this.lblMinRT.Size = new global::System.Drawing.Size(11, 12);
            this.lblMinRT.TabIndex = 76;
            this.lblMinRT.Text = "0";
            // 
            // lblMinLT
            // 
            this.lblMinLT.AutoSize = true;
            this.lblMinLT.Location = new global::System.Drawing.Point(87, 98);
            this.lblMinLT.Name = "lblMinLT";
            this.lblMinLT.Size = new global::System.Drawing.Size(11, 12);
            this.lblMinLT.TabIndex = 75;
            this.lblMinLT.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new global::System.Drawing.Point(357, 98);
            this.label6.Name = "label6";
            this.label6.Size = new global::System.Drawing.Size(66, 12);
            this.label6.TabIndex = 74;
            this.label6.Text = ": Min Pixel";
            // 
            // btnRTMax
            // 
            this.btnRTMax.Enabled = false;
            this.btnRTMax.Location = new global::System.Drawing.Point(160, 72);
            this.btnRTMax.Name = "btnRTMax";
            this.btnRTMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnRTMax.TabIndex = 42;
            this.btnRTMax.Text = "Max";
            this.btnRTMax.UseVisualStyleBackColor = true;
            this.btnRTMax.Click += new global::System.EventHandler(this.btnRTMax_Click);
            // 
            // btnRTMin
            // 
            this.btnRTMin.Enabled = false;
            this.btnRTMin.Location = new global::System.Drawing.Point(160, 43);
            this.btnRTMin.Name = "btnRTMin";
            this.btnRTMin.Size = new global::System.Drawing.Size(65, 23);
            this.btnRTMin.TabIndex = 41;
            this.btnRTMin.Text = "Min";
            this.btnRTMin.UseVisualStyleBackColor = true;
            this.btnRTMin.Click += new global::System.EventHandler(this.btnRTMin_Click);
            // 
            // btnRTMinMax
            // 
            this.btnRTMinMax.Enabled = false;
            this.btnRTMinMax.Location = new global::System.Drawing.Point(160, 14);
            this.btnRTMinMax.Name = "btnRTMinMax";
            this.btnRTMinMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnRTMinMax.TabIndex = 40;
            this.btnRTMinMax.Text = "RT";
            this.btnRTMinMax.UseVisualStyleBackColor = true;
            this.btnRTMinMax.Click += new global::System.EventHandler(this.btnRTMinMax_Click);
            // 
            // btnLTMax
            // 
            this.btnLTMax.Enabled = false;
            this.btnLTMax.Location = new global::System.Drawing.Point(89, 72);
            this.btnLTMax.Name = "btnLTMax";
            this.btnLTMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnLTMax.TabIndex = 39;
            this.btnLTMax.Text = "Max";
            this.btnLTMax.UseVisualStyleBackColor = true;
            this.btnLTMax.Click += new global::System.EventHandler(this.btnLTMax_Click);
            // 
            // btnLTMin
            // 
            this.btnLTMin.Enabled = false;
            this.btnLTMin.Location = new global::System.Drawing.Point(89, 43);
            this.btnLTMin.Name = "btnLTMin";
            this.btnLTMin.Size = new global::System.Drawing.Size(65, 23);
            this.btnLTMin.TabIndex = 38;
            this.btnLTMin.Text = "Min";
            this.btnLTMin.UseVisualStyleBackColor = true;
            this.btnLTMin.Click += new global::System.EventHandler(this.btnLTMin_Click);
            // 
            // btnLTMinMax
            // 
            this.btnLTMinMax.Enabled = false;
            this.btnLTMinMax.Location = new global::System.Drawing.Point(89, 14);
            this.btnLTMinMax.Name = "btnLTMinMax";
            this.btnLTMinMax.Size = new global::System.Drawing.Size(65, 23);
            this.btnLTMinMax.TabIndex = 37;
            this.btnLTMinMax.Text = "LT";
            this.btnLTMinMax.UseVisualStyleBackColor = true;
            this.btnLTMinMax.Click += new global::System.EventHandler(this.btnLTMinMax_Click);
            // 
            // btnMinMaxAuto
            // 
            this.btnMinMaxAuto.Location = new global::System.Drawing.Point(12, 14);
            this.btnMinMaxAuto.Name = "btnMinMaxAuto";
            this.btnMinMaxAuto.Size = new global::System.Drawing.Size(71, 81);
            this.btnMinMaxAuto.TabIndex = 36;
            this.btnMinMaxAuto.Text = "MinMax Auto";
            this.btnMinMaxAuto.UseVisualStyleBackColor = true;
            this.btnMinMaxAuto.Click += new global::System.EventHandler(this.btnMinMaxAuto_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label12.Location = new global::System.Drawing.Point(905, 132);
            this.label12.Name = "label12";
            this.label12.Size = new global::System.Drawing.Size(72, 12);
            this.label12.TabIndex = 117;
            this.label12.Text = ": Max Level";
            // 
            // lblWaveMinRT
            // 
            this.lblWaveMinRT.AutoSize = true;
            this.lblWaveMinRT.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMinRT.Location = new global::System.Drawing.Point(706, 116);
            this.lblWaveMinRT.Name = "lblWaveMinRT";
            this.lblWaveMinRT.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMinRT.TabIndex = 116;
            this.lblWaveMinRT.Text = "0";
            // 
            // lblWaveMinLT
            // 
            this.lblWaveMinLT.AutoSize = true;
            this.lblWaveMinLT.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMinLT.Location = new global::System.Drawing.Point(635, 116);
            this.lblWaveMinLT.Name = "lblWaveMinLT";
            this.lblWaveMinLT.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMinLT.TabIndex = 115;
            this.lblWaveMinLT.Text = "0";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label15.Location = new global::System.Drawing.Point(905, 116);
            this.label15.Name = "label15";
            this.label15.Size = new global::System.Drawing.Size(68, 12);
            this.label15.TabIndex = 114;
            this.label15.Text = ": Min Level";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label16.Location = new global::System.Drawing.Point(706, 100);
            this.label16.Name = "label16";
            this.label16.Size = new global::System.Drawing.Size(21, 12);
            this.label16.TabIndex = 112;
            this.label16.Text = "RT";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label17.Location = new global::System.Drawing.Point(635, 100);
            this.label17.Name = "label17";
            this.label17.Size = new global::System.Drawing.Size(20, 12);
            this.label17.TabIndex = 110;
            this.label17.Text = "LT";
            // 
            // btnClose
            // 
            this.btnClose.Location = new global::System.Drawing.Point(848, 21);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new global::System.Drawing.Size(101, 21);
            this.btnClose.TabIndex = 99;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new global::System.EventHandler(this.btnClose_Click);
            // 
            // txtUSB
            // 
            this.txtUSB.Location = new global::System.Drawing.Point(391, 21);
            this.txtUSB.Name = "txtUSB";
            this.txtUSB.ReadOnly = true;
            this.txtUSB.Size = new global::System.Drawing.Size(83, 21);
            this.txtUSB.TabIndex = 96;
            // 
            // btnUSB
            // 
            this.btnUSB.Location = new global::System.Drawing.Point(283, 21);
            this.btnUSB.Name = "btnUSB";
            this.btnUSB.Size = new global::System.Drawing.Size(82, 21);
            this.btnUSB.TabIndex = 95;
            this.btnUSB.Text = "USB";
            this.btnUSB.UseVisualStyleBackColor = true;
            this.btnUSB.Click += new global::System.EventHandler(this.btnUSB_Click);
            // 
            // btnSaveNow
            // 
            this.btnSaveNow.Location = new global::System.Drawing.Point(632, 22);
            this.btnSaveNow.Name = "btnSaveNow";
            this.btnSaveNow.Size = new global::System.Drawing.Size(101, 21);
            this.btnSaveNow.TabIndex = 97;
            this.btnSaveNow.Text = "Flash Write";
            this.btnSaveNow.UseVisualStyleBackColor = true;
            this.btnSaveNow.Click += new global::System.EventHandler(this.btnSaveNow_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new global::System.Drawing.Point(740, 22);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new global::System.Drawing.Size(101, 21);
            this.btnReset.TabIndex = 98;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new global::System.EventHandler(this.btnReset_Click);
            // 
            // btnDf
            // 
            this.btnDf.Font = new global::System.Drawing.Font("굴림", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnDf.Location = new global::System.Drawing.Point(14, 106);
            this.btnDf.Name = "btnDf";
            this.btnDf.Size = new global::System.Drawing.Size(70, 39);
            this.btnDf.TabIndex = 103;
            this.btnDf.Text = "Wave";
            this.btnDf.UseVisualStyleBackColor = true;
            this.btnDf.Click += new global::System.EventHandler(this.btnDf_Click);
            // 
            // btnStopAll
            // 
            this.btnStopAll.Location = new global::System.Drawing.Point(14, 149);
            this.btnStopAll.Name = "btnStopAll";
            this.btnStopAll.Size = new global::System.Drawing.Size(212, 39);
            this.btnStopAll.TabIndex = 106;
            this.btnStopAll.Text = "STOP";
            this.btnStopAll.UseVisualStyleBackColor = true;
            this.btnStopAll.Click += new global::System.EventHandler(this.btnStopAll_Click);
            // 
            // btnFd
            // 
            this.btnFd.Location = new global::System.Drawing.Point(156, 106);
            this.btnFd.Name = "btnFd";
            this.btnFd.Size = new global::System.Drawing.Size(70, 39);
            this.btnFd.TabIndex = 105;
            this.btnFd.Text = "Basic";
            this.btnFd.UseVisualStyleBackColor = true;
            this.btnFd.Click += new global::System.EventHandler(this.btnFd_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new global::System.Drawing.Point(524, 140);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new global::System.Drawing.Size(105, 39);
            this.btnSend.TabIndex = 107;
            this.btnSend.Text = "Transmit";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Visible = false;
            this.btnSend.Click += new global::System.EventHandler(this.btnSend_Click);
            // 
            // btnCt
            // 
            this.btnCt.Location = new global::System.Drawing.Point(85, 106);
            this.btnCt.Name = "btnCt";
            this.btnCt.Size = new global::System.Drawing.Size(70, 39);
            this.btnCt.TabIndex = 104;
            this.btnCt.Text = "Threshold";
            this.btnCt.UseVisualStyleBackColor = true;
            this.btnCt.Click += new global::System.EventHandler(this.btnCt_Click);
            // 
            // btnRightBottom
            // 
            this.btnRightBottom.Location = new global::System.Drawing.Point(156, 64);
            this.btnRightBottom.Name = "btnRightBottom";
            this.btnRightBottom.Size = new global::System.Drawing.Size(70, 39);
            this.btnRightBottom.TabIndex = 102;
            this.btnRightBottom.Text = "RB";
            this.btnRightBottom.UseVisualStyleBackColor = true;
            this.btnRightBottom.Click += new global::System.EventHandler(this.btnRightBottom_Click);
            // 
            // btnLeftBottom
            // 
            this.btnLeftBottom.Location = new global::System.Drawing.Point(85, 64);
            this.btnLeftBottom.Name = "btnLeftBottom";
            this.btnLeftBottom.Size = new global::System.Drawing.Size(70, 39);
            this.btnLeftBottom.TabIndex = 101;
            this.btnLeftBottom.Text = "LB";
            this.btnLeftBottom.UseVisualStyleBackColor = true;
            this.btnLeftBottom.Click += new global::System.EventHandler(this.btnLeftBottom_Click);
            // 
            // btnAll
            // 
            this.btnAll.Location = new global::System.Drawing.Point(14, 22);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new global::System.Drawing.Size(70, 39);
            this.btnAll.TabIndex = 100;
            this.btnAll.Text = "Top";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new global::System.EventHandler(this.btnAll_Click);
            // 
            // btnRightTop
            // 
            this.btnRightTop.Location = new global::System.Drawing.Point(156, 22);
            this.btnRightTop.Name = "btnRightTop";
            this.btnRightTop.Size = new global::System.Drawing.Size(70, 39);
            this.btnRightTop.TabIndex = 126;
            this.btnRightTop.Text = "RT";
            this.btnRightTop.UseVisualStyleBackColor = true;
            this.btnRightTop.Click += new global::System.EventHandler(this.btnRightTop_Click);
            // 
            // btnLeftTop
            // 
            this.btnLeftTop.Location = new global::System.Drawing.Point(85, 22);
            this.btnLeftTop.Name = "btnLeftTop";
            this.btnLeftTop.Size = new global::System.Drawing.Size(70, 39);
            this.btnLeftTop.TabIndex = 125;
            this.btnLeftTop.Text = "LT";
            this.btnLeftTop.UseVisualStyleBackColor = true;
            this.btnLeftTop.Click += new global::System.EventHandler(this.btnLeftTop_Click);
            // 
            // lblWaveAvgRB
            // 
            this.lblWaveAvgRB.AutoSize = true;
            this.lblWaveAvgRB.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveAvgRB.Location = new global::System.Drawing.Point(849, 149);
            this.lblWaveAvgRB.Name = "lblWaveAvgRB";
            this.lblWaveAvgRB.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveAvgRB.TabIndex = 134;
            this.lblWaveAvgRB.Text = "0";
            // 
            // lblWaveAvgLB
            // 
            this.lblWaveAvgLB.AutoSize = true;
            this.lblWaveAvgLB.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveAvgLB.Location = new global::System.Drawing.Point(778, 149);
            this.lblWaveAvgLB.Name = "lblWaveAvgLB";
            this.lblWaveAvgLB.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveAvgLB.TabIndex = 133;
            this.lblWaveAvgLB.Text = "0";
            // 
            // lblWaveMaxRB
            // 
            this.lblWaveMaxRB.AutoSize = true;
            this.lblWaveMaxRB.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMaxRB.Location = new global::System.Drawing.Point(849, 132);
            this.lblWaveMaxRB.Name = "lblWaveMaxRB";
            this.lblWaveMaxRB.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMaxRB.TabIndex = 132;
            this.lblWaveMaxRB.Text = "0";
            // 
            // lblWaveMaxLB
            // 
            this.lblWaveMaxLB.AutoSize = true;
            this.lblWaveMaxLB.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMaxLB.Location = new global::System.Drawing.Point(778, 132);
            this.lblWaveMaxLB.Name = "lblWaveMaxLB";
            this.lblWaveMaxLB.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMaxLB.TabIndex = 131;
            this.lblWaveMaxLB.Text = "0";
            // 
            // lblWaveMinRB
            // 
            this.lblWaveMinRB.AutoSize = true;
            this.lblWaveMinRB.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMinRB.Location = new global::System.Drawing.Point(849, 116);
            this.lblWaveMinRB.Name = "lblWaveMinRB";
            this.lblWaveMinRB.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMinRB.TabIndex = 130;
            this.lblWaveMinRB.Text = "0";
            // 
            // lblWaveMinLB
            // 
            this.lblWaveMinLB.AutoSize = true;
            this.lblWaveMinLB.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.lblWaveMinLB.Location = new global::System.Drawing.Point(778, 116);
            this.lblWaveMinLB.Name = "lblWaveMinLB";
            this.lblWaveMinLB.Size = new global::System.Drawing.Size(11, 12);
            this.lblWaveMinLB.TabIndex = 129;
            this.lblWaveMinLB.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label11.Location = new global::System.Drawing.Point(849, 100);
            this.label11.Name = "label11";
            this.label11.Size = new global::System.Drawing.Size(21, 12);
            this.label11.TabIndex = 128;
            this.label11.Text = "RB";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label13.Location = new global::System.Drawing.Point(778, 100);
            this.label13.Name = "label13";
            this.label13.Size = new global::System.Drawing.Size(20, 12);
            this.label13.TabIndex = 127;
            this.label13.Text = "LB";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new global::System.Drawing.Size(61, 4);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new global::System.Drawing.Size(61, 4);
            // 
            // btnAllBottom
            // 
            this.btnAllBottom.Location = new global::System.Drawing.Point(14, 64);
            this.btnAllBottom.Name = "btnAllBottom";
            this.btnAllBottom.Size = new global::System.Drawing.Size(70, 39);
            this.btnAllBottom.TabIndex = 147;
            this.btnAllBottom.Text = "Bottom";
            this.btnAllBottom.UseVisualStyleBackColor = true;
            this.btnAllBottom.Click += new global::System.EventHandler(this.btnAllBottom_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new global::System.Drawing.Point(220, 22);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new global::System.Drawing.Size(101, 32);
            this.btnOpen.TabIndex = 148;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new global::System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new global::System.Drawing.Point(220, 60);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new global::System.Drawing.Size(101, 32);
            this.btnSave.TabIndex = 149;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new global::System.EventHandler(this.btnSave_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // button1
            // 
            this.button1.Location = new global::System.Drawing.Point(220, 98);
            this.button1.Name = "button1";
            this.button1.Size = new global::System.Drawing.Size(101, 32);
            this.button1.TabIndex = 150;
            this.button1.Text = "Default";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new global::System.EventHandler(this.button1_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label24.Location = new global::System.Drawing.Point(12, 211);
            this.label24.Name = "label24";
            this.label24.Size = new global::System.Drawing.Size(23, 12);
            this.label24.TabIndex = 166;
            this.label24.Text = "250";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label25.Location = new global::System.Drawing.Point(12, 261);
            this.label25.Name = "label25";
            this.label25.Size = new global::System.Drawing.Size(23, 12);
            this.label25.TabIndex = 165;
            this.label25.Text = "200";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label26.Location = new global::System.Drawing.Point(12, 311);
            this.label26.Name = "label26";
            this.label26.Size = new global::System.Drawing.Size(23, 12);
            this.label26.TabIndex = 164;
            this.label26.Text = "150";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label27.Location = new global::System.Drawing.Point(12, 361);
            this.label27.Name = "label27";
            this.label27.Size = new global::System.Drawing.Size(23, 12);
            this.label27.TabIndex = 163;
            this.label27.Text = "100";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label28.Location = new global::System.Drawing.Point(12, 411);
            this.label28.Name = "label28";
            this.label28.Size = new global::System.Drawing.Size(17, 12);
            this.label28.TabIndex = 162;
            this.label28.Text = "50";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new global::System.Drawing.Point(459, 84);
            this.label31.Name = "label31";
            this.label31.Size = new global::System.Drawing.Size(53, 12);
            this.label31.TabIndex = 410;
            this.label31.Text = "VBLANK";
            // 
            // numGAIN
            // 
            this.numGAIN.Location = new global::System.Drawing.Point(83, 109);
            this.numGAIN.Maximum = new global::System.Decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numGAIN.Name = "numGAIN";
            this.numGAIN.Size = new global::System.Drawing.Size(44, 21);
            this.numGAIN.TabIndex = 419;
            this.numGAIN.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numGAIN.ValueChanged += new global::System.EventHandler(this.numGAIN_ValueChanged);
            this.numGAIN.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numGAIN_KeyPress);
            // 
            // numEXPO
            // 
            this.numEXPO.Location = new global::System.Drawing.Point(351, 48);
            this.numEXPO.Minimum = new global::System.Decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numEXPO.Name = "numEXPO";
            this.numEXPO.Size = new global::System.Drawing.Size(44, 21);
            this.numEXPO.TabIndex = 420;
            this.numEXPO.Value = new global::System.Decimal(new int[] {
            35,
            0,
            0,
            0});
            this.numEXPO.ValueChanged += new global::System.EventHandler(this.numEXPO_ValueChanged);
            this.numEXPO.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numEXPO_KeyPress);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new global::System.Drawing.Point(83, 79);
            this.label38.Name = "label38";
            this.label38.Size = new global::System.Drawing.Size(37, 24);
            this.label38.TabIndex = 417;
            this.label38.Text = "Gain\r\nSetup";
            this.label38.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            // 
            // numYStart
            // 
            this.numYStart.Location = new global::System.Drawing.Point(144, 109);
            this.numYStart.Maximum = new global::System.Decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.numYStart.Name = "numYStart";
            this.numYStart.Size = new global::System.Drawing.Size(44, 21);
            this.numYStart.TabIndex = 408;
            this.numYStart.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numYStart.ValueChanged += new global::System.EventHandler(this.numYStart_ValueChanged);
            this.numYStart.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numYStart_KeyPress);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new global::System.Drawing.Point(342, 32);
            this.label37.Name = "label37";
            this.label37.Size = new global::System.Drawing.Size(59, 12);
            this.label37.TabIndex = 418;
            this.label37.Text = "Exposure";
            // 
            // numYRESOL
            // 
            this.numYRESOL.Enabled = false;
            this.numYRESOL.Location = new global::System.Drawing.Point(405, 109);
            this.numYRESOL.Maximum = new global::System.Decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numYRESOL.Minimum = new global::System.Decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numYRESOL.Name = "numYRESOL";
            this.numYRESOL.Size = new global::System.Drawing.Size(44, 21);
            this.numYRESOL.TabIndex = 416;
            this.numYRESOL.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numYRESOL.ValueChanged += new global::System.EventHandler(this.numYRESOL_ValueChanged);
            this.numYRESOL.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numYRESOL_KeyPress);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new global::System.Drawing.Point(403, 83);
            this.label35.Name = "label35";
            this.label35.Size = new global::System.Drawing.Size(55, 12);
            this.label35.TabIndex = 414;
            this.label35.Text = "Y_해상도";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new global::System.Drawing.Point(398, 27);
            this.label36.Name = "label36";
            this.label36.Size = new global::System.Drawing.Size(55, 12);
            this.label36.TabIndex = 413;
            this.label36.Text = "X_해상도";
            // 
            // numXRESOL
            // 
            this.numXRESOL.Enabled = false;
            this.numXRESOL.Location = new global::System.Drawing.Point(405, 48);
            this.numXRESOL.Maximum = new global::System.Decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.numXRESOL.Minimum = new global::System.Decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numXRESOL.Name = "numXRESOL";
            this.numXRESOL.Size = new global::System.Drawing.Size(44, 21);
            this.numXRESOL.TabIndex = 415;
            this.numXRESOL.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numXRESOL.ValueChanged += new global::System.EventHandler(this.numXRESOL_ValueChanged);
            this.numXRESOL.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numXRESOL_KeyPress);
            // 
            // numVBLANK
            // 
            this.numVBLANK.Location = new global::System.Drawing.Point(464, 110);
            this.numVBLANK.Name = "numVBLANK";
            this.numVBLANK.Size = new global::System.Drawing.Size(44, 21);
            this.numVBLANK.TabIndex = 412;
            this.numVBLANK.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numVBLANK.ValueChanged += new global::System.EventHandler(this.numVBLANK_ValueChanged);
            this.numVBLANK.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numVBLANK_KeyPress);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new global::System.Drawing.Point(459, 28);
            this.label32.Name = "label32";
            this.label32.Size = new global::System.Drawing.Size(53, 12);
            this.label32.TabIndex = 409;
            this.label32.Text = "HBLANK";
            // 
            // numHBLANK
            // 
            this.numHBLANK.Location = new global::System.Drawing.Point(464, 49);
            this.numHBLANK.Name = "numHBLANK";
            this.numHBLANK.Size = new global::System.Drawing.Size(44, 21);
            this.numHBLANK.TabIndex = 411;
            this.numHBLANK.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numHBLANK.ValueChanged += new global::System.EventHandler(this.numHBLANK_ValueChanged);
            this.numHBLANK.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numHBLANK_KeyPress);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new global::System.Drawing.Point(141, 79);
            this.label30.Name = "label30";
            this.label30.Size = new global::System.Drawing.Size(47, 24);
            this.label30.TabIndex = 406;
            this.label30.Text = "Vertical\r\nMove";
            this.label30.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new global::System.Drawing.Point(135, 22);
            this.label29.Name = "label29";
            this.label29.Size = new global::System.Drawing.Size(61, 24);
            this.label29.TabIndex = 405;
            this.label29.Text = "Horizontal\r\nMove";
            this.label29.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            // 
            // numXStart
            // 
            this.numXStart.Location = new global::System.Drawing.Point(144, 49);
            this.numXStart.Maximum = new global::System.Decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.numXStart.Name = "numXStart";
            this.numXStart.Size = new global::System.Drawing.Size(44, 21);
            this.numXStart.TabIndex = 407;
            this.numXStart.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numXStart.ValueChanged += new global::System.EventHandler(this.numXStart_ValueChanged);
            this.numXStart.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numXStart_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new global::System.Drawing.Point(72, 21);
            this.label5.Name = "label5";
            this.label5.Size = new global::System.Drawing.Size(62, 24);
            this.label5.TabIndex = 421;
            this.label5.Text = "Threshold\r\nRate";
            this.label5.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            // 
            // numCtRate
            // 
            this.numCtRate.Location = new global::System.Drawing.Point(83, 49);
            this.numCtRate.Maximum = new global::System.Decimal(new int[] {
            90,
            0,
            0,
            0});
            this.numCtRate.Minimum = new global::System.Decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numCtRate.Name = "numCtRate";
            this.numCtRate.Size = new global::System.Drawing.Size(44, 21);
            this.numCtRate.TabIndex = 422;
            this.numCtRate.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            this.numCtRate.Value = new global::System.Decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numCtRate.ValueChanged += new global::System.EventHandler(this.numCtRate_ValueChanged);
            this.numCtRate.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numCtRate_KeyPress);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Location = new global::System.Drawing.Point(37, 523);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new global::System.Drawing.Size(715, 100);
            this.pictureBox2.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 423;
            this.pictureBox2.TabStop = false;
            // 
            // checkBoxCameraImageSmall
            // 
            this.checkBoxCameraImageSmall.AutoSize = true;
            this.checkBoxCameraImageSmall.Location = new global::System.Drawing.Point(37, 502);
            this.checkBoxCameraImageSmall.Name = "checkBoxCameraImageSmall";
            this.checkBoxCameraImageSmall.Size = new global::System.Drawing.Size(144, 16);
            this.checkBoxCameraImageSmall.TabIndex = 424;
            this.checkBoxCameraImageSmall.Text = "Show Camera Image";
            this.checkBoxCameraImageSmall.UseVisualStyleBackColor = true;
            this.checkBoxCameraImageSmall.CheckedChanged += new global::System.EventHandler(this.checkBoxCameraImageSmall_CheckedChanged);
            // 
            // checkBoxShowMask
            // 
            this.checkBoxShowMask.AutoSize = true;
            this.checkBoxShowMask.Location = new global::System.Drawing.Point(187, 502);
            this.checkBoxShowMask.Name = "checkBoxShowMask";
            this.checkBoxShowMask.Size = new global::System.Drawing.Size(91, 16);
            this.checkBoxShowMask.TabIndex = 425;
            this.checkBoxShowMask.Text = "Show Mask";
            this.checkBoxShowMask.UseVisualStyleBackColor = true;
            this.checkBoxShowMask.Visible = false;
            this.checkBoxShowMask.CheckedChanged += new global::System.EventHandler(this.checkBoxShowMask_CheckedChanged);
            // 
            // timer2
            // 
            this.timer2.Tick += new global::System.EventHandler(this.timer2_Tick);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numMinimumLevel);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.numAGC);
            this.groupBox3.Controls.Add(this.label31);
            this.groupBox3.Controls.Add(this.numGAIN);
            this.groupBox3.Controls.Add(this.numEXPO);
            this.groupBox3.Controls.Add(this.label38);
            this.groupBox3.Controls.Add(this.numXRESOL);
            this.groupBox3.Controls.Add(this.numCtRate);
            this.groupBox3.Controls.Add(this.numYStart);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label37);
            this.groupBox3.Controls.Add(this.numYRESOL);
            this.groupBox3.Controls.Add(this.label35);
            this.groupBox3.Controls.Add(this.label36);
            this.groupBox3.Controls.Add(this.label29);
            this.groupBox3.Controls.Add(this.numVBLANK);
            this.groupBox3.Controls.Add(this.label32);
            this.groupBox3.Controls.Add(this.numHBLANK);
            this.groupBox3.Controls.Add(this.label30);
            this.groupBox3.Controls.Add(this.numXStart);
            this.groupBox3.Controls.Add(this.btnOpen);
            this.groupBox3.Controls.Add(this.btnSave);
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Location = new global::System.Drawing.Point(769, 484);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new global::System.Drawing.Size(563, 139);
            this.groupBox3.TabIndex = 426;
            this.groupBox3.TabStop = false;
            this.groupBox3.Enter += new global::System.EventHandler(this.groupBox3_Enter);
            // 
            // numMinimumLevel
            // 
            this.numMinimumLevel.Location = new global::System.Drawing.Point(18, 109);
            this.numMinimumLevel.Maximum = new global::System.Decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numMinimumLevel.Name = "numMinimumLevel";
            this.numMinimumLevel.Size = new global::System.Drawing.Size(44, 21);
            this.numMinimumLevel.TabIndex = 426;
            this.numMinimumLevel.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numMinimumLevel.ValueChanged += new global::System.EventHandler(this.numMinimumLevel_ValueChanged);
            this.numMinimumLevel.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.numMinimumLevel_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(9, 70);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(62, 24);
            this.label1.TabIndex = 425;
            this.label1.Text = "Minimum \r\nLevel";
            this.label1.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new global::System.Drawing.Point(336, 85);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(65, 12);
            this.label2.TabIndex = 424;
            this.label2.Text = "AGC(코너)";
            // 
            // numAGC
            // 
            this.numAGC.Location = new global::System.Drawing.Point(351, 110);
            this.numAGC.Maximum = new global::System.Decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numAGC.Minimum = new global::System.Decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAGC.Name = "numAGC";
            this.numAGC.Size = new global::System.Drawing.Size(44, 21);
            this.numAGC.TabIndex = 423;
            this.numAGC.Value = new global::System.Decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numAGC.ValueChanged += new global::System.EventHandler(this.numAGC_ValueChanged);
            // 
            // btnAutoWave
            // 
            this.btnAutoWave.Location = new global::System.Drawing.Point(632, 52);
            this.btnAutoWave.Name = "btnAutoWave";
            this.btnAutoWave.Size = new global::System.Drawing.Size(101, 37);
            this.btnAutoWave.TabIndex = 431;
            this.btnAutoWave.Text = "AutoSetting";
            this.btnAutoWave.UseVisualStyleBackColor = true;
            this.btnAutoWave.Click += new global::System.EventHandler(this.btnAutoWave_Click);
            // 
            // btnTuning
            // 
            this.btnTuning.Location = new global::System.Drawing.Point(740, 53);
            this.btnTuning.Name = "btnTuning";
            this.btnTuning.Size = new global::System.Drawing.Size(101, 37);
            this.btnTuning.TabIndex = 434;
            this.btnTuning.Text = "Tuning";
            this.btnTuning.UseVisualStyleBackColor = true;
            this.btnTuning.Click += new global::System.EventHandler(this.btnTuning_Click);
            // 
            // btnBackup_mem
            // 
            this.btnBackup_mem.Location = new global::System.Drawing.Point(515, 21);
            this.btnBackup_mem.Name = "btnBackup_mem";
            this.btnBackup_mem.Size = new global::System.Drawing.Size(114, 28);
            this.btnBackup_mem.TabIndex = 437;
            this.btnBackup_mem.Text = "백업 메모리 설정";
            this.btnBackup_mem.UseVisualStyleBackColor = true;
            this.btnBackup_mem.Visible = false;
            this.btnBackup_mem.Click += new global::System.EventHandler(this.btnBackup_mem_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.rbSetMenual);
            this.groupBox12.Controls.Add(this.rbSetSemiAuto);
            this.groupBox12.Controls.Add(this.rbSetAuto);
            this.groupBox12.Location = new global::System.Drawing.Point(997, 12);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new global::System.Drawing.Size(120, 91);
            this.groupBox12.TabIndex = 438;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Setting Mode";
            // 
            // rbSetMenual
            // 
            this.rbSetMenual.AutoCheck = false;
            this.rbSetMenual.AutoSize = true;
            this.rbSetMenual.Location = new global::System.Drawing.Point(20, 63);
            this.rbSetMenual.Name = "rbSetMenual";
            this.rbSetMenual.Size = new global::System.Drawing.Size(65, 16);
            this.rbSetMenual.TabIndex = 2;
            this.rbSetMenual.Text = "Manual";
            this.rbSetMenual.UseVisualStyleBackColor = true;
            this.rbSetMenual.Click += new global::System.EventHandler(this.rbSetMode_Click);
            // 
            // rbSetSemiAuto
            // 
            this.rbSetSemiAuto.AutoCheck = false;
            this.rbSetSemiAuto.AutoSize = true;
            this.rbSetSemiAuto.Location = new global::System.Drawing.Point(20, 41);
            this.rbSetSemiAuto.Name = "rbSetSemiAuto";
            this.rbSetSemiAuto.Size = new global::System.Drawing.Size(80, 16);
            this.rbSetSemiAuto.TabIndex = 1;
            this.rbSetSemiAuto.Text = "Semi auto";
            this.rbSetSemiAuto.UseVisualStyleBackColor = true;
            this.rbSetSemiAuto.Click += new global::System.EventHandler(this.rbSetMode_Click);
            // 
            // rbSetAuto
            // 
            this.rbSetAuto.AutoCheck = false;
            this.rbSetAuto.AutoSize = true;
            this.rbSetAuto.Location = new global::System.Drawing.Point(20, 19);
            this.rbSetAuto.Name = "rbSetAuto";
            this.rbSetAuto.Size = new global::System.Drawing.Size(48, 16);
            this.rbSetAuto.TabIndex = 0;
            this.rbSetAuto.Text = "Auto";
            this.rbSetAuto.UseVisualStyleBackColor = true;
            this.rbSetAuto.Click += new global::System.EventHandler(this.rbSetMode_Click);
            // 
            // gbFormMode
            // 
            this.gbFormMode.Controls.Add(this.rbWaveModeCross);
            this.gbFormMode.Controls.Add(this.rbWaveModeWave);
            this.gbFormMode.Location = new global::System.Drawing.Point(997, 120);
            this.gbFormMode.Name = "gbFormMode";
            this.gbFormMode.Size = new global::System.Drawing.Size(120, 74);
            this.gbFormMode.TabIndex = 439;
            this.gbFormMode.TabStop = false;
            this.gbFormMode.Text = "Wave Form Mode";
            // 
            // rbWaveModeCross
            // 
            this.rbWaveModeCross.AutoSize = true;
            this.rbWaveModeCross.Location = new global::System.Drawing.Point(22, 46);
            this.rbWaveModeCross.Name = "rbWaveModeCross";
            this.rbWaveModeCross.Size = new global::System.Drawing.Size(57, 16);
            this.rbWaveModeCross.TabIndex = 1;
            this.rbWaveModeCross.Text = "Cross";
            this.rbWaveModeCross.UseVisualStyleBackColor = true;
            this.rbWaveModeCross.CheckedChanged += new global::System.EventHandler(this.rbWaveModeCross_CheckedChanged);
            this.rbWaveModeCross.Click += new global::System.EventHandler(this.rbWaveMode_Click);
            // 
            // rbWaveModeWave
            // 
            this.rbWaveModeWave.AutoSize = true;
            this.rbWaveModeWave.Checked = true;
            this.rbWaveModeWave.Location = new global::System.Drawing.Point(22, 24);
            this.rbWaveModeWave.Name = "rbWaveModeWave";
            this.rbWaveModeWave.Size = new global::System.Drawing.Size(53, 16);
            this.rbWaveModeWave.TabIndex = 0;
            this.rbWaveModeWave.TabStop = true;
            this.rbWaveModeWave.Text = "Wave";
            this.rbWaveModeWave.UseVisualStyleBackColor = true;
            this.rbWaveModeWave.Click += new global::System.EventHandler(this.rbWaveMode_Click);
            // 
            // btnCam_backup
            // 
            this.btnCam_backup.Location = new global::System.Drawing.Point(514, 52);
            this.btnCam_backup.Name = "btnCam_backup";
            this.btnCam_backup.Size = new global::System.Drawing.Size(115, 28);
            this.btnCam_backup.TabIndex = 444;
            this.btnCam_backup.Text = "Cam Data Backup";
            this.btnCam_backup.UseVisualStyleBackColor = true;
            this.btnCam_backup.Click += new global::System.EventHandler(this.btnCam_backup_Click);
            // 
            // btnCam_Save
            // 
            this.btnCam_Save.Location = new global::System.Drawing.Point(514, 84);
            this.btnCam_Save.Name = "btnCam_Save";
            this.btnCam_Save.Size = new global::System.Drawing.Size(112, 44);
            this.btnCam_Save.TabIndex = 445;
            this.btnCam_Save.Text = "Cam Data Restore";
            this.btnCam_Save.UseVisualStyleBackColor = true;
            this.btnCam_Save.Click += new global::System.EventHandler(this.btnCam_Save_Click);
            // 
            // frmDorrovelCameraSetup
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new global::System.Drawing.Size(1351, 642);
            this.Controls.Add(this.gbFormMode);
            this.Controls.Add(this.groupBox12);
            this.Controls.Add(this.lblWaveMinLT);
            this.Controls.Add(this.btnStopAll);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCam_Save);
            this.Controls.Add(this.lblWaveMinRT);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnTuning);
            this.Controls.Add(this.checkBoxShowMask);
            this.Controls.Add(this.checkBoxCameraImageSmall);
            this.Controls.Add(this.btnAutoWave);
            this.Controls.Add(this.btnCam_backup);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.btnBackup_mem);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.btnAllBottom);
            this.Controls.Add(this.lblWaveAvgRB);
            this.Controls.Add(this.btnRightTop);
            this.Controls.Add(this.lblWaveAvgLB);
            this.Controls.Add(this.btnLeftTop);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtUSB);
            this.Controls.Add(this.btnUSB);
            this.Controls.Add(this.btnSaveNow);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnDf);
            this.Controls.Add(this.lblWaveMaxRB);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.lblWaveMaxLB);
            this.Controls.Add(this.btnFd);
            this.Controls.Add(this.lblWaveMinRB);
            this.Controls.Add(this.lblWaveMinLB);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.btnCt);
            this.Controls.Add(this.btnRightBottom);
            this.Controls.Add(this.lblWaveAvgLT);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.lblWaveAvgRT);
            this.Controls.Add(this.lblWaveMaxLT);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.lblWaveMaxRT);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.btnLeftBottom);
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmDorrovelCameraSetup";
            this.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
            this.Text = "Camera Waveform";
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.frmDorrovelCameraSetup_FormClosing);
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.frmDorrovelCameraSetup_FormClosed);
            this.Load += new global::System.EventHandler(this.frmDorrovelCameraSetup_Load);
            this.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.frmDorrovelCameraSetup_KeyUp);
            this.Resize += new global::System.EventHandler(this.frmDorrovelCameraSetup_Resize);
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.numGAIN)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numEXPO)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numYStart)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numYRESOL)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numXRESOL)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numVBLANK)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numHBLANK)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numXStart)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numCtRate)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.numMinimumLevel)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.numAGC)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.gbFormMode.ResumeLayout(false);
            this.gbFormMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
