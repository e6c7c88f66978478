namespace alneMex
{
    partial class frmMainModeData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainModeData));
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
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSaveNow = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSaveFile = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnReadFile = new System.Windows.Forms.Button();
            this.btnSendAll = new System.Windows.Forms.Button();
            this.btnReadAll = new System.Windows.Forms.Button();
            this.btnDFUModeEntry = new System.Windows.Forms.Button();
            this.btnMiniDataBank = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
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
            this.dataGridView1.Location = new System.Drawing.Point(12, 47);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(653, 502);
            this.dataGridView1.TabIndex = 198;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // ModuleString
            // 
            this.ModuleString.Frozen = true;
            this.ModuleString.HeaderText = "Module String";
            this.ModuleString.Name = "ModuleString";
            this.ModuleString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ModuleString.Width = 80;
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
            this.ModeString.Width = 71;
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.DataValue.DefaultCellStyle = dataGridViewCellStyle1;
            this.DataValue.HeaderText = "Data Value";
            this.DataValue.Name = "DataValue";
            this.DataValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataValue.Width = 65;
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
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(562, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(101, 21);
            this.btnClose.TabIndex = 201;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSaveNow
            // 
            this.btnSaveNow.Location = new System.Drawing.Point(346, 12);
            this.btnSaveNow.Name = "btnSaveNow";
            this.btnSaveNow.Size = new System.Drawing.Size(101, 21);
            this.btnSaveNow.TabIndex = 199;
            this.btnSaveNow.Text = "Flash Write";
            this.btnSaveNow.UseVisualStyleBackColor = true;
            this.btnSaveNow.Click += new System.EventHandler(this.btnSaveNow_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(454, 12);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(101, 21);
            this.btnReset.TabIndex = 200;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSaveFile
            // 
            this.btnSaveFile.Location = new System.Drawing.Point(578, 564);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new System.Drawing.Size(87, 32);
            this.btnSaveFile.TabIndex = 202;
            this.btnSaveFile.Text = "File Save";
            this.btnSaveFile.UseVisualStyleBackColor = true;
            this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnReadFile
            // 
            this.btnReadFile.Location = new System.Drawing.Point(361, 564);
            this.btnReadFile.Name = "btnReadFile";
            this.btnReadFile.Size = new System.Drawing.Size(86, 32);
            this.btnReadFile.TabIndex = 203;
            this.btnReadFile.Text = "File Read";
            this.btnReadFile.UseVisualStyleBackColor = true;
            this.btnReadFile.Click += new System.EventHandler(this.btnReadFile_Click);
            // 
            // btnSendAll
            // 
            this.btnSendAll.Location = new System.Drawing.Point(185, 565);
            this.btnSendAll.Name = "btnSendAll";
            this.btnSendAll.Size = new System.Drawing.Size(105, 31);
            this.btnSendAll.TabIndex = 204;
            this.btnSendAll.Text = "Transmit";
            this.btnSendAll.UseVisualStyleBackColor = true;
            this.btnSendAll.Click += new System.EventHandler(this.btnSendAll_Click);
            // 
            // btnReadAll
            // 
            this.btnReadAll.Location = new System.Drawing.Point(12, 564);
            this.btnReadAll.Name = "btnReadAll";
            this.btnReadAll.Size = new System.Drawing.Size(86, 31);
            this.btnReadAll.TabIndex = 205;
            this.btnReadAll.Text = "Read All";
            this.btnReadAll.UseVisualStyleBackColor = true;
            this.btnReadAll.Click += new System.EventHandler(this.btnReadAll_Click);
            // 
            // btnDFUModeEntry
            // 
            this.btnDFUModeEntry.Location = new System.Drawing.Point(12, 12);
            this.btnDFUModeEntry.Name = "btnDFUModeEntry";
            this.btnDFUModeEntry.Size = new System.Drawing.Size(101, 21);
            this.btnDFUModeEntry.TabIndex = 206;
            this.btnDFUModeEntry.Text = "DFU Mode Entry";
            this.btnDFUModeEntry.UseVisualStyleBackColor = true;
            this.btnDFUModeEntry.Click += new System.EventHandler(this.btnDFUModeEntry_Click);
            // 
            // btnMiniDataBank
            // 
            this.btnMiniDataBank.Location = new System.Drawing.Point(185, 12);
            this.btnMiniDataBank.Name = "btnMiniDataBank";
            this.btnMiniDataBank.Size = new System.Drawing.Size(101, 21);
            this.btnMiniDataBank.TabIndex = 207;
            this.btnMiniDataBank.Text = "Mini Data Bank";
            this.btnMiniDataBank.UseVisualStyleBackColor = true;
            this.btnMiniDataBank.Click += new System.EventHandler(this.btnMiniDataBank_Click);
            // 
            // frmMainModeData
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;            
            this.ClientSize = new System.Drawing.Size(677, 613);
            this.Controls.Add(this.btnMiniDataBank);
            this.Controls.Add(this.btnDFUModeEntry);
            this.Controls.Add(this.btnReadAll);
            this.Controls.Add(this.btnSendAll);
            this.Controls.Add(this.btnReadFile);
            this.Controls.Add(this.btnSaveFile);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSaveNow);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmMainModeData";
            this.Text = "Data Bank";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMainModeData_FormClosed);
            this.Load += new System.EventHandler(this.frmMainModeData_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMainModeData_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSaveNow;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnSaveFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnReadFile;
        private System.Windows.Forms.Button btnSendAll;
        private System.Windows.Forms.Button btnReadAll;
        private System.Windows.Forms.Button btnDFUModeEntry;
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
        private System.Windows.Forms.Button btnMiniDataBank;

        
        
    }
}
