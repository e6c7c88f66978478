using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Installer Helper" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window), so it stays in its plainest form: it opens and closes.
    /// </summary>
    public class frmInstallerHelp : Form
    {
        private frmMain hgFrmMain;

        public frmInstallerHelp(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Installer Helper";
            FormClosed += delegate { hgFrmMain.hgInstallerHelp = null; };
        }
    }
}
