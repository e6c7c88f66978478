/*
 * Exercises the older V2 tool that the loader opens for a V2 device. The distortion form reads
 * pixels, writes and reads back a value, computes angles and position, and draws a graph; the
 * tests also cover the automatic data sweep, the camera view with its zoom, and the etc config
 * round trip and save. The UI tests fill boxes with Set, read numbers with Number and check the
 * device's recorded reports under a lock. The last test checks the byte layout hgV2Report.Make
 * produces and its readers decode.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using welmeTix;
using Xunit;

namespace TouchTool.Tests
{
    public class V2Tests
    {
        /// <summary>
        /// Returns NaN for text that does not parse. A closeness test on it then stays false, and a
        /// WaitFor keeps polling instead of failing on an empty box.
        /// </summary>
        static double Number(Form form, string name)
        {
            double v;
            return double.TryParse(UiThread.Text(form, name), out v) ? v : double.NaN;
        }

        /// <summary>Starts the loader as Program.Main does and returns the V2 tool it opens for the plugged-in V2 stand-in.</summary>
        static OLDfrmMain OpenV2(UiThread ui)
        {
            ui.StartLoader();
            ui.WaitFor(() => UiThread.Find<OLDfrmMain>() != null && UiThread.Text(UiThread.Find<OLDfrmMain>(), "label1") == "Connected");
            return ui.Run(UiThread.Find<OLDfrmMain>);
        }

        /// <summary>
        /// Takes space-separated key=value pairs and writes each value into the box named txt plus
        /// the key. "LMa=" gives an empty value, which clears the box.
        /// </summary>
        static void Set(UiThread ui, Form form, string values)
        {
            foreach (string pair in values.Split(' '))
            {
                string[] kv = pair.Split('=');
                ui.Run(() => form.Controls.Find("txt" + kv[0], true)[0].Text = kv[1]);
            }
        }

        [Fact]
        public void DistortionReadsSendsAndComputesAnglesAndPosition()
        {
            using (PluggedDevice device = new PluggedDevice("--v2"))
            using (UiThread ui = new UiThread())
            {
                device.Device.Command("touch 300 700");
                OLDfrmMain main = OpenV2(ui);
                OLDfrmDistortion2 distortion = ui.Open<OLDfrmDistortion2>(main, "btnDistortion");
                ui.WaitFor(() => UiThread.Text(distortion, "txtLP1") == "300" && UiThread.Text(distortion, "txtRP1") == "700");
                ui.Click(distortion, "btnPixelStart");
                // The second click comes only after the latest write with 0x18 at index 2 carries
                // 0 at index 4.
                Wait.For(() => { lock (device.Device.Received) return device.Device.Received.Last(r => r[1] == hgV2Report.Write && r[2] == 0x18)[4] == 0; });
                ui.Click(distortion, "btnPixelStart");

                Set(ui, distortion, "LMa=0.5");
                ui.Click(distortion, "btnLMa");
                // The box is emptied before reading, so 0.5 can reappear only from the device.
                Set(ui, distortion, "LMa=");
                ui.Click(distortion, "btnRead");
                ui.WaitFor(() => UiThread.Text(distortion, "txtLMa") == "0.5");

                // Known pixels: left 300 and right 700 around centre 500 with linear coefficients give
                // 22.5 and 67.5 degrees; tan 22.5 x tan 67.5 = 1, so X = 900 / 2 + 50 and Y = 450 tan 22.5.
                foreach (string s in new[] { "L", "R" })
                    Set(ui, distortion, string.Format("{0}CnPixel=500 {0}Mk=100 {0}Pk=900 {0}Ma=0 {0}Mb=0 {0}Mc=1 {0}Pa=0 {0}Pb=0 {0}Pc=1 {0}ShiftAngle=0", s));
                Set(ui, distortion, "HSize=1000 LSpace=50 RSpace=50 TSpace=0 LEDFocusDistance=0 Target=1000");
                // Traced: Y = 450 x tan 22.5 is about 450 x 0.41421 = 186.40.
                ui.WaitFor(() => Math.Abs(Number(distortion, "txtLComputerAngle") - 22.5) < 1e-9
                    && Math.Abs(Number(distortion, "txtRComputerAngle6") - 67.5) < 1e-9
                    && Math.Abs(Number(distortion, "txtX_Length_Shift_Computer") - 500) < 1e-9
                    && Math.Abs(Number(distortion, "txtY_Length_Shift_Computer") - 450 * Math.Tan(Math.PI / 8)) < 1e-9);

                // btnLGraph6 opens a graph form whose first control must already show an image.
                OLDfrmDistortionGraph graph = ui.Open<OLDfrmDistortionGraph>(distortion, "btnLGraph6");
                Assert.NotNull(ui.Run(() => ((PictureBox)graph.Controls[0]).Image));
            }
        }

        [Fact]
        public void AutoDataSweepSamplesEachPositionUntilNinetyDegrees()
        {
            using (PluggedDevice device = new PluggedDevice("--v2"))
            using (UiThread ui = new UiThread())
            {
                device.Device.Command("touch 300 700");
                OLDfrmMain main = OpenV2(ui);
                OLDfrmDistortion2 distortion = ui.Open<OLDfrmDistortion2>(main, "btnDistortion");
                ui.WaitFor(() => UiThread.Text(distortion, "txtLP1") == "300");
                // Two samples per position, with the position stepping by 60.
                Set(ui, distortion, "Sampling=2 Interval=0 MMInc=60");
                DataGridView grid = ui.Run(() => (DataGridView)distortion.Controls.Find("dataGridView1", true)[0]);
                ui.Click(distortion, "btnLAutoData");
                ui.WaitFor(() => UiThread.Text(distortion, "txtMM") == "60" && UiThread.Find<OLDfrmCameraView>() != null);
                // Once txtMM reads 60 and the camera view is open, position 0 must have its two
                // rows. The count leaves out the empty new row the grid shows when users may add
                // rows.
                Assert.Equal(2, ui.Run(() => grid.Rows.Count - (grid.AllowUserToAddRows ? 1 : 0)));

                // Moving the touch to 320 only now means that only rows taken at 60 can show the
                // new pixel.
                device.Device.Command("touch 320 700");
                ui.WaitFor(() => UiThread.Text(distortion, "txtMM") == "0");
                string[][] rows = ui.Run(() => grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray()).ToArray());
                // Each row joins its cells with |. The two identical rows per position are its two
                // samples: 300 at 0 and 320 at 60.
                Assert.Equal(new[] { "Left|0|300|0", "Left|0|300|0", "Left|60|320|0", "Left|60|320|0" }, rows.Select(r => string.Join("|", r)));
            }
        }

        [Fact]
        public void CameraViewDrawsBothCamerasAndZooms()
        {
            using (PluggedDevice device = new PluggedDevice("--v2"))
            using (UiThread ui = new UiThread())
            {
                OLDfrmMain main = OpenV2(ui);
                OLDfrmCameraView view = ui.Open<OLDfrmCameraView>(main, "btnCameraView");
                PictureBox picture = ui.Run(() => (PictureBox)view.Controls.Find("pictureBox1", true)[0]);
                // The stand-in's touch at 400 (left) and 600 (right) darkens the raw curves to 60.
                ui.WaitFor(() => picture.Image != null && ((Bitmap)picture.Image).GetPixel(400, 195).ToArgb() == Color.Red.ToArgb()
                    && ((Bitmap)picture.Image).GetPixel(600, 195).ToArgb() == Color.Blue.ToArgb());
                // Each redraw releases the image it replaces (a released image has no size to read).
                Image shown = ui.Run(() => picture.Image);
                ui.WaitFor(() => picture.Image != shown);
                Assert.Throws<ArgumentException>(() => shown.Width);

                // The zoom form is awaited until GraphBigMap is 2048 wide. Closing it must clear
                // pFrmBigGraph on the view.
                OLDfrmBigGraph big = ui.Open<OLDfrmBigGraph>(view, "btnZoom");
                ui.WaitFor(() => view.GraphBigMap != null && view.GraphBigMap.Width == 2048);
                ui.Run(() => { big.Close(); return 0; });
                Assert.Null(view.pFrmBigGraph);
            }
        }

        [Fact]
        public void EtcConfigValueRoundTripsThroughV2Device()
        {
            using (UiThread ui = new UiThread())
            {
                // Not in a using block: it is disposed mid-test to check that the tool closes.
                PluggedDevice device = new PluggedDevice("--v2");
                alneMex.frmVersionChecker loader = ui.StartLoader();
                ui.WaitFor(() => UiThread.Find<OLDfrmMain>() != null && UiThread.Text(UiThread.Find<OLDfrmMain>(), "label1") == "Connected");
                OLDfrmMain main = ui.Run(UiThread.Find<OLDfrmMain>);
                OLDfrmEtcConfig etc = ui.Open<OLDfrmEtcConfig>(main, "btnEtcConfig");
                Set(ui, etc, "HSize=800 LCnPixel=1.5");
                ui.Click(etc, "btnHSize");
                ui.Click(etc, "btnLCnPixel");
                ui.Click(etc, "btnWheel");
                ui.Click(etc, "btnClear");
                // Reading after btnClear means the expected texts must come back from the device:
                // 800, 1.5, ON from btnWheel and 0 for RShiftPixel.
                ui.Click(etc, "btnRead");
                ui.WaitFor(() => UiThread.Text(etc, "txtHSize") == "800" && UiThread.Text(etc, "txtLCnPixel") == "1.5"
                    && UiThread.Text(etc, "txtWheel") == "ON" && UiThread.Text(etc, "txtRShiftPixel") == "0");

                ui.Click(etc, "btnSaveNow");
                // Saving must send a Request report with 0xAF at index 2.
                Wait.For(() => { lock (device.Device.Received) return device.Device.Received.Any(r => r[1] == hgV2Report.Request && r[2] == 0xAF); });

                device.Dispose();
                // Unplugging closes both V2 forms, shows the loader again and leaves Retry as the
                // main form's result.
                ui.WaitFor(() => UiThread.Find<OLDfrmMain>() == null && UiThread.Find<OLDfrmEtcConfig>() == null && loader.Visible);
                Assert.Equal(DialogResult.Retry, main.DialogResult);
            }
        }

        [Fact]
        public void ReportLayoutEncodesEachValueTypeLittleEndian()
        {
            // As these checks show, index 1 holds the kind (Write 1, Request 0), index 2 the code
            // and index 3 the payload length. The payload follows, then zero padding up to 65
            // bytes. 800 is 0x0320, so 0x20 comes before 0x03.
            byte[] r = hgV2Report.Make(hgV2Report.Write, 0xA1, BitConverter.GetBytes((ushort)800));
            Assert.Equal(new byte[] { 0, 1, 0xA1, 2, 0x20, 0x03, 0 }, r.Take(7).ToArray());
            Assert.Equal(65, r.Length);
            Assert.Equal(800, hgV2Report.ToUInt16(r));

            // 1.5f is 0x3FC00000 in IEEE 754, so after length 4 the little-endian bytes are 00 00
            // C0 3F, as BitConverter gives them on x86 and x64.
            r = hgV2Report.Make(hgV2Report.Write, 0xB2, BitConverter.GetBytes(1.5f));
            Assert.Equal(new byte[] { 4, 0x00, 0x00, 0xC0, 0x3F }, r.Skip(3).Take(5).ToArray());
            Assert.Equal(1.5f, hgV2Report.ToSingle(r));

            // The same order holds for UInt32: the lowest byte, 0x78, comes first.
            r = hgV2Report.Make(hgV2Report.Write, 0x89, BitConverter.GetBytes(0x12345678u));
            Assert.Equal(new byte[] { 4, 0x78, 0x56, 0x34, 0x12 }, r.Skip(3).Take(5).ToArray());
            Assert.Equal(0x12345678u, hgV2Report.ToUInt32(r));

            // A bool takes one byte, 1 for true.
            r = hgV2Report.Make(hgV2Report.Write, 0xA6, BitConverter.GetBytes(true));
            Assert.Equal(new byte[] { 1, 1 }, r.Skip(3).Take(2).ToArray());
            Assert.True(hgV2Report.ToBoolean(r));

            // A Request with no payload has length byte 0.
            r = hgV2Report.Make(hgV2Report.Request, 0xAF, new byte[0]);
            Assert.Equal(new byte[] { 0, 0, 0xAF, 0 }, r.Take(4).ToArray());
        }
    }
}
