/*
 * Shows eight numeric boxes: six values read from module F0 of the device when the form loads, and
 * two shift values copied from the main form when it is built. While the form is open, hgComm
 * replies fill the six boxes on the UI thread. OK writes the six values back through hgComm and
 * stores the shifts in the main form; Cancel only closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// Basic values of the installation, entered before the 4-camera check: width (F0/94), height
    /// (F0/95), left, right and bottom camera margins (F0/98, 99, 9A) and top distance (F0/9B),
    /// read from the device on open and written on OK, and the target board shift X/Y that OK
    /// puts into frmMain.iShiftX/iShiftY. Cancel writes nothing.
    /// </summary>
    public class frmInstallerConfigBasic : Form
    {
        protected frmMain hgFrmMain;
        protected hgComm hgUSB;
        /// <summary>
        /// A mode's index here is also the index of its box in numValues, so replies and OK match
        /// modes to boxes by position; boxes 6 and 7 have no mode.
        /// </summary>
        private static readonly byte[] Modes = { 0x94, 0x95, 0x98, 0x99, 0x9A, 0x9B };
        /// <summary>The six values in the order of Modes, then shift X and shift Y.</summary>
        protected NumericUpDown[] numValues = new NumericUpDown[8];
        protected Label[] lblValues = new Label[8];
        protected Button btnOK;
        protected Button btnCancel;

        public frmInstallerConfigBasic(frmMain pParent)
        {
            hgFrmMain = pParent;
            hgUSB = hgFrmMain.hgUSB;
            InitializeComponent();
            // The boxes exist only after InitializeComponent; the shifts must lie within their
            // range of -1000000 to 1000000, as NumericUpDown throws otherwise.
            numValues[6].Value = hgFrmMain.iShiftX;
            numValues[7].Value = hgFrmMain.iShiftY;
        }

        private void InitializeComponent()
        {
            string[] names = { "Width", "Height", "Left Margin", "Right Margin", "Bottom Margin", "Top Distance", "Shift X", "Shift Y" };
            string[] boxes = { "numWidth", "numHeight", "numLeft", "numRight", "numBottom", "numTop", "numShiftX", "numShiftY" };
            for (int i = 0; i < 8; i++)
            {
                lblValues[i] = new Label();
                lblValues[i].Text = names[i];
                lblValues[i].Location = new Point(12, 15 + i * 30);
                lblValues[i].Size = new Size(100, 20);
                numValues[i] = new NumericUpDown();
                numValues[i].Name = boxes[i];
                numValues[i].Minimum = -1000000;
                numValues[i].Maximum = 1000000;
                numValues[i].Location = new Point(120, 12 + i * 30);
                numValues[i].Size = new Size(100, 20);
                Controls.Add(lblValues[i]);
                Controls.Add(numValues[i]);
            }
            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Location = new Point(40, 255);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(130, 255);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(240, 295);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Installer Config";
            Load += new EventHandler(frmInstallerConfigBasic_Load);
            FormClosed += new FormClosedEventHandler(frmInstallerConfigBasic_FormClosed);
        }

        private void frmInstallerConfigBasic_Load(object sender, EventArgs e)
        {
            // The handler is attached before the requests go out, so early replies still reach it;
            // FormClosed detaches an equal delegate.
            hgUSB.OnDataReceived += new DataReceivedEventHandler(IncommingDataHandler);
            foreach (byte mode in Modes) hgUSB.SendRequest(0xF0, mode);
        }

        private void frmInstallerConfigBasic_FormClosed(object sender, FormClosedEventArgs e)
        {
            hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
        }

        /// <summary>
        /// Replies arrive on the reader's thread; each value is put into its box on the UI thread.
        /// </summary>
        private void IncommingDataHandler(object sender, hgData e)
        {
            int i = Array.IndexOf(Modes, e.Mode);
            // A received F0 reply for mode 0x9A gives i = 4, the Bottom Margin box; other modules,
            // modes and statuses are ignored.
            if (e.Module != 0xF0 || i < 0 || e.Status != DataStatusType.Received) return;
            decimal value = (decimal)e.Data;
            try
            {
                // Any exception from posting, such as on a closed form, is dropped, so the reply
                // is lost.
                BeginInvoke(new MethodInvoker(delegate { numValues[i].Value = value; }));
            }
            catch (Exception) { }
        }

        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Modes.Length; i++)
            {
                hgData ff = hgUSB.FindData(0xF0, Modes[i]);
                ff.SetDataUser((double)numValues[i].Value);
            }
            // The shifts leave the dialog only here, after the six device writes.
            hgFrmMain.iShiftX = (int)numValues[6].Value;
            hgFrmMain.iShiftY = (int)numValues[7].Value;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
