/*
 * Shows one grid row per setting mode passed in, named from the parallel names array, and keeps
 * its value column in step with the device. Replies are subscribed to at construction and every
 * mode is requested on load. Each reply refills and recolours its row from whatever thread it
 * arrives on. An edited cell is written to module MAIN when editing ends.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// A window of main board (F0) settings under the Data Bank's names, as Easy Config and
    /// Keyboard Config show them. Each is read on open and shown when the device answers (green
    /// received, blue sent, red edited); an edited value is written through hgComm as the Data Bank
    /// does. F5 writes the flash.
    /// </summary>
    public class frmMainSettings : Form
    {
        protected frmMain hgFrmMain;
        private hgComm hgUSB;
        private DataGridView dataGridView1;
        private byte[] modes;
        private string[] names;

        private delegate void SetDataGridViewCallback(DataGridView tb, string str, int column, int row, Color c);
        /// <summary>
        /// Off the UI thread this posts itself through BeginInvoke, and the posted call then finds
        /// InvokeRequired false and writes the cell; any exception, such as on a closed form, is
        /// dropped.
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
                    BeginInvoke(new SetDataGridViewCallback(SetDataGridViewInvoke), new object[] { tb, str, column, row, c });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Row i shows names[i] and modes[i]; names must be at least as long as modes or
        /// InitializeComponent throws.
        /// </summary>
        public frmMainSettings(frmMain pParent, string name, string title, byte[] settingModes, string[] settingNames)
        {
            modes = settingModes;
            names = settingNames;
            hgFrmMain = pParent;
            hgUSB = hgFrmMain.hgUSB;
            // The handler stays attached until FormClosed, so replies reach this window for its
            // whole life.
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            InitializeComponent();
            Name = name;
            Text = title;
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
            this.ClientSize = new Size(360, 60 + 20 * modes.Length);
            this.Controls.Add(this.dataGridView1);
            this.KeyPreview = true;
            this.Load += new EventHandler(this.frmMainSettings_Load);
            this.KeyUp += new KeyEventHandler(this.frmMainSettings_KeyUp);
            this.FormClosed += new FormClosedEventHandler(this.frmMainSettings_FormClosed);
        }

        private void frmMainSettings_Load(object sender, EventArgs e)
        {
            foreach (byte mode in modes) hgUSB.SendRequest(hgComm.MAIN, mode);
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
            // Rows are added in mode order and users cannot add rows, so e.RowIndex indexes modes.
            // NumberStyles.Number with a null provider uses the current culture, so in English
            // "1,250.5" gives 1250.5.
            if (e.ColumnIndex == 1 && Double.TryParse(Convert.ToString(dataGridView1[1, e.RowIndex].Value), NumberStyles.Number, null, out user_data))
            {
                hgData hgDataValue = hgUSB.FindData(hgComm.MAIN, modes[e.RowIndex]);
                hgDataValue.SetDataUser(user_data);
            }
        }

        private void IncommingDataHandler(object sender, hgData e)
        {
            int i = Array.IndexOf(modes, e.Mode);
            if (e.Module != hgComm.MAIN || i < 0) return;
            Color Colorvalue = Color.Red;
            // Any other status leaves the value red.
            if (e.Status == DataStatusType.Received) Colorvalue = Color.Green;
            else if (e.Status == DataStatusType.RequestSent) Colorvalue = Color.Blue;
            SetDataGridViewInvoke(dataGridView1, e.Data.ToString(), 1, i, Colorvalue);
        }

        private void frmMainSettings_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyPreview lets F5 reach the form even while a grid cell has focus; it writes 0
                // to MAIN_EVENT mode 0x12.
                if (e.KeyCode == Keys.F5)
                {
                    hgData hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12);
                    hgDataValue.SetDataUser(0);
                }
            }
            catch (Exception)
            {
            }
        }

        private void frmMainSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
        }
    }
}
