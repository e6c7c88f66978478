using System;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Keyboard Config" window (placeholder until its job is written).
    /// </summary>
    public class frmKeyboardConfig : Form
    {
        private frmMain hgFrmMain;

        public frmKeyboardConfig(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Keyboard Config";
            FormClosed += delegate { hgFrmMain.hgKeyboardConfig = null; };
        }
    }
}
