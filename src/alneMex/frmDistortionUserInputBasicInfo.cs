/*
 * A margins dialog whose four fields are filled from the owner form when it is built and written
 * back to the owner on OK. The owner is tried as frmCalibTest first, and any other owner is cast
 * to frmDistortionUserInput. The OK and Cancel buttons also close the dialog through their
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// Margins dialog of the lens calibration (frmDistortionUserInput) and the calibration test
    /// (frmCalibTest): the left, right, top and bottom margins between the touch area and the
    /// screen, in the units of the touch width (F0/94). OK sets the caller's LMargin, RMargin,
    /// TMargin and BMargin; Cancel leaves them.
    /// </summary>
    public class frmDistortionUserInputBasicInfo : Form
    {
        private Form hgParent;
        /// <summary>
        /// Index 0 to 3 is left, right, top, bottom, the order GetMargins and btnOK_Click also use.
        /// </summary>
        private NumericUpDown[] numMargins = new NumericUpDown[4];
        private Button btnOK;
        private Button btnCancel;

        public frmDistortionUserInputBasicInfo(Form pParent)
        {
            hgParent = pParent;
            InitializeComponent();
            double[] margins = GetMargins();
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside 0 to 100000,
            // for example a margin of -1.
            for (int i = 0; i < 4; i++) numMargins[i].Value = (decimal)margins[i];
        }

        private void InitializeComponent()
        {
            string[] names = { "Left Margin", "Right Margin", "Top Margin", "Bottom Margin" };
            for (int i = 0; i < 4; i++)
            {
                Label label = new Label();
                label.Text = names[i];
                label.Location = new Point(12, 15 + i * 30);
                label.Size = new Size(100, 20);
                numMargins[i] = new NumericUpDown();
                numMargins[i].Name = "numMargin" + i;
                numMargins[i].Maximum = 100000;
                numMargins[i].DecimalPlaces = 1;
                numMargins[i].Location = new Point(120, 12 + i * 30);
                numMargins[i].Size = new Size(100, 20);
                Controls.Add(label);
                Controls.Add(numMargins[i]);
            }
            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Location = new Point(40, 135);
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(130, 135);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(240, 175);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = "Margins";
        }

        private double[] GetMargins()
        {
            // as yields null for any other owner type, and the cast below then throws
            // InvalidCastException for an owner that is neither form.
            frmCalibTest calib = hgParent as frmCalibTest;
            if (calib != null) return new double[] { calib.LMargin, calib.RMargin, calib.TMargin, calib.BMargin };
            frmDistortionUserInput lens = (frmDistortionUserInput)hgParent;
            return new double[] { lens.LMargin, lens.RMargin, lens.TMargin, lens.BMargin };
        }

        /// <summary>
        /// The owner's margins are set before ShowDialog returns OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            double[] m = new double[4];
            for (int i = 0; i < 4; i++) m[i] = (double)numMargins[i].Value;
            frmCalibTest calib = hgParent as frmCalibTest;
            if (calib != null)
            {
                calib.LMargin = m[0]; calib.RMargin = m[1]; calib.TMargin = m[2]; calib.BMargin = m[3];
            }
            else
            {
                frmDistortionUserInput lens = (frmDistortionUserInput)hgParent;
                lens.LMargin = m[0]; lens.RMargin = m[1]; lens.TMargin = m[2]; lens.BMargin = m[3];
            }
        }
    }
}
