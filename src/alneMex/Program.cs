using System;
using System.Windows.Forms;

namespace alneMex
{
    static class Program
    {
        /// <summary>
        /// Starts the loader, which waits for a V2 or V3 touch controller and opens its tool.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Compatible (GDI+) text rendering stays on: under Mono the other one leaves auto-sized
            // bordered labels blank.
            Application.EnableVisualStyles();
            Application.Run(new frmVersionChecker());
        }
    }
}
