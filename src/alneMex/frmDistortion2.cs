using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Distortion" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window), so it stays in its plainest form: it opens and closes.
    /// </summary>
    public class frmDistortion2 : Form
    {
        private frmMain hgFrmMain;

        public frmDistortion2(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Distortion";
            FormClosed += delegate { hgFrmMain.hgFrmDistortion2 = null; };
        }
    }
}
