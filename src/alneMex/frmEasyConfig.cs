using System;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Easy Config" window (placeholder until its job is written).
    /// </summary>
    public class frmEasyConfig : Form
    {
        private frmMain hgFrmMain;

        public frmEasyConfig(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Easy Config";
            FormClosed += delegate { hgFrmMain.hgEasyConfig = null; };
        }
    }
}
