using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// Camera waveform window of boards below the Dorrovel codes: the same screen as
    /// frmDorrovelCameraSetup, tracked by frmMain under its own field.
    /// </summary>
    public class frmCameraGraphMinMax : frmDorrovelCameraSetup
    {
        public frmCameraGraphMinMax(frmMain pParent) : base(pParent)
        {
            FormClosed += delegate { pParent.hgFrmCameraGraphMinMax = null; };
        }
    }
}
