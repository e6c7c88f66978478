using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "770i" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window); the window only opens and closes.
    /// </summary>
    public class frm770i : Form
    {
        private frmMain hgFrmMain;

        public frm770i(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "770i";
            FormClosed += delegate { hgFrmMain.hgFrm770i = null; };
        }
    }
}
