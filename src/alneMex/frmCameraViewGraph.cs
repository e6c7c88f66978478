using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// Shows a saved waveform table (placeholder until its job is written).
    /// </summary>
    public class frmCameraViewGraph : Form
    {
        public byte[] tmpCam0_DF = new byte[1430], tmpCam0_CT = new byte[1430], tmpCam0_FD = new byte[1430];
        public byte[] tmpCam1_DF = new byte[1430], tmpCam1_CT = new byte[1430], tmpCam1_FD = new byte[1430];
        public byte[] tmpCam2_DF = new byte[1430], tmpCam2_CT = new byte[1430], tmpCam2_FD = new byte[1430];
        public byte[] tmpCam3_DF = new byte[1430], tmpCam3_CT = new byte[1430], tmpCam3_FD = new byte[1430];
        public byte tmpCam0_OnTime, tmpCam1_OnTime, tmpCam2_OnTime, tmpCam3_OnTime;
        public bool isDorrovel;
        public double tmpCam0_Gain, tmpCam1_Gain, tmpCam2_Gain, tmpCam3_Gain;
        public double tmpCam0_Exposure, tmpCam1_Exposure, tmpCam2_Exposure, tmpCam3_Exposure;

        public void DrawGraph()
        {
        }
    }
}
