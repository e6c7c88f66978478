using System;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Installer Config" window (placeholder until its job is written).
    /// </summary>
    public class frmInstallerConfig : Form
    {
        private frmMain hgFrmMain;

        public void btnFactoryInit_Click(object sender, EventArgs e)
        {
        }

        public frmInstallerConfig(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Installer Config";
            FormClosed += delegate { hgFrmMain.hgInstallerConfig = null; };
        }
    }
}
