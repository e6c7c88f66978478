/*
 * Shows a small editable grid of device values, requests each row's current value on load, and
 * colours replies into the grid as they arrive on the parent's shared hgUSB link. Each row names a
 * module byte and a mode byte in hex text. Replies are matched back to rows by those two bytes,
 * and the first match gets the value and up to five doubles. Editing DataValue, the buttons and
 * the keys write values through FindData and SetDataUser. The handler is attached in the
 * constructor and removed in FormClosed, and the parent's hgMainModeDataMini slot is cleared there
 * so the parent can open a new instance.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO.Ports;
using System.ComponentModel;
using System.Drawing;

namespace alneMex
{
    /// <summary>
    /// A child window that lives only while frmMain keeps a reference to it in hgMainModeDataMini.
    /// The grid's column order is fixed by InitializeComponent, and the code reads and writes cells
    /// by position: 1 is the module, 3 is the mode, 4 is the value and 5 to 9 are the long-data
    /// doubles.
    /// </summary>
    public class frmMainModeDataMini : Form
    {
        /// <summary>
        /// Designer container, released in Dispose together with the form.
        /// </summary>
        private IContainer components;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn ModuleString;
        private DataGridViewTextBoxColumn ModuleValue;
        private DataGridViewTextBoxColumn ModeString;
        private DataGridViewTextBoxColumn ModeValue;
        private DataGridViewTextBoxColumn DataValue;
        private DataGridViewTextBoxColumn Index0;
        private DataGridViewTextBoxColumn Index1;
        private DataGridViewTextBoxColumn Index2;
        private DataGridViewTextBoxColumn Index3;
        private DataGridViewTextBoxColumn Index4;

        
        private Button btnClose;
        private TextBox txtSerailNumTotal;
        private Button btnSerailNumTotal;
        private Button btnDataInit2;
        private Button btnDataInit1;
        private Button btnDataBackupAll;
        private Button btnSerailNumAutoCam;
        /// <summary>
        /// The owning main form, used to reach hgUSB, the sibling forms driven by the backup
        /// sequence, and the slot cleared on close.
        /// </summary>
        private frmMain hgFrmMain;
        /// <summary>
        /// Taken from the parent rather than created here, so requests, replies and writes share
        /// one link with the rest of the program.
        /// </summary>
        private hgComm hgUSB;

        
        /// <summary>
        /// Disposes the designer container only when called from Dispose(true); base.Dispose then
        /// releases the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        
        /// <summary>
        /// The order of the AddRange array sets the column indexes that the rest of the class
        /// hard-codes, so reordering or inserting a column breaks the module, mode and value
        /// lookups. KeyPreview is set so the form's KeyUp sees Escape, F5 and F6 even while a grid
        /// cell or the text box has focus.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainModeDataMini));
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
            this.txtSerailNumTotal = new System.Windows.Forms.TextBox();
            this.btnSerailNumTotal = new System.Windows.Forms.Button();
            this.btnDataInit2 = new System.Windows.Forms.Button();
            this.btnDataInit1 = new System.Windows.Forms.Button();
            this.btnDataBackupAll = new System.Windows.Forms.Button();
            this.btnSerailNumAutoCam = new System.Windows.Forms.Button();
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
            this.dataGridView1.Location = new System.Drawing.Point(11, 40);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(653, 259);
            this.dataGridView1.TabIndex = 199;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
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
            this.btnClose.Location = new System.Drawing.Point(694, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(101, 21);
            this.btnClose.TabIndex = 202;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtSerailNumTotal
            // 
            this.txtSerailNumTotal.Location = new System.Drawing.Point(398, 13);
            this.txtSerailNumTotal.Name = "txtSerailNumTotal";
            this.txtSerailNumTotal.Size = new System.Drawing.Size(150, 21);
            this.txtSerailNumTotal.TabIndex = 203;
            // 
            // btnSerailNumTotal
            // 
            this.btnSerailNumTotal.Location = new System.Drawing.Point(291, 13);
            this.btnSerailNumTotal.Name = "btnSerailNumTotal";
            this.btnSerailNumTotal.Size = new System.Drawing.Size(101, 21);
            this.btnSerailNumTotal.TabIndex = 204;
            this.btnSerailNumTotal.Text = "Serail Num";
            this.btnSerailNumTotal.UseVisualStyleBackColor = true;
            this.btnSerailNumTotal.Click += new System.EventHandler(this.btnSerailNumTotal_Click);
            // 
            // btnDataInit2
            // 
            this.btnDataInit2.Location = new System.Drawing.Point(119, 12);
            this.btnDataInit2.Name = "btnDataInit2";
            this.btnDataInit2.Size = new System.Drawing.Size(101, 21);
            this.btnDataInit2.TabIndex = 213;
            this.btnDataInit2.Text = "Data Init 2";
            this.btnDataInit2.UseVisualStyleBackColor = true;
            this.btnDataInit2.Click += new System.EventHandler(this.btnDataInit2_Click);
            // 
            // btnDataInit1
            // 
            this.btnDataInit1.Location = new System.Drawing.Point(11, 12);
            this.btnDataInit1.Name = "btnDataInit1";
            this.btnDataInit1.Size = new System.Drawing.Size(101, 21);
            this.btnDataInit1.TabIndex = 212;
            this.btnDataInit1.Text = "Data Init 1";
            this.btnDataInit1.UseVisualStyleBackColor = true;
            this.btnDataInit1.Click += new System.EventHandler(this.btnDataInit1_Click);
            // 
            // btnDataBackupAll
            // 
            this.btnDataBackupAll.Location = new System.Drawing.Point(563, 12);
            this.btnDataBackupAll.Name = "btnDataBackupAll";
            this.btnDataBackupAll.Size = new System.Drawing.Size(125, 21);
            this.btnDataBackupAll.TabIndex = 214;
            this.btnDataBackupAll.Text = "Data Backup All";
            this.btnDataBackupAll.UseVisualStyleBackColor = true;
            this.btnDataBackupAll.Click += new System.EventHandler(this.btnDataBackupAll_Click);
            // 
            // btnSerailNumAutoCam
            // 
            this.btnSerailNumAutoCam.Location = new System.Drawing.Point(694, 49);
            this.btnSerailNumAutoCam.Name = "btnSerailNumAutoCam";
            this.btnSerailNumAutoCam.Size = new System.Drawing.Size(92, 32);
            this.btnSerailNumAutoCam.TabIndex = 215;
            this.btnSerailNumAutoCam.Text = "Serail Num Auto Cam";
            this.btnSerailNumAutoCam.UseVisualStyleBackColor = true;
            this.btnSerailNumAutoCam.Click += new System.EventHandler(this.btnSerailNumAutoCam_Click);
            // 
            // frmMainModeDataMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(829, 311);
            this.Controls.Add(this.btnSerailNumAutoCam);
            this.Controls.Add(this.btnDataBackupAll);
            this.Controls.Add(this.btnDataInit2);
            this.Controls.Add(this.btnDataInit1);
            this.Controls.Add(this.btnSerailNumTotal);
            this.Controls.Add(this.txtSerailNumTotal);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmMainModeDataMini";
            this.Text = "Data Bank Mini";
            this.Load += new System.EventHandler(this.frmMainModeDataMini_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMainModeDataMini_FormClosed);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMainModeDataMini_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
        /// <summary>
        /// Sets one cell's text and colour. When called off the UI thread it posts itself back
        /// through BeginInvoke and returns before the cell changes. Any exception, such as a column
        /// or row outside the grid, is swallowed, so a bad index just leaves the grid unchanged.
        /// </summary>
        private void SetDataGridViewInvoke(DataGridView tb, String str, int column, int row, System.Drawing.Color c)
        {
            try
            {
                if (tb.InvokeRequired == false)
                {
                    tb[column, row].Style.ForeColor = c;
                    tb[column, row].Value = str;
                }
                else
                {
                    //타 Thread에서 요청되는 경우
                    this.BeginInvoke(new SetDataGridViewCallback(SetDataGridViewInvoke),
                        new object[] { tb, str, column, row, c });
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Signature matches SetDataGridViewInvoke so BeginInvoke can re-enter it with the same
        /// argument array.
        /// </summary>
        private delegate void SetDataGridViewCallback(DataGridView tb, String str, int column, int row, System.Drawing.Color c);
        /// <summary>
        /// Writes str into the given column and the five index strings into the next five. With
        /// column 4 that fills DataValue and Index0 to Index4. Only the first cell gets colour c.
        /// Thread marshalling and swallowed exceptions work as in SetDataGridViewInvoke.
        /// </summary>
        private void SetDataGridViewWithIndexInvoke(DataGridView tb, String str, String index0, String index1, String index2, String index3, String index4, 
                                            int column, int row, System.Drawing.Color c)
        {
            try
            {
                if (tb.InvokeRequired == false)
                {
                    tb[column, row].Style.ForeColor = c;
                    tb[column, row].Value = str;
                    tb[column + 1, row].Value = index0;
                    tb[column + 2, row].Value = index1;
                    tb[column + 3, row].Value = index2;
                    tb[column + 4, row].Value = index3;
                    tb[column + 5, row].Value = index4;
                }
                else
                {
                    //타 Thread에서 요청되는 경우
                    this.BeginInvoke(new SetDataGridViewWithIndexCallback(SetDataGridViewWithIndexInvoke),
                        new object[] { tb, str, index0, index1, index2, index3, index4, column, row, c });
                }
            }
            catch (Exception)
            {
            }
        }
        private delegate void SetDataGridViewWithIndexCallback(DataGridView tb, String str, String index0, String index1, String index2, String index3, String index4,
                                                        int column, int row, System.Drawing.Color c);

        /// <summary>
        /// pParent must be a frmMain, or the cast throws. The handler added here, once the grid
        /// exists, runs for every reply on the shared hgUSB, so FormClosed must remove it.
        /// </summary>
        public frmMainModeDataMini(Form pParent)
        {
            hgFrmMain = (frmMain)pParent;
            // The link object belongs to the parent, so it outlives this form, which is why the
            // subscription below must be undone on close.
            hgUSB = hgFrmMain.hgUSB;

            InitializeComponent();
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);

            
        }

        

        
        /// <summary>
        /// Uses NumberStyles.Number in the current culture, which allows a sign, thousands
        /// separators and a decimal point, with the exponent that Double.ToString gives very large
        /// or very small values. Null or unparsable text returns false.
        /// </summary>
        private bool IsDoubleValue(String value)
        {
            bool ret = false;
            try
            {
                double.Parse(value, NumberStyles.Number | NumberStyles.AllowExponent);

                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 입력된 Byte스트링을 Hex형으로 변환하여 돌려준다. (16->"0x10", 255->"0xFF")
        /// </summary>
        /// <param name="x">Byte</param>
        /// <returns>"0xFF" 형식의 스트링</returns>
        private static String Byte2Hex(byte x)
        {
            // Uppercase hex padded to two digits, so 5 becomes "05" and then "0x05".
            return ("0x" + (x.ToString("X").PadLeft(2, '0')));
        }

        /// <summary>
        /// 입력된 Hex스트링을 unsigned Byte형으로 변환하여 돌려준다. ("0x10"->16, "0xFF"->255)
        /// </summary>
        /// <param name="x">Hex스트링</param>
        /// <returns>byte</returns>
        private static byte Hex2Byte(String x)
        {
            // Every occurrence of the prefix is removed in either case, so "0xF5" becomes "F5",
            // which parses to 245. Text that is not hex throws FormatException. More than two
            // significant hex digits throws OverflowException.
            x = x.Replace("0x", "");
            x = x.Replace("0X", "");
            return (byte.Parse(x, NumberStyles.HexNumber));
        }



     

   


        /// <summary>
        /// Builds six rows: two for module 0xF0 (modes 0x9E and 0x41) and one per camera module
        /// 0xF5 to 0xF8, all with mode 0x41. The rows must exist before SendAllRequests, because it
        /// walks the grid to decide what to request.
        /// </summary>
        private void frmMainModeDataMini_Load(object sender, EventArgs e)
        {
            String[] sModule = new String[4];
            String[] sAddr = new String[4];

            // DataValue starts empty and is filled when the matching reply reaches
            // IncommingDataHandler.
            dataGridView1.Rows.Add("Main", "0xF0", "Touch Size 제한", "0x9E", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Serial Number", "0x41", "");

            sModule[0] = "Cam 0 (Top Left)";
            sModule[1] = "Cam 1 (Top Right)";
            sModule[2] = "Cam 2 (Bottom Left)";
            sModule[3] = "Cam 3 (Bottom Right)";

            sAddr[0] = "0xF5";
            sAddr[1] = "0xF6";
            sAddr[2] = "0xF7";
            sAddr[3] = "0xF8";

            // sModule and sAddr are parallel arrays: index i gives both the camera label and its
            // module byte.
            for (ushort i = 0; i < 4; i++)
                dataGridView1.Rows.Add(sModule[i], sAddr[i], "Serial Number", "0x41", "");

            SendAllRequests();
        }

        /// <summary>
        /// Sends one request per row, using the row's hex module and mode text. Results do not come
        /// back here; they arrive later through IncommingDataHandler.
        /// </summary>
        private void SendAllRequests()
        {
            int index;
            int rowcount = dataGridView1.RowCount;
            byte Module, Mode;

            // rowcount - 1 skips the grid's trailing new-row placeholder, whose cells hold no
            // value.
            for (index = 0; index < rowcount - 1; index++)
            {
                try
                {
                    // Pumps pending window messages between sends, so replies posted with
                    // BeginInvoke can be drawn while the loop is still running.
                    Application.DoEvents();
                    Module = Hex2Byte(dataGridView1[1, index].Value.ToString());
                    Mode = Hex2Byte(dataGridView1[3, index].Value.ToString());
                    hgUSB.SendRequest(Module, Mode);
                    Thread.Sleep(1);
                    Application.DoEvents();
                }
                catch (ArgumentOutOfRangeException e)
                {
                    Console.WriteLine("Error: {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Subscribed to hgUSB.OnDataReceived for the life of the form. It finds the row for the
        /// reply's module and mode and writes Data into column 4. If LongDataUsed is set, it
        /// decodes up to five doubles into columns 5 to 9.
        /// </summary>
        private void IncommingDataHandler(object sender, hgData e)
        {
            int index;
            // A reply raised on another thread is handed to the UI thread before the grid is read.
            if (dataGridView1.InvokeRequired)
            {
                this.BeginInvoke(new DataReceivedEventHandler(IncommingDataHandler), new object[] { sender, e });
                return;
            }
            int rowcount = dataGridView1.RowCount;

            // Same bound as in SendAllRequests, so the placeholder row is never parsed. Only the
            // first row whose module and mode match the reply is updated, because of the break
            // below. A row the user added without a hex module and mode matches no reply.
            for (index = 0; index < rowcount - 1; index++)
            {
                byte Module, Mode;
                try
                {
                    Module = Hex2Byte(dataGridView1[1, index].Value.ToString());
                    Mode = Hex2Byte(dataGridView1[3, index].Value.ToString());
                }
                catch (Exception)
                {
                    continue;
                }

                if (e.Mode == Mode && e.Module == Module)
                {
                    // Green means a value was received, blue means a request is still outstanding,
                    // and any other status is shown red, so the cell colour tracks the state of
                    // the last reply.
                    Color c;
                    if (e.Status == DataStatusType.Received)
                        c = Color.Green;
                    else
                        if (e.Status == DataStatusType.RequestSent)
                            c = Color.Blue;
                        else
                            c = Color.Red;

                    // This handler already runs on the UI thread at this point, so the helper
                    // writes the cell directly instead of posting it.
                    SetDataGridViewInvoke(dataGridView1, e.Data.ToString(), 4, index, c);

                    // Each double takes 8 bytes of LongData, decoded in the machine's byte order.
                    // For example, with LongDataLen 20, column 5 gets bytes 0 to 7, column 6 gets
                    // bytes 8 to 15, and columns 7 to 9 show "0.0" because 24, 32 and 40 bytes are
                    // not available.
                    if (e.LongDataUsed == true)
                    {
                        if (e.LongDataLen >= 8)
                        {
                            double d1 = BitConverter.ToDouble(e.LongData, 0);
                            SetDataGridViewInvoke(dataGridView1, d1.ToString(), 5, index, c);
                        }
                        else
                            SetDataGridViewInvoke(dataGridView1, "0.0", 5, index, c);
                        if (e.LongDataLen >= 16)
                        {
                            double d1 = BitConverter.ToDouble(e.LongData, 8);
                            SetDataGridViewInvoke(dataGridView1, d1.ToString(), 6, index, c);
                        }
                        else
                            SetDataGridViewInvoke(dataGridView1, "0.0", 6, index, c);
                        if (e.LongDataLen >= 24)
                        {
                            double d1 = BitConverter.ToDouble(e.LongData, 16);
                            SetDataGridViewInvoke(dataGridView1, d1.ToString(), 7, index, c);
                        }
                        else
                            SetDataGridViewInvoke(dataGridView1, "0.0", 7, index, c);

                        if (e.LongDataLen >= 32)
                        {
                            double d1 = BitConverter.ToDouble(e.LongData, 24);
                            SetDataGridViewInvoke(dataGridView1, d1.ToString(), 8, index, c);
                        }
                        else
                            SetDataGridViewInvoke(dataGridView1, "0.0", 8, index, c);

                        if (e.LongDataLen >= 40)
                        {
                            double d1 = BitConverter.ToDouble(e.LongData, 32);
                            SetDataGridViewInvoke(dataGridView1, d1.ToString(), 9, index, c);
                        }
                        else
                            SetDataGridViewInvoke(dataGridView1, "0.0", 9, index, c);
                        
                    }
                    // Stops after the first matching row, so a duplicate module and mode pair
                    // further down is never updated.
                    break;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Parses the text box with Double.TryParse in the current culture. Text that does not
        /// parse writes nothing. Otherwise the same number goes to mode 0x41 on MAIN and on each of
        /// CAM_0 to CAM_3.
        /// </summary>
        private void btnSerailNumTotal_Click(object sender, EventArgs e)
        {
            try
            {
                hgData d1;
                String sTxt = txtSerailNumTotal.Text;

                double vv;
                if (Double.TryParse(sTxt, out vv))
                {
                    // SerailNumTotal
                    d1 = hgUSB.FindData(hgComm.MAIN, 0x41); d1.SetDataUser(vv);
                    d1 = hgUSB.FindData(hgComm.CAM_0, 0x41); d1.SetDataUser(vv);
                    d1 = hgUSB.FindData(hgComm.CAM_1, 0x41); d1.SetDataUser(vv);
                    d1 = hgUSB.FindData(hgComm.CAM_2, 0x41); d1.SetDataUser(vv);
                    d1 = hgUSB.FindData(hgComm.CAM_3, 0x41); d1.SetDataUser(vv);

                }
                
            }
            catch (Exception)
            {

            }
        }



        /// <summary>
        /// Removing a new delegate works because delegates on the same target and method compare
        /// equal. Without this, the shared link would keep calling into a closed form.
        /// </summary>
        private void frmMainModeDataMini_FormClosed(object sender, FormClosedEventArgs e)
        {
            hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
            // Clears the parent's reference so the parent can build a fresh instance next time.
            hgFrmMain.hgMainModeDataMini = null;
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Marks the cell red while it is being edited; the next matching reply recolours it green
        /// or blue.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dataGridView1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Red;
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits in DataValue (column 4) are sent to the device. They are sent only if the
            // text passes the same parse used below, and only from a row with module and mode.
            if (e.ColumnIndex == 4)
            {
                if (dataGridView1[1, e.RowIndex].Value == null || dataGridView1[3, e.RowIndex].Value == null) return;
                byte Module = Hex2Byte(dataGridView1[1, e.RowIndex].Value.ToString());
                byte Mode = Hex2Byte(dataGridView1[3, e.RowIndex].Value.ToString());
                if (IsDoubleValue(dataGridView1[4, e.RowIndex].Value.ToString()))
                {
                    hgData d1 = hgUSB.FindData(Module, Mode);
                    // Uses the same number styles as IsDoubleValue, so this parse cannot fail once
                    // the check above has passed.
                    d1.SetDataUser(Double.Parse(dataGridView1[4, e.RowIndex].Value.ToString(), NumberStyles.Number | NumberStyles.AllowExponent));
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then writes 9 to MAIN_EVENT mode 0x16. btnDataInit2 writes 3 to
        /// the same item without asking.
        /// </summary>
        private void btnDataInit1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to go into Data Initialize Mode? ", "DFU Mode?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Data Initialize
                hgData d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x16);
                d1.SetDataUser(9);
            }
        }

        private void btnDataInit2_Click(object sender, EventArgs e)
        {
            // Factory Initialize, Erase All Except I2C Address
            hgData d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x16);
            d1.SetDataUser(3);

        }

        private void frmMainModeDataMini_KeyUp(object sender, KeyEventArgs e)
        {
            KeyProcess(e);
        }

        /// <summary>
        /// Escape offers a 0x12 write when NeedToWriteFlash is set, then closes whatever the
        /// answer. F5 writes 0x12 without asking. F6 makes the same offer as Escape and then always
        /// writes 0x10. Other keys do nothing, and exceptions are swallowed.
        /// </summary>
        private void KeyProcess(KeyEventArgs e)
        {
            try
            {
                hgData d1;
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        // The prompt only appears when the link reports unsaved changes; otherwise
                        // Escape just closes.
                        if (this.hgUSB.NeedToWriteFlash == true)
                            if (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? ", "Write Flash?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12); d1.SetDataUser(0);
                            }
                        Close();
                        break;
                    case Keys.F5:
                        d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12); d1.SetDataUser(0);
                        break;
                    case Keys.F6:
                        if (this.hgUSB.NeedToWriteFlash == true)
                            if (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? ", "Write Flash?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12); d1.SetDataUser(0);
                            }
                        // Sent after the optional 0x12 write, the same order that steps 4 and 5 of
                        // btnDataBackupAll use.
                        d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x10); d1.SetDataUser(0);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs seven steps, each behind its own Yes/No prompt. Answering No skips only that step,
        /// not the rest. Steps 1 to 3 all do the same thing with a sibling form: create it if the
        /// parent has none, show and activate it, wait 100 ms, call its save or init handler with
        /// null arguments, then close it. Any exception ends the sequence with a single error box.
        /// </summary>
        private void btnDataBackupAll_Click(object sender, EventArgs e)
        {
            hgData d1;

            try
            {
                String sMsg = "Data Backup All, 7 Step";

                //1. DataBank All Backup
                if (MessageBox.Show("1. DataBank Backup", sMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {


                    // Reuses an open data form if the parent already has one; otherwise creates
                    // one and stores it in the parent's slot.
                    if (hgFrmMain.hgMainModeData == null)
                        hgFrmMain.hgMainModeData = new frmMainModeData(hgFrmMain);

                    hgFrmMain.hgMainModeData.Show();
                    hgFrmMain.hgMainModeData.Activate();

                    // Sleep blocks this UI thread for 100 ms without pumping messages, so the
                    // shown form may not have painted before its handler runs.
                    Thread.Sleep(100);

                    // Called directly with null sender and args, so the handler must not depend on
                    // those parameters.
                    hgFrmMain.hgMainModeData.btnSaveFile_Click(null, null);

                    hgFrmMain.hgMainModeData.Close();

                }

                //2. Waveform Table Backup
                if (MessageBox.Show("2. Waveform Backup", sMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    // bIsDorrovel picks which camera form saves the waveform table.
                    if (hgFrmMain.bIsDorrovel == true)
                    {
                        if (hgFrmMain.hgFrmDorrovelCameraSetup == null)
                            hgFrmMain.hgFrmDorrovelCameraSetup = new frmDorrovelCameraSetup(hgFrmMain);


                        // The check follows a creation just above, so in practice only the first
                        // branch runs unless the constructor throws, which goes to the catch.
                        if (hgFrmMain.hgFrmDorrovelCameraSetup != null)
                        {
                            hgFrmMain.hgFrmDorrovelCameraSetup.Show();
                            hgFrmMain.hgFrmDorrovelCameraSetup.Activate();

                            Thread.Sleep(100);

                            hgFrmMain.hgFrmDorrovelCameraSetup.btnSave_Click(null, null);

                            hgFrmMain.hgFrmDorrovelCameraSetup.Close();
                        }
                        else
                        {
                            MessageBox.Show("2. Waveform Backup", "Error");
                            return;
                        }
                    }
                    else
                    {

                        if (hgFrmMain.hgFrmCameraGraphMinMax == null)
                            hgFrmMain.hgFrmCameraGraphMinMax = new frmCameraGraphMinMax(hgFrmMain);


                        if (hgFrmMain.hgFrmCameraGraphMinMax != null)
                        {
                            hgFrmMain.hgFrmCameraGraphMinMax.Show();
                            hgFrmMain.hgFrmCameraGraphMinMax.Activate();

                            Thread.Sleep(100);

                            hgFrmMain.hgFrmCameraGraphMinMax.btnSave_Click(null, null);

                            hgFrmMain.hgFrmCameraGraphMinMax.Close();
                        }
                        else
                        {
                            MessageBox.Show("2. Waveform Backup", "Error");
                            return;
                        }
                    }
                }

                //3. Factory Initialize
                if (MessageBox.Show("3. Factory Initialize", sMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (hgFrmMain.hgInstallerConfig == null)
                        hgFrmMain.hgInstallerConfig = new frmInstallerConfig(hgFrmMain);

                    if (hgFrmMain.hgInstallerConfig != null)
                    {
                        hgFrmMain.hgInstallerConfig.Show();
                        hgFrmMain.hgInstallerConfig.Activate();

                        Thread.Sleep(100);

                        hgFrmMain.hgInstallerConfig.btnFactoryInit_Click(null, null);

                        hgFrmMain.hgInstallerConfig.Close();
                    }
                    else
                    {
                        MessageBox.Show("3. Factory Initialize", "Error");
                        return;
                    }
                }

                //4. Flash용 Data write
                if (MessageBox.Show("4. Flash Write", sMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12); 
                    d1.SetDataUser(0);
                }


                //5. Reset
                if (MessageBox.Show("5. Reset", sMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    d1 = hgUSB.FindData(hgComm.MAIN_EVENT, 0x10); 
                    d1.SetDataUser(0);
                }

                //6. System Check
                if (MessageBox.Show("6. System Check", sMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    if (hgFrmMain != null)
                    {
                        // Runs the parent's own button handler in place of a click on it.
                        hgFrmMain.button2_Click(null, null);
                    }
                    else
                    {
                        MessageBox.Show("6. System Check", "Error");
                        return;
                    }
                }

                //7. 최종 종료 
                if (MessageBox.Show("7. Close", sMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Close();
                }

            }
            catch (Exception)
            {
                MessageBox.Show("Error : btnDataBackupAll_Click");
            }
        }

        /// <summary>
        /// The main module gets the number as typed. Each camera gets the trimmed text with a digit
        /// appended, 1 for CAM_0 through 4 for CAM_3. For example, "1234" sends 1234 to MAIN and
        /// 12341, 12342, 12343 and 12344 to the cameras. With "12.5", CAM_0 gets 12.51.
        /// </summary>
        private void btnSerailNumAutoCam_Click(object sender, EventArgs e)
        {
            try
            {
                hgData d1;
                String sTxt = txtSerailNumTotal.Text;

                double vv;
                if (Double.TryParse(sTxt, out vv))
                {
                    // SerailNumTotal
                    d1 = hgUSB.FindData(hgComm.MAIN, 0x41); d1.SetDataUser(vv);

                }

                // Each camera parse is independent of the one above. Empty text skips MAIN, but ""
                // + "1" still parses, so the cameras receive 1 to 4.
                if (Double.TryParse(sTxt.Trim() + "1", out vv))
                {
                    d1 = hgUSB.FindData(hgComm.CAM_0, 0x41); d1.SetDataUser(vv);
                }

                if (Double.TryParse(sTxt.Trim() + "2", out vv))
                {
                    d1 = hgUSB.FindData(hgComm.CAM_1, 0x41); d1.SetDataUser(vv);
                }

                if (Double.TryParse(sTxt.Trim() + "3", out vv))
                {
                    d1 = hgUSB.FindData(hgComm.CAM_2, 0x41); d1.SetDataUser(vv);
                }

                if (Double.TryParse(sTxt.Trim() + "4", out vv))
                {
                    d1 = hgUSB.FindData(hgComm.CAM_3, 0x41); d1.SetDataUser(vv);
                }

            }
            catch (Exception)
            {

            }
        }

    }
}
