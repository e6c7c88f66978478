using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Easy Config" window: the touch behaviour settings of the main board (F0), under the Data Bank's names.
    /// Each is read on open and shown when the device answers (green received, blue sent, red
    /// edited); an edited value is written through hgComm as the Data Bank does. F5 writes the flash.
    /// </summary>
    public class frmEasyConfig : Form
    {
        private frmMain hgFrmMain;
        private hgComm hgUSB;
        private DataGridView dataGridView1;
        private byte[] modes = { 0x88, 0x89, 0x8A, 0x8B, 0x8C, 0x8D, 0x8E, 0xAD, 0x92, 0x93 };
        private string[] names = { "Right Click Area", "Right Click Time", "Double Click Area", "Double Click Time", "Wheel Sensitivity", "Coordinate Filter Use", "Coordinate Filter Value", "Coordinate Filter Auto", "Buzzer", "LED" };

        private delegate void SetDataGridViewCallback(DataGridView tb, string str, int column, int row, Color c);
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
                    BeginInvoke(new SetDataGridViewCallback(SetDataGridViewInvoke), new object[] { tb, str, column, row, c });
                }
            }
            catch (Exception)
            {
            }
        }

        public frmEasyConfig(frmMain pParent)
        {
            hgFrmMain = pParent;
            hgUSB = hgFrmMain.hgUSB;
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Columns.Add("Setting", "Setting");
            this.dataGridView1.Columns.Add("DataValue", "Data Value");
            this.dataGridView1.Columns[0].ReadOnly = true;
            for (int i = 0; i < modes.Length; i++) this.dataGridView1.Rows.Add(new object[] { names[i], "" });
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.ClientSize = new Size(360, 260);
            this.Controls.Add(this.dataGridView1);
            this.KeyPreview = true;
            this.Name = "frmEasyConfig";
            this.Text = "Easy Config";
            this.Load += new EventHandler(this.frmEasyConfig_Load);
            this.KeyUp += new KeyEventHandler(this.frmEasyConfig_KeyUp);
            this.FormClosed += new FormClosedEventHandler(this.frmEasyConfig_FormClosed);
        }

        private void frmEasyConfig_Load(object sender, EventArgs e)
        {
            foreach (byte mode in modes) hgUSB.SendRequest(0xF0, mode);
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dataGridView1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Red;
        }

        /// <summary>
        /// Text that does not parse is left in the cell, red, and nothing is sent.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            double user_data;
            if (e.ColumnIndex == 1 && Double.TryParse(Convert.ToString(dataGridView1[1, e.RowIndex].Value), NumberStyles.Number, null, out user_data))
            {
                hgData hgDataValue = hgUSB.FindData(0xF0, modes[e.RowIndex]);
                hgDataValue.SetDataUser(user_data);
            }
        }

        private void IncommingDataHandler(object sender, hgData e)
        {
            int i = Array.IndexOf(modes, e.Mode);
            if (e.Module != 0xF0 || i < 0) return;
            Color Colorvalue = Color.Red;
            if (e.Status == DataStatusType.Received) Colorvalue = Color.Green;
            else if (e.Status == DataStatusType.RequestSent) Colorvalue = Color.Blue;
            SetDataGridViewInvoke(dataGridView1, e.Data.ToString(), 1, i, Colorvalue);
        }

        private void frmEasyConfig_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F5)
                {
                    hgData hgDataValue = hgUSB.FindData(0xE0, 0x12);
                    hgDataValue.SetDataUser(0);
                }
            }
            catch (Exception)
            {
            }
        }

        private void frmEasyConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
            hgFrmMain.hgEasyConfig = null;
        }
    }
}
