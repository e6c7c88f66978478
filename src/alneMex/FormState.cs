/*
 * Saves a form's window state, border style, topmost flag and bounds, then turns the form into a
 * borderless, topmost window that covers the screen it is on. Restore writes the saved values
 * back, so Maximize must run first. WinApi reports the primary screen's width and height in
 * pixels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace alneMex
{
    /// <summary>
    /// Switches a form to borderless full screen and back, as frmViewSimulation's buttons use it.
    /// </summary>
    public class FormState
    {
        private FormWindowState winState;
        private FormBorderStyle brdStyle;
        private bool topMost;
        private Rectangle bounds;
        private bool IsMaximized = false;

        public void Maximize(Form targetForm)
        {
            // A second call while already full screen does nothing, so the saved normal state is
            // not overwritten with the full-screen values.
            if (!IsMaximized)
            {
                IsMaximized = true;
                winState = targetForm.WindowState;
                brdStyle = targetForm.FormBorderStyle;
                topMost = targetForm.TopMost;
                bounds = targetForm.Bounds;
                targetForm.WindowState = FormWindowState.Maximized;
                targetForm.FormBorderStyle = FormBorderStyle.None;
                targetForm.TopMost = true;
                // Screen.Bounds covers the whole monitor holding the form, taskbar area included.
                targetForm.Bounds = Screen.FromControl(targetForm).Bounds;
            }
        }

        /// <summary>
        /// Restore has no IsMaximized check, so it always applies the values saved by the last
        /// Maximize.
        /// </summary>
        public void Restore(Form targetForm)
        {
            targetForm.WindowState = winState;
            targetForm.FormBorderStyle = brdStyle;
            targetForm.TopMost = topMost;
            targetForm.Bounds = bounds;
            IsMaximized = false;
        }
    }

    /// <summary>
    /// Size of the primary screen in pixels.
    /// </summary>
    public static class WinApi
    {
        public static int ScreenX
        {
            get { return Screen.PrimaryScreen.Bounds.Width; }
        }

        public static int ScreenY
        {
            get { return Screen.PrimaryScreen.Bounds.Height; }
        }
    }
}
