/*
 * Runs the lens-calibration dialogs against a plugged four-camera board and checks the distortion
 * table and determinant maths directly. The UI tests go from frmMain through the margins dialog
 * into the target dialog, then touch or cancel. Afterwards they inspect the writes the device
 * recorded, the rows each camera holds and the CSV files on disk. Help builds tables from user
 * points that all lie on one linear map of the basic table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using alneMex;
using TouchDevice;
using Xunit;

namespace TouchTool.Tests
{
    public class LensCalibTests
    {
        /// <summary>
        /// Unplugs the stand-in and waits until the loader has closed frmMain and shows again, so
        /// that disposing the forms does not cut into the loader's modal call.
        /// </summary>
        static void Unplug(UiThread ui, PluggedDevice plugged)
        {
            plugged.Dispose();
            ui.WaitFor(() => UiThread.Find<frmMain>() == null && UiThread.OpenForms().OfType<frmVersionChecker>().Any(f => f.Visible));
        }

        [Fact]
        public void TouchesAtTheTargetsGiveTheCameraTables()
        {
            // The CSV files are deleted first, so the later length and existence checks can pass
            // only on files this run wrote.
            foreach (string f in new[] { "LT.csv", "RT.csv", "RB.csv", "LB.csv" }) File.Delete(f);
            using (UiThread ui = new UiThread())
            using (PluggedDevice plugged = new PluggedDevice("--board", "4450", "--set", "F0/31=1"))
            {
                Device device = plugged.Device;
                frmMain main = ui.OpenMainTool();
                frmDistortionUserInputBasicInfo margins = ui.Open<frmDistortionUserInputBasicInfo>(main, "btnLensCalib");
                ui.Run(() => { foreach (int i in new[] { 0, 1, 2, 3 }) ((NumericUpDown)margins.Controls.Find("numMargin" + i, true)[0]).Value = 20; return 0; });
                ui.Click(margins, "btnOK");

                frmDistortionUserInput lens = ui.WaitForForm<frmDistortionUserInput>();
                Control target = ui.Run(() => lens.Controls.Find("pictureBox1", true)[0]);
                // This write must already be recorded once the target dialog is up, before any
                // touch is sent.
                Assert.True(plugged.Written(0xE0, 0x96, 1));
                // Maps form pixels to touch coordinates by scaling the form width to 1480 - 40 and
                // its height to 850 - 40. For a form 720 wide, ratioX is 1440 / 720 = 2, so a
                // target centred at x = 100 is touched at 100 x 2 + 20 = 220.
                double ratioX = ui.Run(() => (1480 - 40) / (double)lens.Width), ratioY = ui.Run(() => (850 - 40) / (double)lens.Height);

                System.Threading.Thread.Sleep(500);
                // Four cameras: two targets; the user touches the centre of each as it is shown.
                for (int shown = 0; shown < 2; shown++)
                {
                    ui.WaitFor(() => ((PictureBox)target).Image != null && !lens.IsDisposed && lens.Visible);
                    int left = ui.Run(() => target.Left), top = ui.Run(() => target.Top), size = ui.Run(() => target.Width);
                    LensCalibration.Touch(device, (left + size / 2) * ratioX + 20, (top + size / 2) * ratioY + 20);
                    // A changed Top marks the next target. After the second touch the dialog
                    // closes instead, which also ends the wait.
                    ui.WaitFor(() => lens.IsDisposed || !lens.Visible || target.Top != top);
                }

                ui.WaitFor(() => lens.IsDisposed || !lens.Visible);
                Assert.Equal(DialogResult.OK, lens.DialogResult);
                Wait.For(() => plugged.Written(0xE0, 0x97, 1) && plugged.Written(0xE0, 0x12, 0));
                // Each of the four cameras 0xF5 to 0xF8 must hold 73 rows. They start at its 0xB1
                // value and end at its 0xB3 value, to six decimals, and rise strictly in between.
                for (byte camera = 0xF5; camera <= 0xF8; camera++)
                {
                    List<double> rows = LensCalibration.Rows(device, camera);
                    Assert.Equal(73, rows.Count);
                    Assert.Equal(device[camera, 0xB1], rows[0], 6);
                    Assert.Equal(device[camera, 0xB3], rows[72], 6);
                    for (int i = 1; i < rows.Count; i++) Assert.True(rows[i] > rows[i - 1]);
                }
                // Received is locked while it is read. Every report to one of the cameras with
                // 0xB0 at index 2 must carry 8 as a UInt16 at indexes 4 and 5.
                lock (device.Received)
                    Assert.All(device.Received.Where(r => r[1] >= 0xF5 && r[1] <= 0xF8 && r[2] == 0xB0), r => Assert.Equal(8, BitConverter.ToUInt16(r, 4)));
                // LT.csv holds one line per table row; LB.csv only has to exist.
                Assert.Equal(73, File.ReadAllLines("LT.csv").Length);
                Assert.True(File.Exists("LB.csv"));
                Unplug(ui, plugged);
            }
        }

        [Theory]
        [InlineData("cancel")]
        [InlineData("escape")]
        public void CancelOrEscapeWritesNoTable(string how)
        {
            using (UiThread ui = new UiThread())
            using (PluggedDevice plugged = new PluggedDevice("--board", "4450", "--set", "F0/31=1"))
            {
                frmMain main = ui.OpenMainTool();
                frmDistortionUserInputBasicInfo margins = ui.Open<frmDistortionUserInputBasicInfo>(main, "btnLensCalib");
                ui.Click(margins, how == "cancel" ? "btnCancel" : "btnOK");
                if (how == "escape")
                {
                    frmDistortionUserInput lens = ui.WaitForForm<frmDistortionUserInput>();
                    // OnKeyDown is protected, so it is reached through reflection on Control and
                    // invoked on the dialog instance.
                    ui.Post(() => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(lens, new object[] { new KeyEventArgs(Keys.Escape) }));
                }
                ui.WaitFor(() => UiThread.Find<frmDistortionUserInput>() == null);
                // The pause gives any late write time to arrive before the checks below assert its
                // absence.
                System.Threading.Thread.Sleep(300);
                // Only the escape case opened the target dialog, so only it records this write.
                // Neither case leaves rows for camera 0xF5 or the 0x12 write.
                Assert.Equal(how == "escape", plugged.Written(0xE0, 0x96, 1));
                Assert.Empty(LensCalibration.Rows(plugged.Device, 0xF5));
                Assert.False(plugged.Written(0xE0, 0x12, 0));
                Unplug(ui, plugged);
            }
        }

        /// <summary>
        /// Seeds the basic table and adds, for each angle, a user pixel of 1.02 times the basic
        /// pixel plus 5, then computes LtTable. A basic pixel of 500 at angle 45 gives a user pixel
        /// of 1.02 x 500 + 5 = 515.
        /// </summary>
        static DistortionCalcHelp Help(params double[] angles)
        {
            DistortionCalcHelp help = new DistortionCalcHelp();
            help.initBasicTable();
            foreach (double a in angles)
            {
                double user = 1.02 * help.BasicTableGetPixel(a) + 5;
                help.BasicTableAddValueAngle(a, user, -1, 0, -1, 0, -1, 0);
            }
            help.BasicTableLtCalc();
            return help;
        }

        [Fact]
        public void TablePassesThroughTheUserPoints()
        {
            // The angles are passed out of order. Since all five points lie on one linear map,
            // every LtTable row, not only those five, must equal that map of the basic pixel at
            // its angle.
            DistortionCalcHelp help = Help(90, 0, 30, 45, 60);
            Assert.Equal(help.BasicTable.Count, help.LtTable.Count);
            foreach (DistortionCalcHelp.BasicTableDataStruct row in help.LtTable)
                Assert.Equal(1.02 * help.BasicTableFindAngle(row.angle).pixel + 5, row.pixel, 6);
        }

        /// <summary>
        /// The empty InlineData passes no angles and the other passes one; both must leave LtTable
        /// empty.
        /// </summary>
        [Theory]
        [InlineData()]
        [InlineData(45.0)]
        public void FewerThanTwoPointsGiveNoTable(params double[] angles)
        {
            Assert.Empty(Help(angles).LtTable);
        }

        [Fact]
        public void DeterminantsOfKnownMatrices()
        {
            double[,] identity = new double[6, 6];
            for (int i = 0; i < 6; i++) identity[i, i] = 1;
            Assert.Equal(1, new LinearAlgebra.Matrix(identity).Det(), 12);
            // Expected by cofactor expansion: 1 x 4 - 2 x 3 = -2. Swapping the identity's rows
            // gives -1. 6(-14 - 40) - 1(28 - 10) + 1(32 + 4) = -306. The last matrix has a row
            // twice another, so 0.
            Assert.Equal(-2, new LinearAlgebra.Matrix(new double[,] { { 1, 2 }, { 3, 4 } }).Det(), 12);
            Assert.Equal(-1, new LinearAlgebra.Matrix(new double[,] { { 0, 1 }, { 1, 0 } }).Det(), 12);
            Assert.Equal(-306, new LinearAlgebra.Matrix(new double[,] { { 6, 1, 1 }, { 4, -2, 5 }, { 2, 8, 7 } }).Det(), 9);
            Assert.Equal(0, new LinearAlgebra.Matrix(new double[,] { { 1, 2, 3 }, { 2, 4, 6 }, { 1, 0, 1 } }).Det(), 12);
            // A 6 by 1 matrix is not square, and Det must throw rather than return a value.
            Assert.Throws<InvalidOperationException>(() => new LinearAlgebra.Matrix(new double[6, 1]).Det());
        }
    }
}
