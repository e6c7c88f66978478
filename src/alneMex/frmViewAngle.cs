using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "View Angle" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window), so it stays in its plainest form: it opens and closes.
    /// </summary>
    public class frmViewAngle : Form
    {
        public frmViewAngle(frmMain pParent)
        {
            Text = "View Angle";
        }
    }
}
