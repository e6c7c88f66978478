/*
 * Drives the installer-configuration dialogs end to end through a UI thread and a plugged device,
 * then checks the registers written and the dialog results. The four-camera flow opens the basic
 * dialog from the main window, waits for its fields to fill from the device, presses OK and lands
 * in the check dialog. Several tests set private fields and invoke private handlers by reflection,
 * so they can reach one step without running the whole flow. The last test covers the two-camera
 * dialog that the same button opens on a different board.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using alneMex;
using Xunit;

namespace TouchTool.Tests
{
    public class InstallerConfigTests
    {
        /// <summary>
        /// Reflection flags for the dialog's private instance fields and handlers that the tests
        /// set or invoke directly.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static NumericUpDown Num(Form form, string name)
        {
            // Searches child controls recursively and takes the first match, so a missing name
            // throws instead of returning null.
            return (NumericUpDown)form.Controls.Find(name, true)[0];
        }

        /// <summary>Installer Config from frmMain, OK in the basic dialog, up to the open check dialog.</summary>
        static frmInstallerConfig4CamCheck OpenCheck(UiThread ui, frmMain main)
        {
            ui.Click(main, "btnInstallerConfig");
            // Pressing OK before the width reads back as 1600 would submit fields that the device
            // values have not filled yet.
            ui.WaitFor(() => UiThread.Find<frmInstallerConfigBasic>() != null && Num(UiThread.Find<frmInstallerConfigBasic>(), "numWidth").Value == 1600);
            ui.Click(ui.Run(UiThread.Find<frmInstallerConfigBasic>), "btnOK");
            ui.WaitFor(() => UiThread.Find<frmInstallerConfig4CamCheck>() != null);
            return ui.Run(UiThread.Find<frmInstallerConfig4CamCheck>);
        }

        [Fact]
        public void FourCameraCheckWritesShiftAnglesAndCentreFromStandInAngles()
        {
            // Starts the device with width 1600, height 1000 and registers 98 to 9B zeroed, so
            // every later value comes from the test's own steps.
            using (PluggedDevice device = new PluggedDevice("--board", "4450", "--set", "F0/94=1600", "--set", "F0/95=1000",
                "--set", "F0/98=0", "--set", "F0/99=0", "--set", "F0/9A=0", "--set", "F0/9B=0"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                // The board command is sent before the dialog opens, so the first angles the
                // dialog reads already reflect this position.
                device.Device.Command("board 100 -50");
                ui.Click(main, "btnInstallerConfig");
                ui.WaitFor(() => UiThread.Find<frmInstallerConfigBasic>() != null && Num(UiThread.Find<frmInstallerConfigBasic>(), "numHeight").Value == 1000);
                frmInstallerConfigBasic basic = ui.Run(UiThread.Find<frmInstallerConfigBasic>);
                // Height is changed from 1000 to 900 so the assert below proves that OK writes the
                // edited value rather than the one read at open.
                ui.Run(() => Num(basic, "numHeight").Value = 900);
                ui.Run(() => Num(basic, "numShiftX").Value = 7);
                ui.Click(basic, "btnOK");
                ui.WaitFor(() => UiThread.Find<frmInstallerConfig4CamCheck>() != null);
                frmInstallerConfig4CamCheck check = ui.Run(UiThread.Find<frmInstallerConfig4CamCheck>);
                Assert.Equal(900, device.Device[0xF0, 0x95]);
                // The shift entered in the basic dialog must reach the check dialog's property.
                Assert.Equal(7, ui.Run(() => check.TargetBoard_Shift_X));

                // Board at (900, 400) of a 1600 x 900 screen: each shift is the camera's ideal
                // centre angle minus its measured one, and the centre then computes to the middle.
                ui.WaitFor(() => device.Device[0xF0, 0xA8] != 0, 20000);
                // With the 1600 x 900 screen, LT's ideal angle is atan2(900, 1600) and its
                // measured one is atan2(400, 900), so the stored shift is their difference,
                // checked to nine places.
                Assert.Equal(Math.Atan2(900, 1600) - Math.Atan2(400, 900), device.Device[0xF0, 0xF6], 9);
                Assert.Equal(Math.Atan2(1600, 900) - Math.Atan2(700, 400), device.Device[0xF0, 0xF7], 9);
                Assert.Equal(Math.Atan2(900, 1600) - Math.Atan2(500, 700), device.Device[0xF0, 0xF8], 9);
                Assert.Equal(Math.Atan2(1600, 900) - Math.Atan2(900, 500), device.Device[0xF0, 0xF9], 9);
                // 32767 / 2 is the middle of the 0 to 32767 range, so both axes of the centre are
                // expected there.
                Assert.Equal(32767 / 2.0, device.Device[0xF0, 0xA7], 6);
                Assert.Equal(32767 / 2.0, device.Device[0xF0, 0xA8], 6);

                // Post queues the handler without waiting, so this thread is free to poll below
                // while the dialog closes on the UI thread.
                ui.Post(() => typeof(frmInstallerConfig4CamCheck).GetMethod("lblDone_MouseDown", Private).Invoke(check, new object[] { null, null }));
                ui.WaitFor(() => UiThread.Find<frmInstallerConfig4CamCheck>() == null && device.Written(0xE0, 0x12));
                Assert.Equal(DialogResult.OK, check.DialogResult);
                // After Done, every camera from E5 to E8 must have its 41 register set back to 0.
                for (byte cam = 0xE5; cam <= 0xE8; cam++) Assert.Equal(0, device.Device[cam, 0x41]);
                // Neither dialog may still be registered for replies on the main window's USB link
                // once it has closed.
                Assert.DoesNotContain(UiThread.ReplyHandlers(main.hgUSB), t => t is frmInstallerConfig4CamCheck || t is frmInstallerConfigBasic);
            }
        }

        [Fact]
        public void CancelOpensNothingAndEscapeAbortsWithoutFlashWrite()
        {
            using (PluggedDevice device = new PluggedDevice("--board", "4450", "--set", "F0/94=1600", "--set", "F0/95=900"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(ui.Open<frmInstallerConfigBasic>(main, "btnInstallerConfig"), "btnCancel");
                ui.WaitFor(() => UiThread.Find<frmInstallerConfigBasic>() == null);
                // Gives a wrongly opened check dialog time to appear before asserting that there
                // is none.
                System.Threading.Thread.Sleep(300);
                Assert.Null(ui.Run(UiThread.Find<frmInstallerConfig4CamCheck>));
                // Cancel must not write the width register.
                Assert.False(device.Written(0xF0, 0x94));

                frmInstallerConfig4CamCheck check = OpenCheck(ui, main);
                // Escape is sent only after the first camera's 41 register reads 1, so the abort
                // happens mid-run.
                ui.WaitFor(() => device.Device[0xE5, 0x41] == 1);
                ui.Post(() => typeof(frmInstallerConfig4CamCheck).GetMethod("Run_KeyDown", Private).Invoke(check, new object[] { null, new KeyEventArgs(Keys.Escape) }));
                // The dialog must close and also return the last camera's 41 register to 0.
                ui.WaitFor(() => UiThread.Find<frmInstallerConfig4CamCheck>() == null && device.Device[0xE8, 0x41] == 0);
                Assert.Equal(DialogResult.Abort, check.DialogResult);
                // An abort must not perform the E0/12 write that the Done path waits for.
                Assert.False(device.Written(0xE0, 0x12));
            }
        }

        [Fact]
        public void AutoRunShowsCompletionOrTheFailedCamerasOfTheMask()
        {
            using (PluggedDevice device = new PluggedDevice("--board", "4450", "--set", "F0/94=1600", "--set", "F0/95=900"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                frmInstallerConfig4CamCheck check = OpenCheck(ui, main);
                Label result = ui.Run(() => (Label)check.Controls.Find("lblResult", true)[0]);
                // Auto is clicked only once the last camera reports 1, so all four are running
                // when the first pass starts.
                ui.WaitFor(() => device.Device[0xE8, 0x41] == 1);
                ui.Click(check, "lblAuto");
                // With all four cameras at 1, the first Auto pass reports completion.
                ui.WaitFor(() => result.Text == "Auto pair alignment is completed.");

                device.Device[0xE6, 0x41] = 0; // RT and LB stop: mask 4 + 1
                device.Device[0xE8, 0x41] = 0;
                ui.Click(check, "lblAuto");
                ui.WaitFor(() => result.Text.StartsWith("ERROR"));
                Assert.Equal("ERROR: Auto pair alignment task is failed.\r\n\r\n Right Top camera module failed\r\n Left Botton camera module failed", ui.Run(() => result.Text));
            }
        }

        /// <summary>
        /// Opened from the easy-mode window, the dialog takes that window's 4-camera flag: the
        /// centre step waits for the angles of all four cameras.
        /// </summary>
        [Fact]
        public void EasyModeDialogWaitsForTheFourCamerasOfTheEasyWindow()
        {
            using (UiThread ui = new UiThread())
            {
                frmMainEasy easy = ui.Run(() => new frmMainEasy { bIs4Cams = true });
                frmInstallerConfig4CamCheck check = ui.Run(() => new frmInstallerConfig4CamCheck(easy));
                Type t = typeof(frmInstallerConfig4CamCheck);
                t.GetField("TargetLocation", Private).SetValue(check, 1);
                t.GetField("b_IsRedTargetBoard", Private).SetValue(check, true);
                Action<byte> angle = cam =>
                {
                    // Marks register 32 of the given camera as received with the value 45 and
                    // raises the event, so the dialog handles it as a device reply.
                    hgData d = easy.hgUSB.FindData(cam, 0x32);
                    d.Data = 45;
                    d.Status = DataStatusType.Received;
                    easy.hgUSB.RaiseOnDataReceivedEvent(d);
                };
                angle(0xE5);
                angle(0xE6);
                // Two of four cameras are not enough while the easy window has its 4-camera flag
                // set.
                Assert.False((bool)t.GetField("b_Center_Received", Private).GetValue(check));
                angle(0xE7);
                angle(0xE8);
                Assert.True((bool)t.GetField("b_Center_Received", Private).GetValue(check));
                ui.Run(() => { check.Dispose(); easy.Dispose(); return 0; });
            }
        }

        /// <summary>
        /// With no reply to the handshake (the easy window's link is not connected) the dialog
        /// closes with Abort and Load goes no further: no Auto Run, no timer.
        /// </summary>
        [Fact]
        public void UnansweredHandshakeClosesTheDialogWithoutStartingIt()
        {
            using (UiThread ui = new UiThread())
            {
                frmMainEasy easy = ui.Run(() => new frmMainEasy());
                frmInstallerConfig4CamCheck check = ui.Run(() => new frmInstallerConfig4CamCheck(easy));
                // ShowDialog returns without user input because no handshake reply arrives.
                Assert.Equal(DialogResult.Abort, ui.Run(() => check.ShowDialog()));
                Type t = typeof(frmInstallerConfig4CamCheck);
                Assert.False(ui.Run(() => ((Timer)t.GetField("timer1", Private).GetValue(check)).Enabled));
                Assert.False(ui.Run(() => check.Controls.Find("lblAuto", true)[0].Enabled));
                ui.Run(() => { check.Dispose(); easy.Dispose(); return 0; });
            }
        }

        /// <summary>
        /// Each camera pair finds the same point from shifted angles (angle + shift is the true
        /// angle): LT from the top edge, RT from the right edge, RB from the bottom, LB from the left.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void EachCameraPairComputesThePointFromShiftedAngles(int combination)
        {
            using (UiThread ui = new UiThread())
            {
                frmInstallerConfig4CamCheck check = ui.Run(() => new frmInstallerConfig4CamCheck());
                Type t = typeof(frmInstallerConfig4CamCheck);
                Action<string, double> set = (name, value) => t.GetField(name, Private).SetValue(check, value);
                // The screen is 1 wide and 0.5625 high, and the x and y scales map width and
                // height onto 32767. The point (0.3, 0.2) therefore expects touch_x = 0.3 × 32767
                // ≈ 9830.1 and touch_y = 0.2 / 0.5625 × 32767 ≈ 11650.5.
                double h = 0.5625, x = 0.3, y = 0.2;
                set("v_width", 1);
                set("v_height", h);
                set("v_ratio_x_abs", 32767);
                set("v_ratio_y_abs", 32767 / h);
                // These are the true angles in LT, RT, RB, LB order, each measured from the edge
                // named in the summary.
                double[] trueAngles = { Math.Atan2(y, x), Math.Atan2(1 - x, y), Math.Atan2(h - y, 1 - x), Math.Atan2(x, h - y) };
                string[] cams = { "LT", "RT", "RB", "LB" };
                // Each camera gets a different shift of 3, 6, 9 or 12 degrees. The stored angle is
                // the true angle in degrees minus that shift, so a pair that ignored or mixed up
                // shifts would miss the point.
                for (int i = 0; i < 4; i++)
                {
                    set("MidBasisShiftAngle_" + cams[i], 3.0 * (i + 1));
                    set("Angle_" + cams[i], trueAngles[i] * 180 / Math.PI - 3.0 * (i + 1));
                }
                // The combination argument chooses which camera pair computes the point. All four
                // must agree.
                t.GetMethod("CalcTouchXY", Private).Invoke(check, new object[] { combination });
                Assert.Equal(x * 32767, (double)t.GetField("touch_x", Private).GetValue(check), 6);
                Assert.Equal(y / h * 32767, (double)t.GetField("touch_y", Private).GetValue(check), 6);
                ui.Run(() => { check.Dispose(); return 0; });
            }
        }

        [Fact]
        public void TwoCameraInstallerConfigReadsValuesAndFactoryInitWrites()
        {
            // Board 3200 leads the same button to the two-camera dialog. Register 9B is set to 12
            // so its top field can be checked.
            using (PluggedDevice device = new PluggedDevice("--board", "3200", "--set", "F0/94=1600", "--set", "F0/9B=12"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, "btnInstallerConfig");
                // Waits for the dialog to exist and for its top field to read back 12 before
                // checking the width.
                ui.WaitFor(() => main.hgInstallerConfig != null && Num(main.hgInstallerConfig, "numTop").Value == 12);
                Assert.Equal(1600, ui.Run(() => Num(main.hgInstallerConfig, "numWidth").Value));
                ui.Click(main.hgInstallerConfig, "btnFactoryInit");
                // Pressing factory init must end with register E0/16 set to 3.
                ui.WaitFor(() => device.Device[0xE0, 0x16] == 3);
            }
        }
    }
}
