/*
 * Starts the loader with a plugged board and checks that it opens frmMain with the board's flags
 * and titles. Unplugging must close frmMain with Retry and show the loader again, and plugging
 * back in must reopen a connected frmMain.
 */
using System.Linq;
using System.Windows.Forms;
using alneMex;
using Xunit;

namespace TouchTool.Tests
{
    public class StartTests
    {
        static frmMain MainWindow()
        {
            return UiThread.Find<frmMain>();
        }

        static bool ButtonVisible(Form form, string name)
        {
            return form.Controls.Find(name, true)[0].Visible;
        }

        [Theory]
        [InlineData("4450", true, true)]
        [InlineData("3420", true, false)]
        public void LoaderOpensMainToolAndReopensAfterRemoval(string board, bool fourCams, bool dorrovel)
        {
            using (UiThread ui = new UiThread())
            {
                // The device is not in a using block because the test unplugs and replugs it by
                // hand.
                PluggedDevice device = new PluggedDevice("--board", board);
                frmVersionChecker loader = ui.StartLoader();

                ui.WaitFor(() => MainWindow() != null && MainWindow().Visible);
                Assert.Equal("Touch Tool Loader_Build_0310_Installer", ui.Run(() => loader.Text));
                frmMain main = ui.Run(MainWindow);
                // The flags and the camera-upgrade button must match the board: 4450 sets both
                // flags, while 3420 sets only bIs4Cams and hides the button.
                ui.WaitFor(() => main.bIs4Cams == fourCams && main.bIsDorrovel == dorrovel
                    && ButtonVisible(main, "btnCamFwUpgrade") == dorrovel);
                Assert.Equal("TouchV3_Build_0310_Installer", ui.Run(() => main.Text));
                Assert.Equal("Connected", ui.Run(() => main.Controls.Find("label1", true)[0].Text));

                device.Dispose();
                ui.WaitFor(() => MainWindow() == null && loader.Visible);
                Assert.Equal(DialogResult.Retry, main.DialogResult);

                device = new PluggedDevice("--board", board);
                ui.WaitFor(() => MainWindow() != null && MainWindow().hgUSB.Connected);
                device.Dispose();
                ui.WaitFor(() => MainWindow() == null);
            }
        }
    }
}
