using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Installer Hotkey" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window), so it stays in its plainest form: it opens and closes.
    /// </summary>
    public class frmInstallerHotkey : Form
    {
        public frmInstallerHotkey(frmMain pParent)
        {
            Text = "Installer Hotkey";
        }
    }
}
