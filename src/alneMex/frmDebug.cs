using System;
using System.Text;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Debug Window": shows, as text, what the device sends on the debug (0xEE) and error (0xEF)
    /// modules, one line per reply. Opened by Debug Window and by System Check.
    /// </summary>
    public class frmDebug : Form
    {
        private frmMain hgFrmMain;
        private hgComm hgUSB;
        private TextBox txtDebug;

        public frmDebug(frmMain pParent)
        {
            hgFrmMain = pParent;
            hgUSB = hgFrmMain.hgUSB;
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtDebug = new TextBox();
            this.txtDebug.Name = "txtDebug";
            this.txtDebug.Multiline = true;
            this.txtDebug.ReadOnly = true;
            this.txtDebug.ScrollBars = ScrollBars.Vertical;
            this.txtDebug.Dock = DockStyle.Fill;
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.txtDebug);
            this.Name = "frmDebug";
            this.Text = "Debug Window";
            this.FormClosed += new FormClosedEventHandler(this.frmDebug_FormClosed);
        }

        /// <summary>
        /// Only complete replies from the device are shown; the long data is read as text up to its
        /// trailing zero bytes. Replies arrive on the USB thread. The event that a write raises on
        /// the UI thread shares the record, which a fast reply may already have marked Received, so
        /// it is skipped.
        /// </summary>
        private void IncommingDataHandler(object sender, hgData e)
        {
            if ((e.Module == hgComm.DEBUG_MODULE || e.Module == hgComm.ERROR_MODULE) && e.Status == DataStatusType.Received && InvokeRequired)
            {
                string line = e.Module.ToString("X2") + "/" + e.Mode.ToString("X2") + ": "
                    + Encoding.ASCII.GetString(e.LongData, 0, e.LongDataLen).TrimEnd('\0') + "\r\n";
                try
                {
                    BeginInvoke(new MethodInvoker(delegate { txtDebug.AppendText(line); }));
                }
                catch (Exception) { }
            }
        }

        private void frmDebug_FormClosed(object sender, FormClosedEventArgs e)
        {
            hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
        }
    }
}
