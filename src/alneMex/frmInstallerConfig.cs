using System;
using System.Drawing;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Installer Config" window of the boards without 4 cameras: the same basic values as
    /// frmInstallerConfigBasic (read on open, written on OK), without the target board shift, and
    /// Factory Init, which the Mini Data Bank also calls as "3. Factory Initialize".
    /// </summary>
    public class frmInstallerConfig : frmInstallerConfigBasic
    {
        private Button btnFactoryInit;

        /// <summary>
        /// Factory Initialize, Erase All Except I2C Address (E0/16 = 3).
        /// </summary>
        public void btnFactoryInit_Click(object sender, EventArgs e)
        {
            hgData ff = hgUSB.FindData(0xE0, 0x16);
            ff.SetDataUser(3);
        }

        public frmInstallerConfig(frmMain pParent) : base(pParent)
        {
            for (int i = 6; i < 8; i++)
            {
                lblValues[i].Visible = false;
                numValues[i].Visible = false;
            }
            btnFactoryInit = new Button();
            btnFactoryInit.Name = "btnFactoryInit";
            btnFactoryInit.Text = "Factory Init";
            btnFactoryInit.Location = new Point(12, 195);
            btnFactoryInit.Size = new Size(208, 23);
            btnFactoryInit.Click += new EventHandler(btnFactoryInit_Click);
            Controls.Add(btnFactoryInit);
            FormClosed += delegate { hgFrmMain.hgInstallerConfig = null; };
        }
    }
}
