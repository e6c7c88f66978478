using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Camera Image" window. Its button is hidden in the installer build (outside the 520 x 545
    /// window), so it stays in its plainest form: it opens and closes.
    /// </summary>
    public class frmCameraImage : Form
    {
        /// <summary>
        /// Names the camera module whose image is shown: 0xf5 Left Top, 0xf6 Right Top, 0xf7 Right
        /// Bottom, 0xf8 Left Bottom.
        /// </summary>
        public void SelectCamera(byte module)
        {
            Text = "Camera Image 0x" + module.ToString("X2");
        }

        public frmCameraImage(frmMain pParent)
        {
            Text = "Camera Image";
        }
    }
}
