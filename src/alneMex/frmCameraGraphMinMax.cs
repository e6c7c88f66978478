using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// Camera waveform window of boards below the Dorrovel codes: the same screen as
    /// frmDorrovelCameraSetup, tracked by frmMain under its own field (cleared on closing).
    /// </summary>
    public class frmCameraGraphMinMax : frmDorrovelCameraSetup
    {
        public frmCameraGraphMinMax(frmMain pParent) : base(pParent)
        {
        }
    }
}
