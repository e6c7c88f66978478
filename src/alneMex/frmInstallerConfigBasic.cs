using System;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Installer Config" window (placeholder until its job is written).
    /// </summary>
    public class frmInstallerConfigBasic : Form
    {
        private frmMain hgFrmMain;

        public frmInstallerConfigBasic(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Installer Config";
        }
    }
}
