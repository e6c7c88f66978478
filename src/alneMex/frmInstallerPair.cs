using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Installer Pair" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window), so it stays in its plainest form: it opens and closes.
    /// </summary>
    public class frmInstallerPair : Form
    {
        private frmMain hgFrmMain;

        public frmInstallerPair(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Installer Pair";
            FormClosed += delegate { hgFrmMain.hgInstallerPair = null; };
        }
    }
}
