using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// The easy variant of the V3 main window. The loader's Run_alneMex_easy is never called; the
    /// window holds the link to the device and the 4-camera flag that the dialogs read from it.
    /// </summary>
    public class frmMainEasy : Form
    {
        public hgComm hgUSB;
        public bool bIs4Cams;

        public frmMainEasy()
        {
            hgUSB = new hgComm();
            Text = "TouchV3 Easy";
        }
    }
}
