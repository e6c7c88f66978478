using System;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// "Debug Window" window (placeholder until its job is written).
    /// </summary>
    public class frmDebug : Form
    {
        private frmMain hgFrmMain;

        public frmDebug(frmMain pParent)
        {
            hgFrmMain = pParent;
            Text = "Debug Window";
        }
    }
}
