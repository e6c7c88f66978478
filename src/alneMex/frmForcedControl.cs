using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Forced Control" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window); the window only opens and closes.
    /// </summary>
    public class frmForcedControl : Form
    {
        public frmForcedControl(frmMain pParent)
        {
            Text = "Forced Control";
        }
    }
}
