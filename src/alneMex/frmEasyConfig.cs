namespace alneMex
{
    /// <summary>
    /// "Easy Config" window: the touch behaviour settings of the main board.
    /// </summary>
    public class frmEasyConfig : frmMainSettings
    {
        public frmEasyConfig(frmMain pParent)
            : base(pParent, "frmEasyConfig", "Easy Config",
                new byte[] { 0x88, 0x89, 0x8A, 0x8B, 0x8C, 0x8D, 0x8E, 0xAD, 0x92, 0x93 },
                new string[] { "Right Click Area", "Right Click Time", "Double Click Area", "Double Click Time", "Wheel Sensitivity", "Coordinate Filter Use", "Coordinate Filter Value", "Coordinate Filter Auto", "Buzzer", "LED" })
        {
            FormClosed += delegate { hgFrmMain.hgEasyConfig = null; };
        }
    }
}
