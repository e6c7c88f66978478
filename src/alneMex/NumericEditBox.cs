/*
 * NumericUpDown subclass that hides and disables its first child control when constructed.
 */
using System.Windows.Forms;

namespace alneMex
{
    public class NumericEditBox : NumericUpDown
    {
        public NumericEditBox()
        {
            Controls[0].Visible = false;
            Controls[0].Enabled = false;
        }
    }
}
