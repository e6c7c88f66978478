namespace alneMex
{
    /// <summary>
    /// "Keyboard Config" window: the key settings of the main board.
    /// </summary>
    public class frmKeyboardConfig : frmMainSettings
    {
        public frmKeyboardConfig(frmMain pParent)
            : base(pParent, "frmKeyboardConfig", "Keyboard Config",
                new byte[] { 0x81, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87 },
                new string[] { "Buzzer Key", "Buzzer Key Count", "Wheel Lock Key", "Wheel Lock Key Count", "Wheel On Off(2 Touch Mode)", "Calibration Key", "Calibration Key Count" })
        {
            FormClosed += delegate { hgFrmMain.hgKeyboardConfig = null; };
        }
    }
}
