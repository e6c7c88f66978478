/*
 * Runs a firmware and bootloader upgrade of a USB controller from a dialog, with an optional
 * backup of device parameters before it and a restore after it. timer1_Tick walks m_CurrentState
 * through steps 0 to 8 and sends commands over the shared hgUSB link, while IncommingDataHandler
 * turns each acknowledge into the next transfer sub-state in m_iState and sends the data frames
 * itself. The image comes from an .MCM file whose name carries the model and version; it is split
 * into firmware and boot parts, each checked by CRC16. The parameters are the rows of
 * dataGridView1: they are read three times, saved to a .dat file and written back three times.
 * When the window closes mid-upgrade, its state goes into a resume file that the next Load reads,
 * and the image is reopened by its saved name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.IO;

namespace alneMex
{
    /// <summary>
    /// Needs a frmMain as parent, because the constructor casts to it and takes its hgUSB. While
    /// open, the form receives every record hgUSB raises. On closing it clears the main form's
    /// hgMainFwUpgrade reference, so the main form can tell that no upgrade window is open.
    /// </summary>
    public class frmMainFwUpgrade : System.Windows.Forms.Form
    {
        public bool bIs4Cams = false;
        public int Cam_Max = 0;
        /// <summary>
        /// Owner form. It supplies hgUSB, the usb object whose presence check RetryLastCommand
        /// calls, and the hgMainFwUpgrade reference that FormClosing clears.
        /// </summary>
        private frmMain hgFrmMain;
        /// <summary>
        /// Shared device link. IncommingDataHandler is attached to its OnDataReceived in the
        /// constructor and removed in FormClosing, so replies stop reaching this window once it
        /// closes.
        /// </summary>
        private hgComm hgUSB;

        private bool m_bFirstCheck = true;
        /// <summary>
        /// Module byte addressed by every upgrade command (ready, prepare, start, data and end) and
        /// so by every retry of them. It is saved and restored with the resume file, so a resumed
        /// run keeps talking to the same module.
        /// </summary>
        private byte m_Module = hgComm.MAIN_EVENT;

        /// <summary>
        /// Sub-state of the transfer in steps 3 and 5; GetStateStr names its values.
        /// </summary>
        private int m_iState = 0; // Transmit Step
        /// <summary>
        /// Sub-state that was current before the last ChangeState call. The timeout message names
        /// it through GetStateStr, because at that point m_iState itself is always the wait value
        /// 7.
        /// </summary>
        private int m_iStatePrev = 0; // Transmit Step

        /// <summary>
        /// Path of the chosen image. Its name, and not only its content, carries the model and
        /// version that VerifyModel and both loaders parse, so it must keep the Model_0xVersion.MCM
        /// form. It is kept in the resume file and reopened by AfterReconnectUSB.
        /// </summary>
        public string m_FirmwareFileName = "";

        // Variables For Transmitting & Receiving Data
        private byte[] m_Buffer;
        /// <summary>
        /// m_Buffer and m_BufSize name the image being sent and its length. Steps 3 and 5 point
        /// them at the firmware or boot image on every tick, and SendDataFrame compares m_Buffer
        /// with m_FwBuffer by reference to pick the data mode.
        /// </summary>
        private int m_BufSize;
        /// <summary>
        /// Set at the start of FormClosing. WaitForReceiving and both image walks stop on it, and
        /// WaitForReceiving then leaves the timer off instead of switching it back on.
        /// </summary>
        private bool bIsClosing = false;
        /// <summary>
        /// Copy of the last upgrade command in the 65-byte layout that PushCommand builds.
        /// RetryLastCommand resends it while a reply is awaited, and it survives in the resume file
        /// so a restored wait can still retry.
        /// </summary>
        private byte[] m_LastCmdBlock = null;
        /// <summary>
        /// Full path of the last parameter file saved by btnSaveFile_Click. Step 7 reloads the
        /// device values from it, and step 2 takes null after a save attempt as a failed save.
        /// </summary>
        public string BackupDataFileName = null;
        /// <summary>
        /// True once a version reply (mode 0x40) has been handled. SendModuleVersion clears it, and
        /// the idle and reset-wait steps keep polling until the handler sets it again.
        /// </summary>
        private bool MainModuleVersionReceived = false;

        /// <summary>
        /// Each image buffer is paired with its length and CRC16. The loaders fill all three, and a
        /// length of zero means no image. Only the firmware triple goes into the resume file; the
        /// boot image does not.
        /// </summary>
        public byte[] m_BootBuffer = null;
        public ushort m_BootCRC = 0;
        public int m_BootFileLength = 0;
        public byte[] m_FwBuffer = null;
        public ushort m_FwCRC = 0;
        public int m_FwFileLength = 0;
        /// <summary>
        /// Number of data frames sent for the current image. Each frame carries it in its first two
        /// bytes, it wraps as a ushort, and the END command reports the final count.
        /// </summary>
        public ushort m_FrameCount = 0;
        /// <summary>
        /// Read position in m_Buffer. A data acknowledge compares it with m_BufSize to choose
        /// between sending the next frame and moving to the END sub-state.
        /// </summary>
        public int m_BufferOffset = 0;
        /// <summary>
        /// m_VendorId, m_CpuType, m_DtuType and m_Version fill the prepare command's header. The
        /// three byte fields are widened to short and only their low byte is sent, so 0xFF stays
        /// 0xFF.
        /// </summary>
        public byte m_VendorId;
        public byte m_CpuType;
        public byte m_DtuType = 0xFF;
        public ushort m_Version = 0x0100;

        /// <summary>
        /// Upgrade step 0..8 that timer1_Tick switches on: 0 is idle and 1..8 match lbl1..lbl8. It
        /// is normally set through ChangeStep.
        /// </summary>
        private int m_CurrentState = 0;
        /// <summary>
        /// Model code from the last mode 0x42 reply. It stays 0 until one arrives, and ModelStr(0)
        /// gives "Unknown", so VerifyModel refuses a file named by model name before a model reply
        /// is in.
        /// </summary>
        private int m_iModel = 0;
        /// <summary>
        /// Version from the last mode 0x40 reply. It is shown on lblVersion as eight hex digits and
        /// is kept in the resume file.
        /// </summary>
        private int m_iVersion = 0;

        private DateTime LastReceivedTime;
        /// <summary>
        /// Module and mode of the most recent record of any status. WaitForReceiving polls only
        /// these two values, so a record for another module or mode ends no wait.
        /// </summary>
        private byte LastReceivedMode;
        private byte LastReceivedModule;
        /// <summary>
        /// Tick counter shared by the wait sub-state, which retries every 40 ticks and aborts at
        /// 200, and by the reset-wait steps, which draw it on progressStep modulo 100 or 40.
        /// </summary>
        private UInt32 WaitCount = 0;

        /// <summary>
        /// b_TransmitStarted, b_TransmitEnded and i_TransmitCount pace the three read passes of
        /// step 2 and the three write passes of step 7 across timer ticks.
        /// </summary>
        private bool b_TransmitStarted;
        private bool b_TransmitEnded;
        private int i_TransmitCount;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnUpgrade;
        private System.Windows.Forms.ProgressBar progressTotal;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbl3;
        private System.Windows.Forms.Label lbl2;
        private System.Windows.Forms.Label lbl1;
        private System.Windows.Forms.TextBox txtHistory;
        /// <summary>
        /// Its 200 ms interval, set in InitializeComponent, turns WaitCount into time: 40 ticks are
        /// about 8 s and 200 ticks about 40 s.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbl4;
        private System.Windows.Forms.ProgressBar progressStep;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lblTargetVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbl5;
        private System.Windows.Forms.Label lbl6;
        private System.Windows.Forms.Label lbl7;
        private System.Windows.Forms.Label lbl8;
        private System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private CheckBox cbCamParameterBackup;
        private Button btnSaveFile;
        /// <summary>
        /// Columns 1 and 3 hold the module and mode as hex text, column 4 holds the value, and
        /// columns 5 to 9 hold up to five doubles from long data. The row order sets the order of
        /// every read and write pass.
        /// </summary>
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
        private Button btnSendAll;
        private Button btnReadFile;
        private OpenFileDialog openFileDialog2;
        private Button btnDefault;

        /// <summary>
        /// Formats a byte as 0x followed by two upper-case hex digits: 5 gives "0x05" and 240 gives
        /// "0xF0".
        /// </summary>
        private string Byte2Hex(byte x)
        {
            return "0x" + x.ToString("X").PadLeft(2, '0');
        }

        /// <summary>
        /// Parses the grid's hex text with either prefix case, so both "0xC6" and "0XC6" give 198.
        /// Text that is not hex throws FormatException and values above FF throw OverflowException;
        /// neither is caught here.
        /// </summary>
        private byte Hex2Byte(string x)
        {
            x = x.Replace("0x", "");
            x = x.Replace("0X", "");
            return byte.Parse(x, System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Tests whether a grid value parses as a double in the current culture. Empty text, as in
        /// a row never read, gives false, so btnSendAll_Click marks such a row instead of sending
        /// it.
        /// </summary>
        private bool IsDoubleValue(string value)
        {
            bool ret = false;
            try
            {
                double.Parse(value, System.Globalization.NumberStyles.Float);
                ret = true;
            }
            catch (Exception) { }

            return ret;
        }

        /// <summary>
        /// Keeps the previous sub-state for timeout messages. The timer's commands enter the wait
        /// sub-state 7 before they are sent: the reply can move m_iState on from the report thread
        /// before the tick's next line runs.
        /// </summary>
        private void ChangeState(int state)
        {
            m_iStatePrev = m_iState;
            m_iState = state;
        }

        /// <summary>
        /// Resends the stored command through the byte-array SendData overload, then asks the main
        /// form's usb object to check that the device is present. Any exception is swallowed, so a
        /// failed retry never ends the tick that called it.
        /// </summary>
        private void RetryLastCommand()
        {
            try
            {
                if (m_LastCmdBlock != null)
                {
                    hgUSB.SendData(m_LastCmdBlock);
                }
                hgFrmMain.usb.CheckDevicePresent();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the 65-byte copy of a data command kept for retries. Byte 0 is zero, followed by
        /// the module, mode and direction, the two bytes of DataTotalSize in BitConverter order,
        /// the packet index and eight data bytes at 7..14. Data must hold at least eight bytes even
        /// for shorter commands. Every caller passes eight or more, so a 4-byte END still copies
        /// all eight.
        /// </summary>
        private void PushCommand(byte Module, byte Mode, byte Direction, ushort DataTotalSize, byte PacketIndex, byte[] Data)
        {
            // The block is allocated on first use and then reused. The clear below keeps bytes of
            // a longer previous command out of a shorter one.
            if (m_LastCmdBlock == null)
            {
                m_LastCmdBlock = new byte[65];
            }
            Array.Clear(m_LastCmdBlock, 0, m_LastCmdBlock.Length);

            byte[] Bytes = System.BitConverter.GetBytes(DataTotalSize);
            m_LastCmdBlock[0] = 0x00;
            m_LastCmdBlock[1] = Module;
            m_LastCmdBlock[2] = Mode;
            m_LastCmdBlock[3] = Direction;
            m_LastCmdBlock[4] = Bytes[0];
            m_LastCmdBlock[5] = Bytes[1];
            m_LastCmdBlock[6] = PacketIndex;
            m_LastCmdBlock[7] = Data[0];
            m_LastCmdBlock[8] = Data[1];
            m_LastCmdBlock[9] = Data[2];
            m_LastCmdBlock[10] = Data[3];
            m_LastCmdBlock[11] = Data[4];
            m_LastCmdBlock[12] = Data[5];
            m_LastCmdBlock[13] = Data[6];
            m_LastCmdBlock[14] = Data[7];

            // Above 8, the remaining DataTotalSize - 8 bytes follow from Data[8]. A full data
            // frame of 58 copies 50 bytes into [15..64], which fills the block exactly. A larger
            // size would make BlockCopy throw.
            if (DataTotalSize > 8)
            {
                Buffer.BlockCopy(Data, 8, m_LastCmdBlock, 15, DataTotalSize - 8);
            }
        }

        /// <summary>
        /// Stores a request-style block for retries: direction 1, size 8, packet index 0 and every
        /// data byte zero. Byte 0 stays zero from the clear.
        /// </summary>
        private void PushCommand(byte Module, byte Mode)
        {
            if (m_LastCmdBlock == null)
            {
                m_LastCmdBlock = new byte[65];
            }
            Array.Clear(m_LastCmdBlock, 0, m_LastCmdBlock.Length);

            m_LastCmdBlock[1] = Module;
            m_LastCmdBlock[2] = Mode;
            m_LastCmdBlock[3] = 0x01;
            m_LastCmdBlock[4] = 8;
            m_LastCmdBlock[5] = 0;
            m_LastCmdBlock[6] = 0;
        }

        /// <summary>
        /// Attaches IncommingDataHandler to the shared hgUSB before the controls are built.
        /// FormClosing later removes it with a new delegate of the same target and method, which
        /// .NET delegate equality treats as the same handler.
        /// </summary>
        public frmMainFwUpgrade(System.Windows.Forms.Form pParent)
        {
            hgFrmMain = (frmMain)pParent;

            hgUSB = hgFrmMain.hgUSB;
            hgUSB.OnDataReceived += new DataReceivedEventHandler(this.IncommingDataHandler);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_Module = hgComm.MAIN_EVENT;
        }

        /// <summary>
        /// Sets the idle defaults first and only then calls RestoreVariableValues, so a resume file
        /// overrides them. The timer starts last, after any restored step is in place. btnDefault
        /// stays hidden.
        /// </summary>
        private void frmMainFwUpgrade_Load(object sender, System.EventArgs e)
        {
            bIsClosing = false;
            txtHistory.Text = "";
            lblInstruction.Text = "";
            btnClose.Enabled = true;
            btnUpgrade.Enabled = false;
            progressTotal.Value = 0;
            ChangeStep(0);
            SetLabelInvoke(lblInstruction, "Click Upgrade Button", Color.Blue);
            RestoreVariableValues();
            timer1.Enabled = true;
            btnDefault.Visible = false;
        }

        /// <summary>
        /// Deleting the resume file and zeroing m_CurrentState before Close means FormClosing
        /// writes no new resume file. A window closed with this button therefore starts idle next
        /// time.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // 창이 닫히게 되면 Backup File을 모두 제거한다.
            string BackupFileName = System.Windows.Forms.Application.UserAppDataPath + "\\tmpFwUpgradeMain.bak";
            if (System.IO.File.Exists(BackupFileName))
            {
                System.IO.File.Delete(BackupFileName);
            }

            m_CurrentState = 0;
            Close();
        }

        /// <summary>
        /// Runs for every close. The state is written for RestoreVariableValues only while a step
        /// above 0 is active, so a window closed mid-upgrade by any means other than this form's
        /// Close button resumes at the same step.
        /// </summary>
        private void frmMainFwUpgrade_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // Set first, so that a WaitForReceiving loop still running under DoEvents ends and
                // does not switch the timer back on.
                bIsClosing = true;
                timer1.Enabled = false;
                if (m_CurrentState > 0)
                {
                    // A failed write must not skip the unsubscribe below.
                    try
                    {
                        BackupVariableValues();
                    }
                    catch (Exception) { }
                }
                timer1.Enabled = false;
                // Clears the main form's reference to this window and drops both image buffers
                // before the handler is detached.
                hgFrmMain.hgMainFwUpgrade = null;

                m_BootBuffer = null;
                m_FwBuffer = null;
                hgUSB.OnDataReceived -= new DataReceivedEventHandler(this.IncommingDataHandler);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Starts an upgrade. The image must load before ChangeStep(1) hands control to the
        /// timer, and the grid rows must exist before step 2 requests them.
        /// </summary>
        private void btnUpgrade_Click(object sender, System.EventArgs e)
        {
            if (this.isChecked())
            {
                if (cbCamParameterBackup.Checked && CanDataBackup() == false)
                {
                    SetLabelInvoke(lblInstruction, "Can't Backup / Restore Controller Parameters. Please Uncheck it", Color.Red);
                    return;
                }

                // SelectFirmwareFileName returns true at once when an image is still held from an
                // earlier choice or a resume, so no dialog appears in that case.
                if (SelectFirmwareFileName())
                {
                    SetLabelInvoke(lblInstruction, "Firmware Upgrade started", Color.Blue);
                    SetTextInvoke(txtHistory, "Firmware Upgrade started" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                    // Upgrade, Close and the backup option stay disabled until step 8 finishes.
                    // The error exit in timer1_Tick enables Close and the option again, and the
                    // idle step then enables Upgrade.
                    btnUpgrade.Enabled = btnClose.Enabled = cbCamParameterBackup.Enabled = false;

                    progressStep.Value = progressTotal.Value = 0;

                    m_bFirstCheck = false;

                    if (cbCamParameterBackup.Checked == true)
                    {
                        AddGridRows();
                    }
                    ChangeStep(1);
                }
            }
        }

        /// <summary>
        /// Writes every grid row's value to the device in row order; step 7 calls it with null
        /// arguments, which it does not use. The last row is skipped because the grid keeps an
        /// empty new-row line while user row adding is on, the default here. A value that parses as
        /// a double is passed to its hgData entry with SetDataUser. It is set once more when no
        /// record with that module and mode arrives within the wait. Any other value, empty
        /// included, is replaced by ERROR in red.
        /// </summary>
        private void btnSendAll_Click(object sender, System.EventArgs e)
        {
            int rowCount = dataGridView1.RowCount;
            for (int i = 0; i < (rowCount - 1); ++i)
            {
                // Percent of rows done: row 50 of 101 rows gives 50 / 100 * 100 = 50.
                double iRatio = i / (double)(rowCount - 1) * 100;
                SetControlPropertyValue(progressStep, "Value", (int)iRatio);
                byte Module = Hex2Byte(dataGridView1[1, i].Value.ToString());
                byte Mode = Hex2Byte(dataGridView1[3, i].Value.ToString());
                if (IsDoubleValue(dataGridView1[4, i].Value.ToString()))
                {
                    hgData Data = hgUSB.FindData(Module, Mode);
                    Data.SetDataUser(double.Parse(dataGridView1[4, i].Value.ToString(), System.Globalization.NumberStyles.Float));
                    if (WaitForReceiving(Module, Mode) == false)
                    {
                        Data.SetDataUser(double.Parse(dataGridView1[4, i].Value.ToString(), System.Globalization.NumberStyles.Float));
                    }
                }
                else
                {
                    SetDataGridViewInvoke(dataGridView1, "ERROR", 4, i, Color.Red);
                }
            }
        }

        /// <summary>
        /// Opens a .dat parameter file, starting in the app-data folder where btnSaveFile_Click
        /// writes, and hands its path to hgUSB.ReadFileDataList, as step 7 does with the backup
        /// path.
        /// </summary>
        private void btnReadFile_Click(object sender, System.EventArgs e)
        {
            openFileDialog2.InitialDirectory = System.Windows.Forms.Application.UserAppDataPath;
            openFileDialog2.Filter = "Data File (*.dat)|*.dat";
            if (DialogResult.OK == openFileDialog2.ShowDialog())
            {
                hgUSB.ReadFileDataList(openFileDialog2.FileName);
            }
        }

        /// <summary>
        /// The name is DataBank_Model(m)_Inch(i)_SN(s)_Date(yyMMdd)_Time(HHmm).dat in the user's
        /// app-data folder. Any value not yet received becomes "Not_Found", and a model value of
        /// 4410 gives "Model(4410)". BackupDataFileName changes only if the name is built and the
        /// file is saved without an exception.
        /// </summary>
        private void btnSaveFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                string FullFileName;
                string FileName = "DataBank_";

                FileName += "Model(";
                hgData Data = hgUSB.FindData(hgComm.MAIN, 0x42);
                if (Data.Status == DataStatusType.Received)
                {
                    FileName += Data.Data.ToString();
                }
                else
                {
                    FileName += "Not_Found";
                }
                FileName += ")_";

                FileName += "Inch(";
                Data = hgUSB.FindData(hgComm.MAIN, 0x9E);
                if (Data.Status == DataStatusType.Received)
                {
                    FileName += Data.Data.ToString();
                }
                else
                {
                    FileName += "Not_Found";
                }
                FileName += ")_";

                FileName += "SN(";
                Data = hgUSB.FindData(hgComm.MAIN, 0x41);
                if (Data.Status == DataStatusType.Received)
                {
                    FileName += Data.Data.ToString();
                }
                else
                {
                    FileName += "Not_Found";
                }
                FileName += ")_";

                FileName += "Date(";
                FileName += System.DateTime.Now.ToString("yyMMdd");
                FileName += ")_";
                FileName += "Time(";
                FileName += System.DateTime.Now.ToString("HHmm");
                FileName += ").dat";

                FullFileName = System.Windows.Forms.Application.UserAppDataPath + "\\" + FileName;
                // If saving throws, the catch below leaves BackupDataFileName unchanged. Step 2
                // relies on that after setting it to null.
                hgUSB.SaveFileDataList(FullFileName);
                BackupDataFileName = FullFileName;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// With Ctrl or Alt held (either one is enough), a double-click toggles the border between
        /// fixed and sizable. The designer places the grid and its Transmit, File Read and File
        /// Save buttons beyond the 681-pixel client width, so only a widened, sizable window shows
        /// them.
        /// </summary>
        private void lblTargetVersion_DoubleClick(object sender, System.EventArgs e)
        {
            if ((Control.ModifierKeys & (Keys.Control | Keys.Alt)) != 0)
            {
                if (this.FormBorderStyle == System.Windows.Forms.FormBorderStyle.FixedDialog)
                {
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                }
                else
                {
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                }
            }
        }

        /// <summary>
        /// Sets a property by name on the UI thread. From another thread it calls itself again
        /// through a synchronous Invoke. On the UI thread it finds properties by reflection,
        /// ignoring case, and sets each one that matches. The value must fit the property's type
        /// and range, so a ProgressBar Value outside 0..100 throws, and nothing here catches that.
        /// </summary>
        private void SetControlPropertyValue(System.Windows.Forms.Control control, string propName, object propValue)
        {
            if (control.InvokeRequired)
            {
                SetControlValueCallback d = new SetControlValueCallback(SetControlPropertyValue);
                control.Invoke(d, new object[] { control, propName, propValue });
            }
            else
            {
                Type t = control.GetType();
                System.Reflection.PropertyInfo[] props = t.GetProperties();

                foreach (System.Reflection.PropertyInfo p in props)
                {
                    if (p.Name.ToUpper() == propName.ToUpper())
                    {
                        p.SetValue(control, propValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Sets one cell's text and colour. From another thread it queues itself with the form's
        /// BeginInvoke and returns before the cell changes. An out-of-range cell or any other
        /// exception is swallowed.
        /// </summary>
        private void SetDataGridViewInvoke(DataGridView tb, string str, int column, int row, Color c)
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
                    this.BeginInvoke(new SetDataGridViewCallback(SetDataGridViewInvoke), new object[] { tb, str, column, row, c });
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets Text and ForeColor together through reflection on the UI thread, crossing threads
        /// with a synchronous Invoke. Callers that log to txtHistory build the new text from its
        /// current Text, so the newest line comes first.
        /// </summary>
        private void SetControlTextInvoke(System.Windows.Forms.Control control, string str, Color c)
        {
            if (control.InvokeRequired)
            {
                SetControlTextCallback d = new SetControlTextCallback(SetControlTextInvoke);
                control.Invoke(d, new object[] { control, str, c });
            }
            else
            {
                Type t = control.GetType();
                System.Reflection.PropertyInfo[] props = t.GetProperties();

                foreach (System.Reflection.PropertyInfo p in props)
                {
                    if (p.Name.Equals("Text"))
                    {
                        p.SetValue(control, str, null);
                    }
                    else if (p.Name.Equals("ForeColor"))
                    {
                        p.SetValue(control, c, null);
                    }
                }
            }
        }
        /// <summary>
        /// SetTextInvoke, SetCheckBoxInvoke and SetLabelInvoke are typed entry points into the two
        /// reflection helpers. In the bool overload of SetCheckBoxInvoke, str is the property name.
        /// </summary>
        private void SetTextInvoke(TextBox tb, string str, Color c)
        {
            SetControlTextInvoke(tb, str, c);
        }
        private void SetCheckBoxInvoke(CheckBox cb, string str, Color c)
        {
            SetControlTextInvoke(cb, str, c);
        }
        private void SetCheckBoxInvoke(CheckBox cb, string str, bool value)
        {
            SetControlPropertyValue(cb, str, value);
        }
        private void SetLabelInvoke(Label tb, string str, Color c)
        {
            SetControlTextInvoke(tb, str, c);
        }

        /// <summary>
        /// Delegate types that match the helpers' signatures, so Invoke and BeginInvoke can call
        /// the helpers back with the same arguments.
        /// </summary>
        private delegate void SetControlTextCallback(System.Windows.Forms.Control control, string str, Color c);
        private delegate void SetControlValueCallback(System.Windows.Forms.Control control, string propName, object propValue);
        private delegate void SetDataGridViewCallback(DataGridView tb, string str, int column, int row, Color c);

        private bool isChecked()
        {
            return true;
        }

        /// <summary>
        /// Names a model code for lblModel and for VerifyModel's name check. 4400 and 5400 both
        /// give "2S4RM", and 4410 and 5410 both give "2S4RC", so a file named by model name matches
        /// either code of its pair. Any code not listed gives "Unknown".
        /// </summary>
        private string ModelStr(int idModel)
        {
            string ModelString = "Unknown";
            switch (idModel)
            {
                case 1100: ModelString = "R1"; break;
                case 1400: ModelString = "R4"; break;
                case 4000: ModelString = "2S2RM"; break;
                case 4010: ModelString = "2S2RC"; break;
                case 4400: ModelString = "2S4RM"; break;
                case 4410: ModelString = "2S4RC"; break;
                case 5400: ModelString = "2S4RM"; break;
                case 5410: ModelString = "2S4RC"; break;
                case 0x07: ModelString = "2S4RC(BOOT)"; break;
                case 2000: ModelString = "T0"; break;
            }
            return ModelString;
        }

        private bool CheckCamModeNormal()
        {
            return true;
        }

        /// <summary>
        /// Clears the version flag, then requests the model (0x42) and the version (0x40) in that
        /// order. Each request is resent once, without a second wait, when its record does not come
        /// within WaitForReceiving's wait. Only a version record sets the flag again, so the
        /// polling steps keep calling this until one arrives. Each call blocks the tick for two
        /// waits.
        /// </summary>
        private void SendModuleVersion()
        {
            MainModuleVersionReceived = false;
            byte Module = hgComm.MAIN;
            byte Mode = 0x42;
            hgUSB.SendRequest(Module, Mode);
            if (WaitForReceiving(Module, Mode) == false)
            {
                hgUSB.SendRequest(Module, Mode);
            }

            Module = hgComm.MAIN;
            Mode = 0x40;
            hgUSB.SendRequest(Module, Mode);
            if (WaitForReceiving(Module, Mode) == false)
            {
                hgUSB.SendRequest(Module, Mode);
            }
        }

        /// <summary>
        /// Asks for an .MCM image, checks its name and loads its firmware and boot parts into the
        /// image fields. It returns true only when a part loaded without a CRC mismatch. On success
        /// the folder is stored under LAST_DIR_LOAD in the per-user registry key, which sets the
        /// dialog's folder next time. Without a stored value the program's own folder is used.
        /// </summary>
        private bool SelectFirmwareFileName()
        {
            // 이전 Version Update
            if (m_BootFileLength != 0 || m_FwFileLength != 0)
            {
                return true;
            }

            // 새로운 Firmware 하나 만을 Update 할 경우, Registry Check, 읽기는 디폴트는 Program File Directory에서..
            // 쓰기는 마지막에 선택한 Directory
            Microsoft.Win32.RegistryKey rk = Application.UserAppDataRegistry;
            String lastDir = rk.GetValue("LAST_DIR_LOAD") as String;
            if (lastDir == null)
            {
                lastDir = Application.StartupPath;
            }

            openFileDialog1.InitialDirectory = lastDir;
            openFileDialog1.FileName = "*.MCM";
            openFileDialog1.Filter = "Firmware Image File (*.MCM)|*.MCM";
            // Cancelling the dialog skips everything and returns false.
            if (DialogResult.OK == openFileDialog1.ShowDialog())
            {
                m_FirmwareFileName = openFileDialog1.FileName;

                try
                {
                    // Check Filename Syntax (ModelName_Version)
                    string FileName = System.IO.Path.GetFileName(m_FirmwareFileName);
                    // For "2S4RM_4410_0x01020304.MCM", "_0x" is at 10 and the underscore before it
                    // at 5, so ModelName is "4410" and Version is "01020304". For
                    // "2S4RM_0x01020304.MCM" there is no earlier underscore, so SepIndex is -1 and
                    // ModelName is the whole prefix "2S4RM". A name without "_0x" makes
                    // LastIndexOf throw, and the outer catch reports it.
                    int ModelSeparator = FileName.LastIndexOf("_0x");
                    int SepIndex = FileName.LastIndexOf('_', (ModelSeparator - 1));

                    string ModelName = FileName.Substring((SepIndex + 1), (ModelSeparator - SepIndex - 1));
                    string Version = FileName.Substring((ModelSeparator + 3)).ToUpper().Replace(".MCM", "");

                    try
                    {
                        // A numeric model passes this check whatever its value; VerifyModel
                        // compares it with the device later. A non-numeric model must be one of
                        // the two names below.
                        int ModelNumber = int.Parse(ModelName);
                    }
                    catch (Exception)
                    {
                        if (ModelName.CompareTo("2S4RM") != 0 && ModelName.CompareTo("2S2RM") != 0)
                        {
                            MessageBox.Show("Valid example name is \"2S4RM_4410_0x01020304.MCM\" or \"2S4RM_0x01020304.MCM\" ", "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }

                    // Only the parse matters here. A version that is not hex throws into the outer
                    // catch and clears the images.
                    int VersionNumber = int.Parse(Version, System.Globalization.NumberStyles.HexNumber);

                    // The whole file is read into memory at once, and the file is closed.
                    System.IO.FileStream FileStream = new System.IO.FileStream(m_FirmwareFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader Reader = new System.IO.BinaryReader(FileStream);
                    byte[] Buffer = Reader.ReadBytes((int)FileStream.Length);
                    Reader.Close();

                    // The walk starts at offset 0. Both block kinds share one header: a marker at
                    // +0, an int32 payload length at +6, a CRC16 at +14 and the payload from +16.
                    // A block of length 1000 at offset 0 thus spans bytes 0..1015, and the next
                    // one starts at 1016.
                    int iImageType = 0x01;
                    long iOffset = 0;				// Current Position
                    CRC16 crc = new CRC16();
                    bool bLoadChk = false;
                    ushort CRC16Value;
                    string str;

                    do
                    {
                        if (Buffer == null)
                        {
                            break;
                        }
                        // Firmware block. Byte +3 is its image type: type 1 ends the walk here,
                        // and any other type steps past the block to look for more.
                        if (Buffer[iOffset] == 0x41 && Buffer[iOffset + 1] == 0x50 && Buffer[iOffset + 2] == 0x50)
                        {
                            iImageType = Buffer[iOffset + 3];
                            m_FwFileLength = System.BitConverter.ToInt32(Buffer, (((int)(iOffset)) + 6));
                            // 실제 Magic Offset + 2
                            m_FwCRC = System.BitConverter.ToUInt16(Buffer, (((int)(iOffset)) + 14));
                            // 실제 Magic Offset + 10

                            m_FwBuffer = new byte[m_FwFileLength];
                            System.Buffer.BlockCopy(Buffer, ((int)iOffset + 16), m_FwBuffer, 0, m_FwFileLength);
                            CRC16Value = crc.calc_crc16(m_FwBuffer, m_FwFileLength);
                            // On a mismatch bLoadChk stays false, and both images are cleared
                            // below.
                            if (m_FwCRC != CRC16Value)
                            {
                                str = string.Format("Firmware CRC Mismatch, Content CRC=0x{0:X4}, Calculated CRC=0x{1:X4}", m_FwCRC, CRC16Value);
                                MessageBox.Show(str, "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }

                            if (iImageType == 1)
                            {
                                bLoadChk = true;
                                break;							// Boot Upgrade 의 경우 추가 작업을 하지 않는다.
                            }
                            else
                            {
                                iOffset += (16 + m_FwFileLength);
                            }
                        }
                        else if (Buffer[iOffset] == 0x42 && Buffer[iOffset + 1] == 0x4F && Buffer[iOffset + 2] == 0x4F && Buffer[iOffset + 3] == 0x54)
                        {
                            // A boot block with a matching CRC always ends the walk, so a firmware
                            // block must come before it for both images to load.
                            m_BootFileLength = System.BitConverter.ToInt32(Buffer, (((int)(iOffset)) + 6));
                            m_BootCRC = System.BitConverter.ToUInt16(Buffer, (((int)(iOffset)) + 14));
                            m_BootBuffer = new byte[m_BootFileLength];
                            System.Buffer.BlockCopy(Buffer, ((int)iOffset + 16), m_BootBuffer, 0, m_BootFileLength);
                            CRC16Value = crc.calc_crc16(m_BootBuffer, m_BootFileLength);
                            if (m_BootCRC != CRC16Value)
                            {
                                str = string.Format("Boot CRC Mismatch, Content CRC=0x{0:X4}, Calculated CRC=0x{1:X4}", m_BootCRC, CRC16Value);
                                MessageBox.Show(str, "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                            iOffset += (16 + m_BootFileLength);
                            bLoadChk = true;
                            break;
                        }
                        else
                        {
                            // Where neither marker matches, including after a firmware block of
                            // another type, the whole file becomes the firmware image. Its CRC is
                            // then computed, not checked against a stored value.
                            m_FwFileLength = Buffer.Length;
                            m_FwBuffer = Buffer;
                            m_FwCRC = crc.calc_crc16(m_FwBuffer, m_FwFileLength);

                            iOffset += m_FwFileLength;
                            bLoadChk = true;
                            break;
                        }
                    } while ((iOffset < Buffer.Length) && (bIsClosing == false));

                    // A CRC mismatch leaves bLoadChk false. So does a walk that reaches the end of
                    // the file without a block that ends it. In both cases both images are
                    // dropped.
                    if (!bLoadChk)
                    {
                        m_BootBuffer = null;
                        m_FwBuffer = null;
                        m_BootFileLength = m_FwFileLength = 0;
                        SetTextInvoke(txtHistory, "Invalid Firmware File, Aborted." + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                    }
                    else
                    {
                        rk.SetValue("LAST_DIR_LOAD", System.IO.Path.GetDirectoryName(m_FirmwareFileName));
                    }

                    Buffer = null;
                    crc = null;

                    // Size lines are logged only for the images that were kept. The boot line ends
                    // up on top when both loaded.
                    if (m_FwBuffer != null)
                    {
                        SetTextInvoke(txtHistory, "Firmware Size = " + m_FwFileLength + " Bytes, Calculated CRC16 = 0x" + m_FwCRC.ToString("X4") + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                    }
                    if (m_BootBuffer != null)
                    {
                        SetTextInvoke(txtHistory, "Boot Size = " + m_BootFileLength + " Bytes, Calculated CRC16 = 0x" + m_BootCRC.ToString("X4") + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                    }
                    return bLoadChk;
                }
                catch (Exception) { }
                // Any exception in the name or header parsing ends here: for example an empty
                // file, or a length that reaches past the end of the buffer. Both images are
                // cleared, and the naming rule is shown.
                m_BootBuffer = null;
                m_FwBuffer = null;
                m_BootFileLength = m_FwFileLength = 0;
                SetTextInvoke(txtHistory, "Invalid Firmware File, Aborted." + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                MessageBox.Show("Valid example name is \"2S4RM_4410_0x01020304.MCM\" or \"2S4RM_0x01020304.MCM\" ", "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return false;
        }

        /// <summary>
        /// Reloads the image from m_FirmwareFileName after a resume. It uses the same name checks
        /// and block walk as SelectFirmwareFileName, but shows no file dialog and writes nothing to
        /// the registry. It first rebuilds the grid rows when the backup option is on, because the
        /// rows are not part of the resume file. Lengths and buffers restored from the resume file
        /// are overwritten only by the blocks it finds, and any failure clears all of them.
        /// </summary>
        private bool AfterReconnectUSB()
        {
            try
            {
                if (cbCamParameterBackup.Checked == true)
                {
                    AddGridRows();
                }

                // Check Filename Syntax (ModelName_Version)
                string FileName = System.IO.Path.GetFileName(m_FirmwareFileName);
                int ModelSeparator = FileName.LastIndexOf("_0x");
                int SepIndex = FileName.LastIndexOf('_', (ModelSeparator - 1));

                string ModelName = FileName.Substring((SepIndex + 1), (ModelSeparator - SepIndex - 1));
                string Version = FileName.Substring((ModelSeparator + 3)).ToUpper().Replace(".MCM", "");

                try
                {
                    int ModelNumber = int.Parse(ModelName);
                }
                catch (Exception)
                {
                    if (ModelName.CompareTo("2S4RM") != 0 && ModelName.CompareTo("2S2RM") != 0)
                    {
                        MessageBox.Show("Valid example name is \"2S4RM_4410_0x01020304.MCM\" or \"2S4RC_0x01020304.MCM\" ", "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                int VersionNumber = int.Parse(Version, System.Globalization.NumberStyles.HexNumber);

                // A file moved or deleted since the resume file was written makes this open throw,
                // which ends in the catch at the bottom.
                System.IO.FileStream FileStream = new System.IO.FileStream(m_FirmwareFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader Reader = new System.IO.BinaryReader(FileStream);
                byte[] Buffer = Reader.ReadBytes((int)FileStream.Length);
                Reader.Close();

                int iImageType = 0x01;
                long iOffset = 0;				// Current Position
                CRC16 crc = new CRC16();
                bool bLoadChk = false;
                ushort CRC16Value;
                string str;

                do
                {
                    if (Buffer == null)
                    {
                        break;
                    }
                    if (Buffer[iOffset] == 0x41 && Buffer[iOffset + 1] == 0x50 && Buffer[iOffset + 2] == 0x50)
                    {
                        iImageType = Buffer[iOffset + 3];
                        m_FwFileLength = System.BitConverter.ToInt32(Buffer, (((int)(iOffset)) + 6));
                        // 실제 Magic Offset + 2
                        m_FwCRC = System.BitConverter.ToUInt16(Buffer, (((int)(iOffset)) + 14));
                        // 실제 Magic Offset + 10

                        m_FwBuffer = new byte[m_FwFileLength];
                        System.Buffer.BlockCopy(Buffer, ((int)iOffset + 16), m_FwBuffer, 0, m_FwFileLength);
                        CRC16Value = crc.calc_crc16(m_FwBuffer, m_FwFileLength);
                        if (m_FwCRC != CRC16Value)
                        {
                            str = string.Format("Firmware CRC Mismatch, Content CRC=0x{0:X4}, Calculated CRC=0x{1:X4}", m_FwCRC, CRC16Value);
                            MessageBox.Show(str, "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }

                        if (iImageType == 1)
                        {
                            bLoadChk = true;
                            break;							// Boot Upgrade 의 경우 추가 작업을 하지 않는다.
                        }
                        else
                        {
                            iOffset += (16 + m_FwFileLength);
                        }
                    }
                    else if (Buffer[iOffset] == 0x42 && Buffer[iOffset + 1] == 0x4F && Buffer[iOffset + 2] == 0x4F && Buffer[iOffset + 3] == 0x54)
                    {
                        m_BootFileLength = System.BitConverter.ToInt32(Buffer, (((int)(iOffset)) + 6));
                        m_BootCRC = System.BitConverter.ToUInt16(Buffer, (((int)(iOffset)) + 14));
                        m_BootBuffer = new byte[m_BootFileLength];
                        System.Buffer.BlockCopy(Buffer, ((int)iOffset + 16), m_BootBuffer, 0, m_BootFileLength);
                        CRC16Value = crc.calc_crc16(m_BootBuffer, m_BootFileLength);
                        if (m_BootCRC != CRC16Value)
                        {
                            str = string.Format("Boot CRC Mismatch, Content CRC=0x{0:X4}, Calculated CRC=0x{1:X4}", m_BootCRC, CRC16Value);
                            MessageBox.Show(str, "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        iOffset += (16 + m_BootFileLength);
                        bLoadChk = true;
                        break;
                    }
                    else
                    {
                        m_FwFileLength = Buffer.Length;
                        m_FwBuffer = Buffer;
                        m_FwCRC = crc.calc_crc16(m_FwBuffer, m_FwFileLength);

                        iOffset += m_FwFileLength;
                        bLoadChk = true;
                        break;
                    }
                } while ((iOffset < Buffer.Length) & (bIsClosing == false));

                if (!bLoadChk)
                {
                    m_BootBuffer = null;
                    m_FwBuffer = null;
                    m_BootFileLength = m_FwFileLength = 0;
                    SetTextInvoke(txtHistory, "Invalid Firmware File, Aborted." + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                }

                Buffer = null;
                crc = null;

                if (m_FwBuffer != null)
                {
                    SetTextInvoke(txtHistory, "Firmware Size = " + m_FwFileLength + " Bytes, Calculated CRC16 = 0x" + m_FwCRC.ToString("X4") + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                }
                if (m_BootBuffer != null)
                {
                    SetTextInvoke(txtHistory, "Boot Size = " + m_BootFileLength + " Bytes, Calculated CRC16 = 0x" + m_BootCRC.ToString("X4") + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                }
                return bLoadChk;
            }
            catch (Exception) { }
            m_BootBuffer = null;
            m_FwBuffer = null;
            m_BootFileLength = m_FwFileLength = 0;
            SetTextInvoke(txtHistory, "Invalid Firmware File, Aborted." + System.Environment.NewLine + txtHistory.Text, Color.Navy);
            MessageBox.Show("Valid example name is \"2S4RC_4410_0x01020304.MCM\" or \"2S4RC_0x01020304.MCM\" ", "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Blocks until the most recent record, of any status, carries this module and mode, or
        /// until 50 misses with a 1 ms sleep each, and returns whether it matched. The timer is
        /// stopped for the wait because the DoEvents here would otherwise run timer1_Tick inside
        /// itself. It is switched on again afterwards unless the window is closing.
        /// </summary>
        private bool WaitForReceiving(byte Module, byte Mode)
        {
            bool checkOK = false;
            bool bTimeout = false;
            int iCounter = 0;

            timer1.Enabled = false;
            while (!(checkOK | bTimeout | bIsClosing))
            {
                Application.DoEvents();
                if ((LastReceivedMode == Mode) && (LastReceivedModule == Module))
                {
                    checkOK = true;
                }
                else
                {
                    System.Threading.Thread.Sleep(1);
                    iCounter++;
                    // Mode 0 ends the wait after the first miss, so the grid's header rows, whose
                    // mode is 0x00, cost only one sleep.
                    if (Mode == 0) bTimeout = true;
                    if (iCounter >= 50) bTimeout = true;
                }
            }
            if (!bIsClosing)
            {
                timer1.Enabled = true;
            }

            return checkOK;
        }

        /// <summary>
        /// Finds the first grid row whose module and mode match the record and writes its value
        /// into column 4, coloured by status. Received gives green, RequestSent blue, and anything
        /// else red, ReadFromFile included. With long data, each complete 8-byte double fills
        /// columns 5 to 9 in turn and missing ones show 0.0. A LongDataLen of 20 fills columns 5
        /// and 6 and sets 7 to 9 to 0.0.
        /// </summary>
        private void SetDataField(hgData e)
        {
            int rowCount = dataGridView1.RowCount;
            // The scan stops at the first match and skips the grid's new-row line.
            for (int i = 0; i < (rowCount - 1); ++i)
            {
                byte Module = Hex2Byte(dataGridView1[1, i].Value.ToString());
                byte Mode = Hex2Byte(dataGridView1[3, i].Value.ToString());
                if ((e.Mode == Mode) && (e.Module == Module))
                {
                    Color rxColor;

                    if (e.Status == DataStatusType.Received) rxColor = Color.Green;
                    else if (e.Status == DataStatusType.RequestSent) rxColor = Color.Blue;
                    else rxColor = Color.Red;

                    SetDataGridViewInvoke(dataGridView1, e.Data.ToString(), 4, i, rxColor);

                    if (e.LongDataUsed == true)
                    {
                        if (e.LongDataLen >= 8)
                        {
                            double Data0 = BitConverter.ToDouble(e.LongData, 0);
                            SetDataGridViewInvoke(dataGridView1, Data0.ToString(), 5, i, rxColor);
                        }
                        else
                        {
                            SetDataGridViewInvoke(dataGridView1, "0.0", 5, i, rxColor);
                        }

                        if (e.LongDataLen >= 16)
                        {
                            double Data8 = BitConverter.ToDouble(e.LongData, 8);
                            SetDataGridViewInvoke(dataGridView1, Data8.ToString(), 6, i, rxColor);
                        }
                        else
                        {
                            SetDataGridViewInvoke(dataGridView1, "0.0", 6, i, rxColor);
                        }

                        if (e.LongDataLen >= 24)
                        {
                            double Data16 = BitConverter.ToDouble(e.LongData, 16);
                            SetDataGridViewInvoke(dataGridView1, Data16.ToString(), 7, i, rxColor);
                        }
                        else
                        {
                            SetDataGridViewInvoke(dataGridView1, "0.0", 7, i, rxColor);
                        }

                        if (e.LongDataLen >= 32)
                        {
                            double Data24 = BitConverter.ToDouble(e.LongData, 24);
                            SetDataGridViewInvoke(dataGridView1, Data24.ToString(), 8, i, rxColor);
                        }
                        else
                        {
                            SetDataGridViewInvoke(dataGridView1, "0.0", 8, i, rxColor);
                        }

                        if (e.LongDataLen >= 40)
                        {
                            double Data32 = BitConverter.ToDouble(e.LongData, 32);
                            SetDataGridViewInvoke(dataGridView1, Data32.ToString(), 9, i, rxColor);
                        }
                        else
                        {
                            SetDataGridViewInvoke(dataGridView1, "0.0", 9, i, rxColor);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Handles each record hgUSB raises. The module and mode are recorded before the status
        /// check, so WaitForReceiving sees every record. For MAIN_EVENT records it moves the
        /// transfer sub-state: a status byte of 0 advances it, and anything else sets 8 and logs a
        /// NACK. The start and data acknowledges send the next frame from here, so the replies pace
        /// the data phase, not the timer.
        /// </summary>
        private void IncommingDataHandler(object sender, hgData e)
        {
            LastReceivedTime = System.DateTime.Now;
            LastReceivedMode = e.Mode;
            LastReceivedModule = e.Module;

            if (e.Status == DataStatusType.Received)
            {
                switch (e.Module)
                {
                    case hgComm.MAIN_EVENT:
                        switch (e.Mode)
                        {
                            case 0x80:
                            case 0x90:
                                // Ready acknowledge for firmware (0x80) or boot (0x90). Status 0
                                // lets the next tick send the prepare command.
                                ChangeState((e.Packet[7] == 0) ? 2 : 8);
                                if (m_iState == 8)
                                {
                                    SetTextInvoke(txtHistory, "Controller : Ready NACK Response" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                }
                                break;
                            case 0x81:
                            case 0x91:
                                // The prepare acknowledge carries its status at packet offset 17,
                                // not 7. A 0 there lets the next tick send the start command.
                                ChangeState((e.Packet[17] == 0) ? 3 : 8);
                                if (m_iState == 8)
                                {
                                    SetTextInvoke(txtHistory, "Controller : Prepare NACK Response" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                }
                                break;
                            case 0x82:
                            case 0x92:
                                // Start acknowledged: the first frame is sent at once from this
                                // handler.
                                ChangeState((e.Packet[7] == 0) ? 4 : 8);
                                if (m_iState == 4)
                                {
                                    SendDataFrame();
                                }
                                else
                                {
                                    SetTextInvoke(txtHistory, "Controller : START NACK Response" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                }
                                break;
                            case 0x83:
                            case 0x93:
                                // A data acknowledge sends the next frame until m_BufferOffset
                                // reaches m_BufSize. A 1000-byte image goes out as 17 frames of 56
                                // bytes and one of 48, and the acknowledge of that last frame
                                // selects the END sub-state.
                                if (e.Packet[7] == 0)
                                {
                                    if (m_BufferOffset < m_BufSize)
                                    {
                                        ChangeState(4);
                                        SendDataFrame();
                                    }
                                    else
                                    {
                                        ChangeState(5);
                                    }
                                }
                                else
                                {
                                    ChangeState(8);
                                    SetTextInvoke(txtHistory, "Controller : DATA NACK Response" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                }
                                break;
                            case 0x84:
                            case 0x94:
                                // Steps 3 and 5 treat 0 after an END acknowledge as "image written".
                                if (e.Packet[7] == 0)
                                    ChangeState(0);
                                else
                                {
                                    ChangeState(8);
                                    SetTextInvoke(txtHistory, "Controller : END NACK Response" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                }
                                break;
                        }
                        break;

                    case hgComm.MAIN:		// Touch, Center Module
                        switch (e.Mode)
                        {
                            case 0x40:		// SW Version
                                // Version and model records update their labels. Only the version
                                // record sets MainModuleVersionReceived, so the polling steps wait
                                // for that one.
                                m_iVersion = (int)e.Data;
                                SetLabelInvoke(lblVersion, "0x" + m_iVersion.ToString("X8"), Color.Navy);
                                MainModuleVersionReceived = true;
                                break;
                            case 0x42:		// Model String
                                m_iModel = (int)e.Data;
                                SetLabelInvoke(lblModel, ModelStr(m_iModel), Color.Navy);
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
            // Every received reply, and every value read back from the backup file, reaches the
            // grid row of its module and mode.
            if (e.Status == DataStatusType.Received || e.Status == DataStatusType.ReadFromFile)
            {
                SetDataField(e);
            }
            LastReceivedTime = System.DateTime.Now;
        }

        /// <summary>
        /// Sets the step that timer1_Tick runs next and marks its label, lbl1 to lbl8, in bold
        /// navy; all other labels become regular black, and step 0 marks none. It sets controls
        /// directly. Its callers are the Load, button and timer paths, which all run on the UI
        /// thread.
        /// </summary>
        private void ChangeStep(int index)
        {
            m_CurrentState = index;
            Color Color_Blue = System.Drawing.Color.Navy;
            Color Color_Black = System.Drawing.Color.Black;
            float fontSize = 9;

            Font Bolded = new Font(this.Font.FontFamily, fontSize, FontStyle.Bold);
            Font NotBolded = new Font(this.Font.FontFamily, fontSize, FontStyle.Regular);

            lbl1.ForeColor = (index == 1) ? Color_Blue : Color_Black; lbl1.Font = (index == 1) ? Bolded : NotBolded;
            lbl2.ForeColor = (index == 2) ? Color_Blue : Color_Black; lbl2.Font = (index == 2) ? Bolded : NotBolded;
            lbl3.ForeColor = (index == 3) ? Color_Blue : Color_Black; lbl3.Font = (index == 3) ? Bolded : NotBolded;
            lbl4.ForeColor = (index == 4) ? Color_Blue : Color_Black; lbl4.Font = (index == 4) ? Bolded : NotBolded;
            lbl5.ForeColor = (index == 5) ? Color_Blue : Color_Black; lbl5.Font = (index == 5) ? Bolded : NotBolded;
            lbl6.ForeColor = (index == 6) ? Color_Blue : Color_Black; lbl6.Font = (index == 6) ? Bolded : NotBolded;
            lbl7.ForeColor = (index == 7) ? Color_Blue : Color_Black; lbl7.Font = (index == 7) ? Bolded : NotBolded;
            lbl8.ForeColor = (index == 8) ? Color_Blue : Color_Black; lbl8.Font = (index == 8) ? Bolded : NotBolded;
        }

        /// <summary>
        /// Checks the file name, shows its version as the target and compares the file's model with
        /// the device's m_iModel: a numeric model must equal the code, a name must equal its
        /// ModelStr. checkState is set on a mismatch, so only a match returns true.
        /// </summary>
        private bool VerifyModel()
        {
            try
            {
                bool checkState = false;

                string FileName = System.IO.Path.GetFileName(m_FirmwareFileName);
                int ModelSeparator = FileName.LastIndexOf("_0x");
                int SepIndex = FileName.LastIndexOf('_', (ModelSeparator - 1));

                string ModelName = FileName.Substring((SepIndex + 1), (ModelSeparator - SepIndex - 1));
                string Version = FileName.Substring((ModelSeparator + 3)).ToUpper().Replace(".MCM", "");

                try
                {
                    int ModelNumber = int.Parse(ModelName);
                    // For "2S4RM_4410_..." and a device that reports 4410, checkState stays false
                    // and the method returns true.
                    checkState = (ModelNumber != m_iModel);
                }
                catch (Exception)
                {
                    if (ModelName.CompareTo("2S4RM") != 0 && ModelName.CompareTo("2S2RM") != 0)
                    {
                        return false;
                    }
                    // A model name is compared with the name of the device's code. A file named
                    // 2S4RM passes for code 4400 or 5400 and is refused for 4410, whose name is
                    // 2S4RC.
                    checkState = (ModelName.CompareTo(ModelStr(m_iModel)) != 0);
                }

                int VersionNumber = int.Parse(Version, System.Globalization.NumberStyles.HexNumber);
                // The target version label changes only when the name parses this far.
                SetLabelInvoke(lblTargetVersion, "0x" + System.Convert.ToUInt32(VersionNumber).ToString("X8"), Color.Navy);

                return !checkState;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Sends the next slice of m_Buffer as one data frame: two bytes of the frame counter, then
        /// up to 56 image bytes, so the declared size is at most 58. It stores the same frame for
        /// retries, advances m_BufferOffset and the counter, and enters the wait sub-state with
        /// WaitCount at 0. Each frame thus gets its own retry and timeout window. It runs from
        /// IncommingDataHandler on start and data acknowledges.
        /// </summary>
        private void SendDataFrame()
        {
            try
            {
                // Step progress spans 20 to 100 over the transfer. At offset 560 of a 1120-byte
                // image it shows 20 + 40 = 60.
                double Ratio = (double)m_BufferOffset / m_BufSize * 80;
                SetControlPropertyValue(progressStep, "Value", (20 + (int)Ratio));

                byte[] Frame = System.BitConverter.GetBytes(m_FrameCount);
                byte[] dataValue = new byte[58];
                int iDataSize = m_BufSize - m_BufferOffset;
                if (iDataSize > 56)
                    iDataSize = 56;

                dataValue[0] = Frame[0];
                dataValue[1] = Frame[1];
                System.Buffer.BlockCopy(m_Buffer, m_BufferOffset, dataValue, 2, iDataSize);
                // Firmware frames use mode 0x83 and boot frames use 0x93, chosen by whether
                // m_Buffer is the firmware array itself.
                hgUSB.SendData(m_Module, (byte)((m_Buffer == m_FwBuffer) ? 0x83 : 0x93), 0x00, (ushort)(iDataSize + 2), 0x00, dataValue);	// 03 Mode
                PushCommand(m_Module, (byte)((m_Buffer == m_FwBuffer) ? 0x83 : 0x93), 0x00, (ushort)(iDataSize + 2), 0x00, dataValue);	// 03 Mode

                m_BufferOffset += iDataSize;
                m_FrameCount++;
                WaitCount = 0;
                ChangeState(7);
            }
            catch (Exception)
            {
                SetTextInvoke(txtHistory, "Controller : Exception Error " + m_FrameCount + "(" + progressStep.Value + ")" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                // The wait sub-state resends the stored command and times out, as for a frame
                // whose acknowledge does not come; sub-state 4 would only count.
                ChangeState(7);
            }
        }

        /// <summary>
        /// Names a transfer sub-state for the timeout message: 4 gives "[DATA]", and values outside
        /// 0..8 give "[UNKNOWN]".
        /// </summary>
        private string GetStateStr(int state)
        {
            string str;
            switch (state)
            {
                case 0: str = "NONE"; break;
                case 1: str = "READY"; break;
                case 2: str = "COMMAND"; break;
                case 3: str = "START"; break;
                case 4: str = "DATA"; break;
                case 5: str = "END"; break;
                case 6: str = "STOP"; break;
                case 7: str = "WAIT"; break;
                case 8: str = "ERROR"; break;
                default: str = "UNKNOWN"; break;
            }
            return "[" + str + "]";
        }

        /// <summary>
        /// Runs one pass of the step in m_CurrentState on each tick. Steps 3 and 5 also switch on
        /// the transfer sub-state m_iState, which IncommingDataHandler moves on as replies arrive.
        /// Commands are sent and watched here. A failure in any step sets bError and ErrorMessage,
        /// which are handled once after the switch.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            bool bError = false;
            string ErrorMessage = "";

            switch (m_CurrentState)
            {
                case 0:		// Idle
                    // While idle, the device is polled for model and version until a version
                    // record arrives, so the labels and m_iModel are filled before an upgrade
                    // starts.
                    if (MainModuleVersionReceived == false)
                    {
                        SendModuleVersion();
                    }
                    btnUpgrade.Enabled = isChecked();
                    break;

                case 1: 		// Model Check
                    progressStep.Value = progressTotal.Value = 0;
                    SetTextInvoke(txtHistory, "Verifing device and firmware." + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                    SetLabelInvoke(lblInstruction, "Verifing device and firmware.", Color.Blue);
                    // VerifyModel compares against m_iModel, so the model record received while
                    // idle decides whether this step passes.
                    if (VerifyModel() == false)
                    {
                        bError = true;
                        ErrorMessage = "ERROR - Incompatible match condition. Please correct the MAIN combination and Firmware Binary file.";
                        ChangeStep(0);
                        // The refused image is dropped, so the next Upgrade asks for a file again.
                        m_BootBuffer = m_FwBuffer = null;
                        m_BootFileLength = m_FwFileLength = 0;
                        SetTextInvoke(txtHistory, "Incompatible match condition. Please correct the MAIN combination and Firmware Binary file." + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                    }
                    else
                    {
                        SetTextInvoke(txtHistory, "Verified." + System.Environment.NewLine + txtHistory.Text, Color.Navy);

                        // Sub-state 1 is where steps 3 and 5 start a transfer. The transmit flags
                        // are reset for step 2's passes.
                        ChangeState(1);
                        b_TransmitEnded = false;
                        b_TransmitStarted = false;
                        i_TransmitCount = 0;
                        progressStep.Value = 100;
                        // Total progress is 12 after verifying and 24 after the backup. Each
                        // image's END adds 12, capped at 100, and the later steps set fixed
                        // values, reaching 100 at the finish.
                        progressTotal.Value = 12;
                        ChangeStep((cbCamParameterBackup.Checked == true) ? 2 : 3);
                    }
                    break;
                case 2:
                    {
                        // The first tick of step 2 runs a whole read pass inside the tick, and
                        // SendAllRequests sets b_TransmitEnded when it returns. The flags are set
                        // before each pass, so a tick that DoEvents runs during the pass finds a
                        // pass in progress and does nothing.
                        if (b_TransmitStarted == false)
                        {
                            progressStep.Value = 0;
                            b_TransmitStarted = true;
                            SetLabelInvoke(lblInstruction, "Receving Parameters ....", Color.Navy);
                            SetTextInvoke(txtHistory, "Collecting data from device(1/3)" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                            i_TransmitCount = 1;
                            SendAllRequests();
                        }
                        else
                        {
                            if (b_TransmitEnded == true)
                            {
                                // Passes 2 and 3 read every row again, each on the tick after the
                                // previous pass ends. Progress shows 33 and 66 as they begin.
                                if (i_TransmitCount < 3)
                                {
                                    progressStep.Value = 33 * i_TransmitCount;
                                    i_TransmitCount++;
                                    b_TransmitEnded = false;
                                    SetTextInvoke(txtHistory, "Reconfirming collected data(" + i_TransmitCount.ToString() + "/3)" + System.Environment.NewLine + txtHistory.Text, Color.Navy);

                                    SendAllRequests();
                                }
                                else
                                {
                                    SetLabelInvoke(lblInstruction, "Save Parameters to file ....", Color.Blue);
                                    SetTextInvoke(txtHistory, "Saving current device configuration data" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                    // Saves the collected values and sets BackupDataFileName,
                                    // which step 7 reads back; it stays null when no file was
                                    // saved, and then nothing is flashed.
                                    BackupDataFileName = null;
                                    btnSaveFile_Click(null, null);
                                    if (BackupDataFileName == null)
                                    {
                                        bError = true;
                                        ErrorMessage = "ERROR - Parameters could not be saved to a file, Aborted";
                                        break;
                                    }
                                    SetTextInvoke(txtHistory, "Saved to " + BackupDataFileName + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                    timer1.Enabled = true;
                                    progressStep.Value = 100;
                                    progressTotal.Value = 24;
                                    ChangeState(1);
                                    ChangeStep(3);	// Firmware Upgrade
                                }
                            }
                        }
                        break;
                    }
                case 3:
                    {
                        // Without a firmware image the transfer goes straight to the boot step and
                        // keeps sub-state 1.
                        if (m_FwBuffer == null)
                        {
                            ChangeStep(5);	//Boot Upgrade
                            break;
                        }

                        // Prepare
                        m_Buffer = m_FwBuffer; m_BufSize = m_FwFileLength;

                        switch (m_iState)
                        {
                            case 1:
                                SetTextInvoke(txtHistory, "Controller : Upgrade Prepare" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                SetLabelInvoke(lblInstruction, "Controller : Prepare Firmware Upgrading....", Color.Blue);
                                progressStep.Value = 0;
                                WaitCount = 0;
                                ChangeState(7);
                                hgUSB.SendRequest(m_Module, 0x80);
                                PushCommand(m_Module, 0x80);
                                break;
                            // Prepare command layout, in BitConverter order: bytes 0-1 m_Version,
                            // 2-5 the image length, 6 m_VendorId, 7 m_CpuType and 8 m_DtuType. A
                            // 1000-byte image sends its length as E8 03 00 00 on a little-endian
                            // machine.
                            case 2:
                                SetTextInvoke(txtHistory, "Controller : Upgrade Request" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                SetLabelInvoke(lblInstruction, "Controller : Erase Firmware Area....", Color.Blue);
                                progressStep.Value = 10;

                                byte[] dataValue = new byte[10];
                                byte[] Version = System.BitConverter.GetBytes(m_Version);
                                byte[] FirmSize = System.BitConverter.GetBytes(m_FwFileLength);
                                byte[] VendorId = System.BitConverter.GetBytes((short)m_VendorId);
                                dataValue[0] = Version[0]; dataValue[1] = Version[1]; dataValue[2] = FirmSize[0]; dataValue[3] = FirmSize[1]; dataValue[4] = FirmSize[2]; dataValue[5] = FirmSize[3]; dataValue[6] = VendorId[0]; VendorId = System.BitConverter.GetBytes((short)m_CpuType); dataValue[7] = VendorId[0]; VendorId = System.BitConverter.GetBytes((short)m_DtuType); dataValue[8] = VendorId[0];

                                WaitCount = 0;
                                ChangeState(7);
                                hgUSB.SendData(m_Module, 0x81, 0x00, 9, 0x00, dataValue);
                                PushCommand(m_Module, 0x81, 0x00, 9, 0x00, dataValue);

                                // Offset and frame counter restart here, before the start command
                                // whose acknowledge triggers the first frame.
                                m_BufferOffset = 0;
                                m_FrameCount = 0;
                                break;
                            case 3:
                                SetTextInvoke(txtHistory, "Controller : Download Start" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                SetLabelInvoke(lblInstruction, "Controller : Firmware Writing ....", Color.Blue);
                                progressStep.Value = 20;

                                WaitCount = 0;
                                ChangeState(7);
                                hgUSB.SendRequest(m_Module, 0x82);	// Download Start
                                PushCommand(m_Module, 0x82);		// Download Start
                                break;
                            // Frames go out from IncommingDataHandler; the tick only counts.
                            case 4:		// Data In Progress, Controller Mode
                                WaitCount++;
                                break;
                            // END command: two bytes of the frame count and two of the image CRC,
                            // declared as 4 bytes.
                            case 5:
                                {
                                    SetTextInvoke(txtHistory, "Controller : Download End" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                    SetLabelInvoke(lblInstruction, "Controller : Firmware Upgrade Finished ....", Color.Blue);

                                    progressStep.Value = 100;
                                    int total = progressTotal.Value;
                                    if ((total += 12) > 100)
                                        total = 100;
                                    SetControlPropertyValue(progressTotal, "Value", total);

                                    byte[] Values = new byte[8];
                                    byte[] temp0 = System.BitConverter.GetBytes(m_FrameCount);
                                    Values[0] = temp0[0];
                                    Values[1] = temp0[1];
                                    temp0 = System.BitConverter.GetBytes(m_FwCRC);
                                    Values[2] = temp0[0];
                                    Values[3] = temp0[1];
                                    WaitCount = 0;
                                    ChangeState(7);
                                    hgUSB.SendData(m_Module, 0x84, 0x00, 4, 0x00, Values);	// 04 Mode
                                    PushCommand(m_Module, 0x84, 0x00, 4, 0x00, Values);	// 04 Mode
                                }
                                break;
                            case 7:
                                // With 200 ms ticks, the stored command is resent every 40 ticks,
                                // about 8 s, and the wait aborts at 200 ticks, about 40 s. Tick
                                // 200 resends once more just before the abort, so there are five
                                // resends in all.
                                if (++WaitCount % 40 == 0)
                                {
                                    SetTextInvoke(txtHistory, "Retry sending previous command" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                    RetryLastCommand();
                                }
                                if (WaitCount >= 200)
                                {
                                    // Every send path calls ChangeState(7) as it sends, so
                                    // m_iStatePrev is the sub-state whose command went unanswered.
                                    // A stalled data frame, for example, reports [DATA].
                                    ErrorMessage = "ERROR - Controller : Download Timeout, Aborted " + GetStateStr(m_iStatePrev);
                                    SetTextInvoke(txtHistory, ErrorMessage + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                    ChangeState(0);
                                    bError = true;
                                }
                                break;
                            // A NACK from any acknowledge ends in sub-state 8, which aborts the
                            // upgrade here.
                            case 8:
                                SetTextInvoke(txtHistory, "Controller : Download Error" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                ErrorMessage = "ERROR - Controller : Download Error, Aborted";
                                ChangeState(0);
                                bError = true;
                                break;
                        }

                        // Step 4 then polls for a version record, so the version flag is cleared
                        // first and a record from before the write cannot end that wait.
                        if (m_iState == 0)	// Update Finished
                        {
                            SetLabelInvoke(lblInstruction, "Selected MAIN Board's Firmware Write Finished ....", Color.Blue);

                            MainModuleVersionReceived = false;
                            hgUSB.ListRemoveAll();
                            WaitCount = 0;
                            ChangeStep(4);
                        }
                        break;
                    }
                case 4:
                    // Waits with no time limit for the module to answer a version request again.
                    // Each tick may block for SendModuleVersion's waits, and progressStep cycles
                    // 0..99 meanwhile.
                    progressStep.Value = (int)(WaitCount % 100);
                    WaitCount++;
                    if ((MainModuleVersionReceived == false) || CheckCamModeNormal() == false)
                    {
                        SetLabelInvoke(lblInstruction, "Waiting Module Reset", Color.Blue);
                        SendModuleVersion();
                    }
                    else
                    {
                        b_TransmitStarted = false;
                        b_TransmitEnded = false;
                        progressStep.Value = 100;
                        progressTotal.Value = 48;
                        // Sets the boot transfer to its first sub-state before step 5 begins.
                        ChangeState(1);
                        ChangeStep(5);		// Boot Upgrade
                    }
                    break;

                case 5:
                    // Without a boot image, the bootloader step and its reset wait are both
                    // skipped.
                    if (m_BootBuffer == null)	// Ignored -->
                    {
                        ChangeStep(7);		// MAIN - Data Restore
                        break;
                    }

                    // Prepare
                    m_Buffer = m_BootBuffer; m_BufSize = m_BootFileLength;

                    switch (m_iState)
                    {
                        case 1:
                            SetTextInvoke(txtHistory, "Controller : Upgrade Prepare" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                            SetLabelInvoke(lblInstruction, "Controller : Prepare Bootloader Upgrading....", Color.Blue);
                            progressStep.Value = 0;
                            WaitCount = 0;
                            ChangeState(7);
                            hgUSB.SendRequest(m_Module, 0x90);
                            PushCommand(m_Module, 0x90);
                            break;
                        case 2:
                            SetTextInvoke(txtHistory, "Controller : Upgrade Request" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                            SetLabelInvoke(lblInstruction, "Controller : Erase Bootloader Area....", Color.Blue);
                            progressStep.Value = 10;

                            byte[] dataValue = new byte[10];
                            byte[] Version = System.BitConverter.GetBytes(m_Version);
                            byte[] FirmSize = System.BitConverter.GetBytes(m_BootFileLength);
                            byte[] VendorId = System.BitConverter.GetBytes((short)m_VendorId);
                            // Same header as the firmware prepare command, but with the boot image
                            // length.
                            dataValue[0] = Version[0]; dataValue[1] = Version[1]; dataValue[2] = FirmSize[0]; dataValue[3] = FirmSize[1]; dataValue[4] = FirmSize[2]; dataValue[5] = FirmSize[3]; dataValue[6] = VendorId[0]; VendorId = System.BitConverter.GetBytes((short)m_CpuType); dataValue[7] = VendorId[0]; VendorId = System.BitConverter.GetBytes((short)m_DtuType); dataValue[8] = VendorId[0];

                            WaitCount = 0;
                            ChangeState(7);
                            hgUSB.SendData(m_Module, 0x91, 0x00, 9, 0x00, dataValue);
                            PushCommand(m_Module, 0x91, 0x00, 9, 0x00, dataValue);

                            m_BufferOffset = 0;
                            m_FrameCount = 0;
                            break;
                        case 3:
                            SetTextInvoke(txtHistory, "Controller : Download Start" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                            SetLabelInvoke(lblInstruction, "Controller : Bootloader Writing ....", Color.Blue);
                            progressStep.Value = 20;

                            WaitCount = 0;
                            ChangeState(7);
                            hgUSB.SendRequest(m_Module, 0x92);	// Download Start
                            PushCommand(m_Module, 0x92);		// Download Start
                            break;
                        case 4:		// Data In Progress, Controller Mode
                            WaitCount++;
                            break;
                        // As in the firmware path, the END command enters the wait sub-state, and
                        // the step advances below once its acknowledge sets m_iState to 0.
                        case 5:
                            {
                                SetTextInvoke(txtHistory, "Controller : Download End" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                SetLabelInvoke(lblInstruction, "Controller : Bootloader Upgrade Finished ....", Color.Blue);

                                progressStep.Value = 100;
                                int total = progressTotal.Value;
                                if ((total += 12) > 100)
                                    total = 100;
                                SetControlPropertyValue(progressTotal, "Value", total);

                                byte[] Values = new byte[8];
                                byte[] temp0 = System.BitConverter.GetBytes(m_FrameCount);
                                Values[0] = temp0[0];
                                Values[1] = temp0[1];
                                temp0 = System.BitConverter.GetBytes(m_BootCRC);
                                Values[2] = temp0[0];
                                Values[3] = temp0[1];
                                WaitCount = 0;
                                ChangeState(7);
                                hgUSB.SendData(m_Module, 0x94, 0x00, 4, 0x00, Values);	// 04 Mode
                                PushCommand(m_Module, 0x94, 0x00, 4, 0x00, Values);	// 04 Mode
                            }
                            break;
                        case 7:
                            if (++WaitCount % 40 == 0)
                            {
                                SetTextInvoke(txtHistory, "Retry sending previous command" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                RetryLastCommand();
                            }
                            if (WaitCount >= 200)
                            {
                                ErrorMessage = "ERROR - Controller : Download Timeout, Aborted " + GetStateStr(m_iStatePrev);
                                SetTextInvoke(txtHistory, ErrorMessage + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                ChangeState(0);
                                bError = true;
                            }
                            break;
                        case 8:
                            SetTextInvoke(txtHistory, "Controller : Download Error" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                            ErrorMessage = "ERROR - Controller : Download Error, Aborted";
                            ChangeState(0);
                            bError = true;
                            break;
                    }

                    // As in step 3, the timeout and NACK branches reach this block too, and the
                    // bError block then puts the step back to 0. The version flag is cleared, so
                    // step 6 waits for a fresh version reply after the reset.
                    if (m_iState == 0)	// Update Finished
                    {
                        WaitCount = 0;
                        MainModuleVersionReceived = false;
                        ChangeStep((cbCamParameterBackup.Checked == true) ? 6 : 8);
                    }
                    break;

                case 6:
                    // Like step 4, but progressStep cycles only 0..39.
                    progressStep.Value = (int)(WaitCount % 40);
                    WaitCount++;
                    if ((MainModuleVersionReceived == false) || CheckCamModeNormal() == false)
                    {
                        SetLabelInvoke(lblInstruction, "Waiting Module Reset", Color.Blue);
                        SendModuleVersion();
                    }
                    else
                    {
                        b_TransmitStarted = false;
                        b_TransmitEnded = false;
                        progressStep.Value = 100;
                        progressTotal.Value = 48;
                        ChangeStep(7);		// MAIN - Data Restore
                    }
                    break;

                case 7:
                    // With the backup option off, nothing is restored and the upgrade goes on to
                    // its final wait.
                    if (cbCamParameterBackup.Checked == false)
                    {
                        ChangeStep(8);	// Completed...
                        break;
                    }

                    if (b_TransmitStarted == false)
                    {
                        progressStep.Value = 0;
                        SetLabelInvoke(lblInstruction, "Waiting Data Restore", Color.Blue);
                        progressStep.Value = 0;
                        // Loads the saved parameter file through hgUSB, then the first write pass
                        // sends every grid value. b_TransmitEnded is set right after it, because
                        // btnSendAll_Click returns only when its pass is done.
                        hgUSB.ReadFileDataList(BackupDataFileName);
                        b_TransmitStarted = true;
                        i_TransmitCount = 1;
                        SetTextInvoke(txtHistory, "Restoring data(" + i_TransmitCount.ToString() + "/3)" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                        btnSendAll_Click(null, null);
                        b_TransmitEnded = true;
                    }
                    else
                    {
                        if (b_TransmitEnded == true)
                        {
                            // Passes 2 and 3 write every value again, one pass on each of the next
                            // two ticks.
                            if (i_TransmitCount < 3)
                            {
                                progressStep.Value = 33 * i_TransmitCount;
                                i_TransmitCount++;
                                SetTextInvoke(txtHistory, "Reconfirming restored data(" + i_TransmitCount.ToString() + "/3)" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                                btnSendAll_Click(null, null);
                            }
                            else
                            {
                                // After the third pass, MAIN_EVENT modes 0x12 and 0x10 are each
                                // sent the value 0. The version flag is then cleared, and step 8
                                // waits for the device to report again.
                                hgUSB.SendDataDouble(hgComm.MAIN_EVENT, 0x12, 0);
                                hgUSB.SendDataDouble(hgComm.MAIN_EVENT, 0x10, 0);
                                MainModuleVersionReceived = false;
                                hgUSB.ListRemoveAll();
                                progressStep.Value = 100;
                                progressTotal.Value = 60;
                                WaitCount = 0;
                                ChangeStep(8);
                            }
                        }
                    }
                    break;
                case 8:
                    // Final wait. Once the version record arrives, the buttons come back and the
                    // step returns to idle, whose next tick polls again and enables Upgrade.
                    progressStep.Value = (int)(WaitCount % 100);
                    WaitCount++;
                    if ((MainModuleVersionReceived == false) || CheckCamModeNormal() == false)
                    {
                        SetLabelInvoke(lblInstruction, "Wating for Model and Version Information", Color.Blue);
                        SendModuleVersion();
                    }
                    else
                    {
                        SetLabelInvoke(lblInstruction, "Upgrade All Finished", Color.Blue);
                        SetTextInvoke(txtHistory, "Upgrade All Finished" + System.Environment.NewLine + txtHistory.Text, Color.Navy);
                        btnUpgrade.Enabled = btnClose.Enabled = true;
                        cbCamParameterBackup.Enabled = true;
                        progressStep.Value = 100;
                        progressTotal.Value = 100;

                        ChangeStep(0);
                    }
                    break;
            }
            // The common error exit for every step returns to idle and enables Close and the
            // backup option. The idle step enables Upgrade again on the next tick.
            if (bError)
            {
                btnClose.Enabled = true;
                btnUpgrade.Enabled = false;
                cbCamParameterBackup.Enabled = true;

                ChangeStep(0);

                SetLabelInvoke(lblInstruction, ErrorMessage, Color.Red);
            }
            System.Windows.Forms.Application.DoEvents();
        }

        private bool CanDataBackup()
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the parameter grid with one MAIN_EVENT row, the MAIN rows and then 60 rows for
        /// each of four camera modules. With the backup option off, it leaves the grid empty. Each
        /// row's module and mode text is what SendAllRequests, btnSendAll_Click and SetDataField
        /// parse, so both must stay valid hex for Hex2Byte.
        /// </summary>
        public void AddGridRows()
        {
            dataGridView1.Rows.Clear();
            if (cbCamParameterBackup.Checked == false)
            {
                return;
            }
            DataGridViewRowCollection rows = dataGridView1.Rows;
            string[] CamPos = new string[4];
            string[] CamAddr = new string[4];
            int i = 0;
            rows.Add("Main Event", "0xE0", "DFU MODE 진입 ", "0x14", "");
            dataGridView1.Rows.Add("Main", "0xF0", "|-------------------- > ", "0x00", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Model", "0x42", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Version", "0x40", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Serial Number", "0x41", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Wheel Direction", "0x70", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Buzzer 키", "0x81", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Buzzer 키 횟수", "0x82", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Wheel Lock 키", "0x83", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Wheel Lock 키 횟수", "0x84", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Wheel On Off(2 Touch Mode)", "0x85", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 시동키", "0x86", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 키 횟수", "0x87", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Right Click Area", "0x88", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Right Click Time", "0x89", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Double Click Area", "0x8A", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Double Click Time", "0x8B", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Wheel 둔감도", "0x8C", "");

            dataGridView1.Rows.Add("Main", "0xF0", "좌표필터 사용", "0x8D", "");
            dataGridView1.Rows.Add("Main", "0xF0", "좌표필터 값", "0x8E", "");

            dataGridView1.Rows.Add("Main", "0xF0", "강제 딜레이", "0x8F", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Serial", "0x90", "");
            dataGridView1.Rows.Add("Main", "0xF0", "USB", "0x91", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Buzzer", "0x92", "");
            dataGridView1.Rows.Add("Main", "0xF0", "LED", "0x93", "");

            dataGridView1.Rows.Add("Main", "0xF0", "가로 사이즈", "0x94", "");
            dataGridView1.Rows.Add("Main", "0xF0", "세로 사이즈", "0x95", "");

            dataGridView1.Rows.Add("Main", "0xF0", "HHH_TOP", "0x96", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HHH_BOTTOM", "0x97", "");

            dataGridView1.Rows.Add("Main", "0xF0", "왼쪽 카메라 여백", "0x98", "");
            dataGridView1.Rows.Add("Main", "0xF0", "오른쪽 카메라 여백", "0x99", "");
            dataGridView1.Rows.Add("Main", "0xF0", "아래쪽 카메라 여백", "0x9A", "");
            dataGridView1.Rows.Add("Main", "0xF0", "위에서 카메라 까지 거리", "0x9B", "");
            
            dataGridView1.Rows.Add("Main", "0xF0", "Puck 사이즈", "0x9C", "");
            dataGridView1.Rows.Add("Main", "0xF0", "렌즈 왜곡 상태", "0x9D", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Touch Size 제한", "0x9E", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Touch Size Check OK", "0x9F", "");


            dataGridView1.Rows.Add("Main", "0xF0", "Calibration Mode", "0xA2", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 기준 x(A)", "0xA3", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 기준 y(B)", "0xA4", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 중심 x", "0xA7", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 중심 y", "0xA8", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 비율 x", "0xA9", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration 비율 y", "0xAA", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Touch Point Max", "0xAB", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Camera Total Number", "0xAC", "");


            //ADD FOR CONDITION ADAPTATION
            dataGridView1.Rows.Add("Main", "0xF0", "좌표필터 Auto", "0xAD", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Left-Right Flip", "0xAE", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Up-Down Flip", "0xAF", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Change X and Y", "0xB0", "");
            dataGridView1.Rows.Add("Main", "0xF0", "OS Mode", "0xB1", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Touch Mouse Selection", "0xB2", "");
            dataGridView1.Rows.Add("Main", "0xF0", "System Run Mode", "0xB3", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Touch Install Complete", "0xB4", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Touch Insensibility 1st", "0xB5", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Touch Insensibility Keep", "0xB6", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Nail Top Mode", "0xB7", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Calibration Forced", "0xB8", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 0 lh", "0xBA", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 0 rh", "0xBB", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 1 lh", "0xBC", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 1 rh", "0xBD", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 2 lh", "0xBE", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 2 rh", "0xBF", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 3 lh", "0xC0", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 3 rh", "0xC1", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 4 lh", "0xC2", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 4 rh", "0xC3", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 5 lh", "0xC4", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Pair shift angle 5 rh", "0xC5", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0X0", "0XC6", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0X1", "0XC7", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0X2", "0XC8", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0X3", "0XC9", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1X0", "0XCA", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1X1", "0XCB", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1X2", "0XCC", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1X3", "0XCD", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2X0", "0XCE", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2X1", "0XCF", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2X2", "0XD0", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2X3", "0XD1", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3X0", "0XD2", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3X1", "0XD3", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3X2", "0XD4", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3X3", "0XD5", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4X0", "0XD6", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4X1", "0XD7", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4X2", "0XD8", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4X3", "0XD9", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5X0", "0XDA", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5X1", "0XDB", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5X2", "0XDC", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5X3", "0XDD", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0Y0", "0XDE", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0Y1", "0XDF", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0Y2", "0XE0", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE0Y3", "0XE1", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1Y0", "0XE2", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1Y1", "0XE3", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1Y2", "0XE4", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE1Y3", "0XE5", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2Y0", "0XE6", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2Y1", "0XE7", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2Y2", "0XE8", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE2Y3", "0XE9", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3Y0", "0XEA", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3Y1", "0XEB", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3Y2", "0XEC", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE3Y3", "0XED", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4Y0", "0XEE", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4Y1", "0XEF", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4Y2", "0XF0", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE4Y3", "0XF1", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5Y0", "0XF2", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5Y1", "0XF3", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5Y2", "0XF4", "");
            dataGridView1.Rows.Add("Main", "0xF0", "PAIR_SAVE_COORDINATE5Y3", "0XF5", "");

            dataGridView1.Rows.Add("Main", "0xF0", "MidBasisShiftAngle_LT", "0XF6", "");
            dataGridView1.Rows.Add("Main", "0xF0", "MidBasisShiftAngle_RT", "0XF7", "");
            dataGridView1.Rows.Add("Main", "0xF0", "MidBasisShiftAngle_RB", "0XF8", "");
            dataGridView1.Rows.Add("Main", "0xF0", "MidBasisShiftAngle_LB", "0XF9", "");

            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_INSTALL_COMPLETE", "0X71", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_USE", "0X72", "");

            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_USE", "0X10", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_STANDARD", "0X11", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_COUNT", "0X12", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_COORDINATE_X0", "0X13", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_COORDINATE_Y0", "0X14", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_COORDINATE_X1", "0X15", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_COORDINATE_Y1", "0X16", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_EMPTYAREA_X", "0X17", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP1_EMPTYAREA_Y", "0X18", "");

            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_USE", "0X20", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_STANDARD", "0X21", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_COUNT", "0X22", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_COORDINATE_X0", "0X23", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_COORDINATE_Y0", "0X24", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_COORDINATE_X1", "0X25", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_COORDINATE_Y1", "0X26", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_EMPTYAREA_X", "0X27", "");
            dataGridView1.Rows.Add("Main", "0xF0", "HOTKEY_GROUP2_EMPTYAREA_Y", "0X28", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Threshold Setting Time", "0X2A", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Swap Left / Right", "0X2B", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Swap Up / Down", "0X2C", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Forced Multi-Touch", "0X73", "");
            dataGridView1.Rows.Add("Main", "0xF0", "Boot Auto Setting", "0X29", "");

            dataGridView1.Rows.Add("Main", "0xF0", "Auto Setting Mode", "0xFB", "");

            dataGridView1.Rows.Add("Main", "0xF0", "CAM Direction", "0X30", "");
            dataGridView1.Rows.Add("Main", "0xF0", "-90도 회전", "0xFC", "");
            dataGridView1.Rows.Add("Main", "0xF0", "+90도 회전", "0xFD", "");
            dataGridView1.Rows.Add("Main", "0xF0", "CAM DISTORTION SELECT", "0X31", "");
            dataGridView1.Rows.Add("Main", "0xF0", "IR PAN MODE", "0X32", "");
            // CamPos and CamAddr pair each camera's label with its module byte text, in the same
            // index order.
            CamPos[0] = "Cam 0 (Top Left)";
            CamPos[1] = "Cam 1 (Top Right)";
            CamPos[2] = "Cam 2 (Bottom Left)";
            CamPos[3] = "Cam 3 (Bottom Right)";
            CamAddr[0] = "0xF5";
            CamAddr[1] = "0xF6";
            CamAddr[2] = "0xF7";
            CamAddr[3] = "0xF8";

            // Cams
            for (i = 0; i < 4; i++)
            {
                // Each camera block adds the same 60 modes under module 0xF5, 0xF6, 0xF7 and 0xF8
                // in turn, headed by a 0x00 row.
                rows.Add(CamPos[i], CamAddr[i], "|-------------------->", "0x00", "");

                rows.Add(CamPos[i], CamAddr[i], "Model", "0x42", "");
                rows.Add(CamPos[i], CamAddr[i], "Version", "0x40", "");
                rows.Add(CamPos[i], CamAddr[i], "Serial Number", "0x41", "");
                rows.Add(CamPos[i], CamAddr[i], "On Time", "0xA0", "");
                rows.Add(CamPos[i], CamAddr[i], "Off Time", "0xA1", "");

                rows.Add(CamPos[i], CamAddr[i], "최외각 Min", "0x50", "");
                rows.Add(CamPos[i], CamAddr[i], "최와각 Max", "0x51", "");
                rows.Add(CamPos[i], CamAddr[i], "임계값 비율", "0x52", "");
                rows.Add(CamPos[i], CamAddr[i], "임계값 증감 계수", "0x53", "");
                rows.Add(CamPos[i], CamAddr[i], "신호 레벨 Low", "0x54", "");

                rows.Add(CamPos[i], CamAddr[i], "-각 user k 계수(u-k)", "0x55", "");
                rows.Add(CamPos[i], CamAddr[i], "user 코너 픽셀(uck)", "0x56", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 user k 계수(u+k)", "0x57", "");

                rows.Add(CamPos[i], CamAddr[i], "전체이동된 각도", "0x58", "");
                rows.Add(CamPos[i], CamAddr[i], "현재 렌즈 중심 기준 픽셀", "0x59", "");
                rows.Add(CamPos[i], CamAddr[i], "현재 렌즈 중심 변경 픽셀", "0x5A", "");
                rows.Add(CamPos[i], CamAddr[i], "전체 이동 픽셀", "0x5B", "");

                rows.Add(CamPos[i], CamAddr[i], "-각 k 계수(b-k)", "0X5C", "");
                rows.Add(CamPos[i], CamAddr[i], "코너 필셀(bck)", "0X5D", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 k 계수(b+k)", "0X5E", "");

                rows.Add(CamPos[i], CamAddr[i], "-각 x^3 계수 (-f3)", "0x5F", "");
                rows.Add(CamPos[i], CamAddr[i], "-각 x^2 계수 (-f2)", "0x60", "");
                rows.Add(CamPos[i], CamAddr[i], "-각 x^1 계수 (-f1)", "0x61", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^3 계수 (+f3)", "0x62", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^2 계수 (+f2)", "0x63", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^1 계수 (+f1)", "0x64", "");

                rows.Add(CamPos[i], CamAddr[i], "-각 x^6 계수 (-g6)", "0x65", "");
                rows.Add(CamPos[i], CamAddr[i], "-각 x^5 계수 (-g5)", "0x66", "");
                rows.Add(CamPos[i], CamAddr[i], "-각 x^4 계수 (-g4)", "0x67", "");
                rows.Add(CamPos[i], CamAddr[i], "-각 x^3 계수 (-g3)", "0x68", "");
                rows.Add(CamPos[i], CamAddr[i], "-각 x^2 계수 (-g2)", "0x69", "");
                rows.Add(CamPos[i], CamAddr[i], "-각 x^1 계수 (-g1)", "0x6A", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^6 계수 (+g6)", "0x6B", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^5 계수 (+g5)", "0x6C", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^4 계수 (+g4)", "0x6D", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^3 계수 (+g3)", "0x6E", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^2 계수 (+g2)", "0x6F", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 x^1 계수 (+g1)", "0x70", "");

                rows.Add(CamPos[i], CamAddr[i], "설치 기준 픽셀", "0x71", "");
                rows.Add(CamPos[i], CamAddr[i], "설치 기준 각도", "0x72", "");
                rows.Add(CamPos[i], CamAddr[i], "픽셀 증가 방향", "0x73", "");

                rows.Add(CamPos[i], CamAddr[i], "-각 JIG 편차보정(-r)", "0x74", "");
                rows.Add(CamPos[i], CamAddr[i], "+각 JIG 편차보정(+r)", "0x75", "");

                rows.Add(CamPos[i], CamAddr[i], "Image-Width", "0x90", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-Height", "0x91", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-노출 시간", "0x92", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-Analog Gain", "0x93", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-윈도우 X 좌표 조정", "0x94", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-윈도우 Y 좌표 조정", "0x95", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-윈도우 X 해상도 조정", "0x96", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-윈도우 Y 해상도 조정", "0x97", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-윈도우 Horizonal Blank 조정", "0x98", "");
                rows.Add(CamPos[i], CamAddr[i], "Image-윈도우 Vertical Blank 조정", "0x99", "");
                rows.Add(CamPos[i], CamAddr[i], "0도 기준 Shift Angle", "0x9A", "");
                rows.Add(CamPos[i], CamAddr[i], "CAM AGC(코너) VALUE", "0x9B", "");
                rows.Add(CamPos[i], CamAddr[i], "CAM 0도 Pixel", "0xB1", "");
                rows.Add(CamPos[i], CamAddr[i], "CAM 45도 Pixel", "0xB2", "");
                rows.Add(CamPos[i], CamAddr[i], "CAM 90도 Pixel", "0xB3", "");
                rows.Add(CamPos[i], CamAddr[i], "CAM Minimum Level", "0x9D", "");
            }
        }

        /// <summary>
        /// Requests every grid row's value in row order, resending once when no record with that
        /// module and mode comes within the wait, then sets b_TransmitEnded for step 2. Each row
        /// also sleeps 100 ms between two DoEvents calls. The 240 camera rows alone therefore keep
        /// one pass running for more than 24 s, all inside a single tick.
        /// </summary>
        public void SendAllRequests()
        {
            int rowCount = dataGridView1.RowCount;
            for (int i = 0; i < (rowCount - 1); ++i)
            {
                try
                {
                    double iRatio = i / (double)(rowCount - 1) * 100;
                    SetControlPropertyValue(progressStep, "Value", (int)iRatio);
                    byte Module = Hex2Byte(dataGridView1[1, i].Value.ToString());
                    byte Mode = Hex2Byte(dataGridView1[3, i].Value.ToString());
                    hgUSB.SendRequest(Module, Mode);
                    if (WaitForReceiving(Module, Mode) == false)
                    {
                        hgUSB.SendRequest(Module, Mode);
                    }
                }
                catch (ArgumentOutOfRangeException e)
                {
                    System.Console.WriteLine("Error: {0}", e.Message);
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            b_TransmitEnded = true;
        }

        /// <summary>
        /// Writes the running upgrade to tmpFwUpgradeMain.bak in the user's app-data folder with a
        /// BinaryWriter: window position, control states, progress, flags, transfer state, file
        /// name, history, the stored command, the firmware image and the labels.
        /// RestoreVariableValues reads the same fields back in the same order, so a field added
        /// here must be added there at the same place. The boot image is not written; after a
        /// resume only AfterReconnectUSB brings it back.
        /// </summary>
        private void BackupVariableValues()
        {
            string BackupFileName = System.Windows.Forms.Application.UserAppDataPath + "\\tmpFwUpgradeMain.bak";
            // An old file is deleted first because FileMode.CreateNew throws when the file already
            // exists.
            if (System.IO.File.Exists(BackupFileName))
            {
                System.IO.File.Delete(BackupFileName);
            }
            System.IO.FileStream BackupFileStream = new System.IO.FileStream(BackupFileName, System.IO.FileMode.CreateNew);
            System.IO.BinaryWriter BackupFileStreamWriter = new System.IO.BinaryWriter(BackupFileStream);

            try
            {
                BackupFileStreamWriter.Write(this.Left);
                BackupFileStreamWriter.Write(this.Top);
                BackupFileStreamWriter.Write(btnUpgrade.Enabled);
                BackupFileStreamWriter.Write(btnClose.Enabled);
                BackupFileStreamWriter.Write(cbCamParameterBackup.Enabled);
                BackupFileStreamWriter.Write(cbCamParameterBackup.Checked);

                BackupFileStreamWriter.Write(progressTotal.Value);
                BackupFileStreamWriter.Write(progressStep.Value);

                BackupFileStreamWriter.Write(MainModuleVersionReceived);
                BackupFileStreamWriter.Write(b_TransmitStarted);
                BackupFileStreamWriter.Write(b_TransmitEnded);

                BackupFileStreamWriter.Write(m_Module);
                BackupFileStreamWriter.Write(m_iState);
                BackupFileStreamWriter.Write(m_FirmwareFileName);

                BackupFileStreamWriter.Write(m_CurrentState);
                BackupFileStreamWriter.Write(m_iModel);
                BackupFileStreamWriter.Write(m_iVersion);

                // The transmit flags are written a second time here, and the reader consumes both
                // copies, so the pair must stay in both methods.
                BackupFileStreamWriter.Write(b_TransmitStarted);
                BackupFileStreamWriter.Write(b_TransmitEnded);
                BackupFileStreamWriter.Write(i_TransmitCount);

                BackupFileStreamWriter.Write(txtHistory.Text);

                // A leading flag, true when there is no block, tells the reader whether 65 command
                // bytes follow.
                bool NotUsedLastCmd;
                if (m_LastCmdBlock == null)
                {
                    NotUsedLastCmd = true;
                }
                else
                {
                    NotUsedLastCmd = false;
                }
                BackupFileStreamWriter.Write(NotUsedLastCmd);
                if (NotUsedLastCmd == false)
                {
                    BackupFileStreamWriter.Write(m_LastCmdBlock);
                }

                BackupFileStreamWriter.Write(m_FwFileLength);
                BackupFileStreamWriter.Write(m_FwCRC);
                // Image bytes follow only when the length is positive, and the reader applies the
                // same test.
                if (m_FwFileLength > 0)
                {
                    BackupFileStreamWriter.Write(m_FwBuffer);
                }
                BackupFileStreamWriter.Write(m_FrameCount);

                BackupFileStreamWriter.Write(this.lblModel.Text);
                BackupFileStreamWriter.Write(this.lblVersion.Text);
                BackupFileStreamWriter.Write(this.lblTargetVersion.Text);

                bool NotUsedBackupDataFileName;
                if (BackupDataFileName == null)
                {
                    NotUsedBackupDataFileName = true;
                }
                else
                {
                    NotUsedBackupDataFileName = false;
                }
                BackupFileStreamWriter.Write(NotUsedBackupDataFileName);
                if (NotUsedBackupDataFileName == false)
                {
                    BackupFileStreamWriter.Write(BackupDataFileName);
                }
            }
            catch (Exception)
            {
                // A resume file that could not be written whole is closed and not left behind.
                BackupFileStreamWriter.Close();
                System.IO.File.Delete(BackupFileName);
                throw;
            }
            // Closing the writer closes its stream as well, so the second close has no further
            // effect.
            BackupFileStreamWriter.Close();
            BackupFileStream.Close();
        }

        /// <summary>
        /// Runs on every Load and does nothing without a resume file. The read order mirrors
        /// BackupVariableValues.
        /// </summary>
        private void RestoreVariableValues()
        {
            string BackupFileName = System.Windows.Forms.Application.UserAppDataPath + "\\tmpFwUpgradeMain.bak";
            if (System.IO.File.Exists(BackupFileName))
            {
                System.IO.FileStream BackupFileStream = new System.IO.FileStream(BackupFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader BackupFileStreamReader = new System.IO.BinaryReader(BackupFileStream);

                try
                {
                    this.Left = BackupFileStreamReader.ReadInt32();
                    this.Top = BackupFileStreamReader.ReadInt32();
                    this.SetDesktopLocation(this.Left, this.Top);
                    btnUpgrade.Enabled = BackupFileStreamReader.ReadBoolean();
                    btnClose.Enabled = BackupFileStreamReader.ReadBoolean();
                    cbCamParameterBackup.Enabled = BackupFileStreamReader.ReadBoolean();
                    cbCamParameterBackup.Checked = BackupFileStreamReader.ReadBoolean();

                    // A saved progress value outside 0..100, or a file that ends early, throws
                    // into the catch below.
                    progressTotal.Value = BackupFileStreamReader.ReadInt32();
                    progressStep.Value = BackupFileStreamReader.ReadInt32();

                    MainModuleVersionReceived = BackupFileStreamReader.ReadBoolean();
                    b_TransmitStarted = BackupFileStreamReader.ReadBoolean();
                    b_TransmitEnded = BackupFileStreamReader.ReadBoolean();

                    m_Module = BackupFileStreamReader.ReadByte();
                    // The transfer sub-state comes back as well. A run saved during a wait resumes
                    // in sub-state 7 and keeps retrying the restored command.
                    m_iState = BackupFileStreamReader.ReadInt32();
                    m_FirmwareFileName = BackupFileStreamReader.ReadString();

                    m_CurrentState = BackupFileStreamReader.ReadInt32();
                    m_iModel = BackupFileStreamReader.ReadInt32();
                    m_iVersion = BackupFileStreamReader.ReadInt32();

                    b_TransmitStarted = BackupFileStreamReader.ReadBoolean();
                    b_TransmitEnded = BackupFileStreamReader.ReadBoolean();
                    i_TransmitCount = BackupFileStreamReader.ReadInt32();

                    txtHistory.Text = BackupFileStreamReader.ReadString();

                    bool NotUsedLastCmd = BackupFileStreamReader.ReadBoolean();
                    if (NotUsedLastCmd == false)
                    {
                        // 65 matches the fixed block size written by BackupVariableValues.
                        m_LastCmdBlock = BackupFileStreamReader.ReadBytes(65);
                    }

                    m_FwFileLength = BackupFileStreamReader.ReadInt32();
                    m_FwCRC = BackupFileStreamReader.ReadUInt16();
                    if (m_FwFileLength > 0)
                    {
                        m_FwBuffer = BackupFileStreamReader.ReadBytes(m_FwFileLength);
                    }
                    m_FrameCount = BackupFileStreamReader.ReadUInt16();

                    lblModel.Text = BackupFileStreamReader.ReadString();
                    lblVersion.Text = BackupFileStreamReader.ReadString();
                    lblTargetVersion.Text = BackupFileStreamReader.ReadString();

                    bool NotUsedBackupDataFileName = BackupFileStreamReader.ReadBoolean();
                    if (NotUsedBackupDataFileName == false)
                    {
                        BackupDataFileName = BackupFileStreamReader.ReadString();
                    }
                }
                catch (Exception)
                {
                    // A truncated or corrupt resume file is closed and dropped, and the window starts
                    // idle: what was read of the step, the version flag, the stored command and the
                    // image is cleared, and Close and the backup option are enabled again.
                    BackupFileStreamReader.Close();
                    System.IO.File.Delete(BackupFileName);
                    m_CurrentState = 0;
                    MainModuleVersionReceived = false;
                    m_LastCmdBlock = m_FwBuffer = null;
                    m_FwFileLength = 0;
                    btnClose.Enabled = cbCamParameterBackup.Enabled = true;
                    return;
                }

                BackupFileStreamReader.Close();
                BackupFileStream.Close();

                // The file is deleted once it has been read, so each resume happens once. Closing
                // again mid-upgrade writes a new file.
                ChangeStep(m_CurrentState);
                System.IO.File.Delete(BackupFileName);
                // Re-reads the firmware file by its saved name. When the file still parses, both
                // images are reloaded and the buffer read above is replaced. When it does not, the
                // images are cleared, so a run that still had an image to write (steps 1 to 5) is
                // aborted to idle rather than skipping to its end.
                if (AfterReconnectUSB() == false && m_CurrentState < 6)
                {
                    ChangeStep(0);
                    btnClose.Enabled = cbCamParameterBackup.Enabled = true;
                }
            }
        }

        private void groupBox4_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hidden by Load. It returns the window to idle: it deletes the resume file, clears the
        /// step, the transfer sub-state, the transmit flags, the history and the file name, and
        /// leaves no step label highlighted.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            string BackupFileName = System.Windows.Forms.Application.UserAppDataPath + "\\tmpFwUpgradeMain.bak";
            if (System.IO.File.Exists(BackupFileName))
            {
                System.IO.File.Delete(BackupFileName);
            }

            MainModuleVersionReceived = false;
            b_TransmitStarted = false;
            b_TransmitEnded = false;
            m_iState = 0;

            m_CurrentState = 0;
            b_TransmitStarted = false;
            b_TransmitEnded = false;
            i_TransmitCount = 0;

            txtHistory.Text = "";
            m_FirmwareFileName = "";

            ChangeStep(m_CurrentState);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainFwUpgrade));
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
            this.btnDefault = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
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
            this.lbl7.Size = new System.Drawing.Size(170, 12);
            this.lbl7.TabIndex = 2;
            this.lbl7.Text = "7.  Restore MAIN Parameters";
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
            this.lbl3.Size = new System.Drawing.Size(162, 12);
            this.lbl3.TabIndex = 0;
            this.lbl3.Text = "3.  Upgrade MAIN Firmware";
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Location = new System.Drawing.Point(14, 50);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(169, 12);
            this.lbl2.TabIndex = 0;
            this.lbl2.Text = "2.  Backup MAIN Parameters";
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
            this.openFileDialog1.FileName = "*.MCM";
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
            this.label2.Size = new System.Drawing.Size(100, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "Target Version : ";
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
            this.groupBox4.Enter += new System.EventHandler(this.groupBox4_Enter);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbCamParameterBackup);
            this.groupBox5.Location = new System.Drawing.Point(277, 60);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(393, 220);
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
            this.cbCamParameterBackup.Size = new System.Drawing.Size(265, 16);
            this.cbCamParameterBackup.TabIndex = 29;
            this.cbCamParameterBackup.Text = "Backup and Restore Controller Parameters";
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
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(525, 521);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(145, 30);
            this.btnDefault.TabIndex = 218;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = false;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // frmMainFwUpgrade
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(681, 572);
            this.Controls.Add(this.btnDefault);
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMainFwUpgrade";
            this.Text = "Controller Firmware Upgrade";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMainFwUpgrade_FormClosing);
            this.Load += new System.EventHandler(this.frmMainFwUpgrade_Load);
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
        #endregion

    }
}
