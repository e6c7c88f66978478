/*
 * Checks two flows started from frmMain against a plugged board: touch calibration and auto
 * setting. Calibration has to end by itself once the device has taken nine touches. Auto setting
 * has to show a message that depends on the value preset at E0/06. Each test opens the tool on its
 * UI thread, clicks a button, then waits on form lifetimes, polled records and device values
 * rather than on fixed delays.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using alneMex;
using Xunit;

namespace TouchTool.Tests
{
    public class CalibrationTests
    {
        /// <summary>
        /// Message boxes are matched by the name of their form type, since that type is not
        /// referenced here.
        /// </summary>
        static Form[] MessageBoxes()
        {
            return UiThread.OpenForms().Where(f => f.GetType().Name == "MessageBoxForm").ToArray();
        }

        [Fact]
        public void CalibrationClosesWhenDeviceFinishesIt()
        {
            using (PluggedDevice plugged = new PluggedDevice("--board", "4450"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, "btnCalibration");
                // The calibration form has to be open before its first poll of F0/A2 is awaited.
                ui.WaitFor(() => UiThread.Find<frmTouchCalibration>() != null);
                // The form keeps the first polled Calibration Mode as its start value.
                ui.WaitFor(() => UiThread.Record(main.hgUSB, 0xF0, 0xA2)?.Status == DataStatusType.Received);
                Assert.Equal(1.0, UiThread.Record(main.hgUSB, 0xF0, 0xA2).Data);
                // Every "touch" command must be accepted. After the ninth, the device ends
                // calibration, which closes the form and leaves F0/A2 at 0.
                for (int i = 0; i < 9; i++) Assert.True(plugged.Device.Command("touch"));
                ui.WaitFor(() => UiThread.Find<frmTouchCalibration>() == null);
                Assert.Equal(0.0, plugged.Device[0xF0, 0xA2]);
            }
        }

        [Theory]
        [InlineData(0, "Auto setting is completed.")]
        [InlineData(10, "ERROR: Auto configuration task is failed.\r\n\r\n Left Top camera module failed\r\n Right Botton camera module failed")]
        [InlineData(5, "ERROR: Auto configuration task is failed.\r\n\r\n Right Top camera module failed\r\n Left Botton camera module failed")]
        public void AutoSettingShowsResultOfMask(int mask, string text)
        {
            // The mask is preset before the tool connects, so the first read of E0/06 already
            // returns it. 0 gives the completed text, while 10 and 5 each name their own pair of
            // failed modules.
            using (PluggedDevice plugged = new PluggedDevice("--board", "4000", "--set", "E0/06=" + mask))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, "btnAuto");
                ui.WaitFor(() => UiThread.Find<frmTargetBoard>() != null);
                // frmTargetBoard opens and then closes before frmMain shows the result.
                ui.WaitFor(() => UiThread.Find<frmTargetBoard>() == null);
                // frmMain shows the result of the device's E0/06 in a message box.
                Assert.Equal(text, ui.CloseMessageBox()[1]);
                // The box the test closed has to be gone before the using blocks dispose the UI
                // thread.
                ui.WaitFor(() => !MessageBoxes().Any());
            }
        }
    }
}
