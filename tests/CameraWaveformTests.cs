/*
 * Drives the Dorrovel and four-camera waveform windows opened from frmMain against a plugged
 * board. It checks that streamed pixel arrays fill, that Save writes a tab-separated file Open
 * reads back, that min/max searches cover all 1430 pixels, and that closing a window stops its
 * stream. The helpers reach private fields, handlers and WinForms dialog internals by reflection,
 * and always touch controls through the UiThread they belong to. Device frames are read from the
 * list the device appends to, under a lock on that list. The last test calls the level helpers
 * directly on an object built without its constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using alneMex;
using Xunit;

namespace TouchTool.Tests
{
    public class CameraWaveformTests
    {
        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field fails here with a
        /// NullReferenceException. The type is passed explicitly so that fields declared on
        /// FileDialog itself are found.
        /// </summary>
        static object Field(object o, Type type, string name)
        {
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Types a path into the open/save dialog the form shows and presses its button.</summary>
        static void AnswerFileDialog(UiThread ui, FileDialog dialog, string path)
        {
            Type t = typeof(FileDialog);
            // The dialog's inner form must be visible before its combo box and button are used, or
            // the typed path would be lost.
            ui.WaitFor(() => ((Form)Field(dialog, t, "form")).Visible);
            // Run takes a function, so the action returns a dummy 0. The click handler is invoked
            // with a null sender, as nothing in it needs one.
            ui.Run(() =>
            {
                ((ComboBox)Field(dialog, t, "fileNameComboBox")).Text = path;
                t.GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                return 0;
            });
        }

        static frmDorrovelCameraSetup OpenWaveform(UiThread ui)
        {
            frmMain main = ui.OpenMainTool();
            // The window is opened only once main has seen the board as Dorrovel.
            ui.WaitFor(() => main.bIsDorrovel);
            return ui.Open<frmDorrovelCameraSetup>(main, "btnCameraGraphMinMax");
        }

        /// <summary>
        /// Takes the last frame for this module and mode whose byte 3 is 1, and decodes the 8-byte
        /// double that starts at offset 7. Last throws if no such frame has arrived, so callers
        /// wait for one first.
        /// </summary>
        static double LastWrite(PluggedDevice device, byte module, byte mode)
        {
            lock (device.Device.Received)
                return BitConverter.ToDouble(device.Device.Received.Last(r => r[1] == module && r[2] == mode && r[3] == 1), 7);
        }

        [Fact]
        public void StreamFillsCameraArraysAndSaveWritesRowsThatOpenReads()
        {
            // A fresh folder per run keeps the saved file apart from other runs.
            string dir = Path.Combine(Path.GetTempPath(), "waveform" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory, file = Path.Combine(dir, "wave.txt");
            // The working directory is moved into that folder so anything written relative to it
            // lands there. It is restored in finally.
            Environment.CurrentDirectory = dir;
            try
            {
                // F5/92=30 and F5/93=7 are preset so the saved file can be checked for them in the
                // left-top exposure and gain columns.
                using (PluggedDevice device = new PluggedDevice("--board", "4450", "--set", "F5/92=30", "--set", "F5/93=7"))
                using (UiThread ui = new UiThread())
                {
                    frmDorrovelCameraSetup setup = OpenWaveform(ui);
                    Type t = typeof(frmDorrovelCameraSetup);
                    ui.Click(setup, "btnLeftTop");
                    ui.Click(setup, "btnDf");
                    // The stream counts as running once more than 500 left-top DF samples exceed
                    // 100 and the max label has left its initial "0".
                    ui.WaitFor(() => ((byte[])Field(setup, t, "Cam0_DF")).Count(v => v > 100) > 500
                                && setup.Controls.Find("lblWaveMaxLT", true)[0].Text != "0");

                    ui.Click(setup, "btnSave");
                    AnswerFileDialog(ui, (FileDialog)Field(setup, t, "saveFileDialog1"), file);
                    ui.CloseMessageBox();
                    // The file is closed after the message box; wait until the last row is in.
                    string[] lines = null;
                    // ReadAllLines throws IOException while the form still holds the file, so each
                    // attempt swallows it and retries. Success needs a header plus 1430 rows, with
                    // the last row complete at 26 columns.
                    Wait.For(() => { try { lines = File.ReadAllLines(file); } catch (IOException) { } return lines != null && lines.Length == 1431 && lines[1430].Split('\t').Length == 26; });

                    // The header line is skipped, so rows[i] is pixel i.
                    string[][] rows = lines.Skip(1).Select(l => l.Split('\t')).ToArray();
                    Assert.Equal(1430, rows.Length);
                    Assert.All(rows, r => Assert.Equal(26, r.Length));
                    Assert.True(rows.Count(r => int.Parse(r[1]) > 100) > 500);
                    Assert.Equal("7", rows[0][17]);   // LT gain (F5/93)
                    Assert.Equal("30", rows[0][21]);  // LT exposure (F5/92)

                    ui.Click(setup, "btnOpen");
                    AnswerFileDialog(ui, (FileDialog)Field(setup, t, "openFileDialog1"), file);
                    ui.WaitFor(() => UiThread.Find<frmCameraViewGraph>() != null);
                    frmCameraViewGraph view = ui.Run(UiThread.Find<frmCameraViewGraph>);
                    // Column 1 must come back as the left-top DF array and column 11 as the fourth
                    // camera's CT array, byte for byte.
                    Assert.Equal(rows.Select(r => byte.Parse(r[1])), view.tmpCam0_DF);
                    Assert.Equal(rows.Select(r => byte.Parse(r[11])), view.tmpCam3_CT);
                    Assert.True(view.isDorrovel);
                    Assert.Equal(7.0, view.tmpCam0_Gain);
                    Assert.Equal(30.0, view.tmpCam0_Exposure);
                }
            }
            finally
            {
                // The working directory is put back first, so the folder being deleted recursively
                // is no longer the process's current directory.
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SelectedCameraGetsItsCrossCodeAndAutoMinMaxOverAll1430Pixels()
        {
            using (PluggedDevice device = new PluggedDevice("--board", "4450"))
            using (UiThread ui = new UiThread())
            {
                frmDorrovelCameraSetup setup = OpenWaveform(ui);
                ui.Click(setup, "btnRightTop");
                // The checked state is set on the UI thread, which raises the radio button's
                // change handling just like a user click.
                ui.Run(() => { ((RadioButton)setup.Controls.Find("rbWaveModeCross", true)[0]).Checked = true; return 0; });
                // Choosing Right Top in cross mode writes 2 to F0/78.
                ui.WaitFor(() => device.Device[0xF0, 0x78] == 2);

                ui.Click(setup, "btnLBMinMax");
                hgComm usb = ui.Run(() => UiThread.Find<frmMain>().hgUSB);
                // Both long replies must hold 1430 bytes, one per pixel, before Min and Max are
                // clicked, so their searches run over a full waveform.
                ui.WaitFor(() => UiThread.Record(usb, 0xE8, 0x20)?.LongDataLen == 1430 && UiThread.Record(usb, 0xE8, 0x21)?.LongDataLen == 1430);
                ui.Click(setup, "btnLBMin");
                ui.Click(setup, "btnLBMax");
                // The stand-in lights pixels 100..1330 and falls to its floor over 40 pixels.
                ui.WaitFor(() => device.Device[0xF8, 0x50] > 0 && device.Device[0xF8, 0x51] > 0);
                // The ranges allow the edge to be found anywhere within the fall at each end of
                // the lit span.
                Assert.InRange(LastWrite(device, 0xF8, 0x50), 50, 100);
                Assert.InRange(LastWrite(device, 0xF8, 0x51), 1335, 1380);
            }
        }

        /// <summary>
        /// Min minus at a stored minimum that is no whole number leaves the label as it is, and at
        /// 0 the minimum stays 0, which Transmit then stores.
        /// </summary>
        [Fact]
        public void MinMinusKeepsAFractionalMinimumAndStopsAtZero()
        {
            using (PluggedDevice device = new PluggedDevice("--board", "4450", "--set", "F5/50=2.5"))
            using (UiThread ui = new UiThread())
            {
                frmDorrovelCameraSetup setup = OpenWaveform(ui);
                hgComm usb = ui.Run(() => UiThread.Find<frmMain>().hgUSB);
                // The F5/50 record must be received first, so that the label shows the device's
                // 2.5 rather than a default.
                ui.WaitFor(() => UiThread.Record(usb, 0xF5, 0x50)?.Status == DataStatusType.Received);
                ui.Click(setup, "btnLeftTop");
                Label min = ui.Run(() => (Label)setup.Controls.Find("lblMin", true)[0]);
                ui.WaitFor(() => min.Text == "2.5");
                // The click handler is private, so it is called by reflection on the UI thread
                // with a null sender.
                MethodInfo minus = typeof(frmDorrovelCameraSetup).GetMethod("btnMinMinus_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                ui.Run(() => minus.Invoke(setup, new object[] { null, EventArgs.Empty }));
                Assert.Equal("2.5", ui.Run(() => min.Text));

                // Setting the label directly puts the minimum at 0 without depending on the
                // device.
                ui.Run(() => min.Text = "0");
                ui.Run(() => minus.Invoke(setup, new object[] { null, EventArgs.Empty }));
                Assert.Equal("0", ui.Run(() => min.Text));
                // btnSend_Click is public and is called directly; the wait below sees its write of
                // F5/50.
                ui.Run(() => { setup.btnSend_Click(null, EventArgs.Empty); return 0; });
                ui.WaitFor(() => device.Written(0xF5, 0x50));
                Assert.Equal(0, LastWrite(device, 0xF5, 0x50));
            }
        }

        /// <summary>
        /// The USB state that the reply to the window's request brings on the report thread
        /// reaches its box, also where WinForms checks that controls are used on their own thread.
        /// </summary>
        [Fact]
        public void UsbStateFromTheReportThreadShowsInItsBox()
        {
            using (PluggedDevice device = new PluggedDevice("--board", "4450", "--set", "F0/91=1"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.WaitFor(() => main.bIsDorrovel);
                try
                {
                    // The check is a process-wide static. The finally block puts it back to false
                    // so that later tests run with the flag off.
                    Control.CheckForIllegalCrossThreadCalls = true;
                    frmDorrovelCameraSetup setup = ui.Open<frmDorrovelCameraSetup>(main, "btnCameraGraphMinMax");
                    TextBox box = ui.Run(() => (TextBox)setup.Controls.Find("txtUSB", true)[0]);
                    // "ON" and green come from F0/91=1 preset on the device. With the check on,
                    // touching the box from the report thread would throw instead of showing.
                    ui.WaitFor(() => box.Text == "ON");
                    Assert.Equal(System.Drawing.Color.Green, ui.Run(() => box.ForeColor));
                }
                finally
                {
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
            }
        }

        [Fact]
        public void CameraGraphMinMaxClosingStopsStreamsAndClearsItsField()
        {
            using (PluggedDevice device = new PluggedDevice("--board", "3420"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                // Board 3420 reports four cameras and no Dorrovel, so this button opens
                // frmCameraGraphMinMax and stores it in main.
                ui.WaitFor(() => main.bIs4Cams && !main.bIsDorrovel);
                ui.Click(main, "btnCameraGraphMinMax");
                ui.WaitFor(() => main.hgFrmCameraGraphMinMax != null && main.hgFrmCameraGraphMinMax.Visible);
                frmCameraGraphMinMax form = main.hgFrmCameraGraphMinMax;
                ui.Click(form, "btnLeftTop");
                ui.Click(form, "btnDf");
                // A 1430-byte E5/20 reply shows that the left-top DF stream is running.
                ui.WaitFor(() => UiThread.Record(main.hgUSB, 0xE5, 0x20)?.LongDataLen == 1430);

                ui.Run(() => { form.Close(); return 0; });
                // The field has to be cleared by the time Close returns on the UI thread.
                Assert.Null(main.hgFrmCameraGraphMinMax);
                // The stream counts as stopped once the last E5/20 frame the device received
                // carries 0.0 at offset 7.
                Wait.For(() => { lock (device.Device.Received) return BitConverter.ToDouble(device.Device.Received.Last(r => r[1] == 0xE5 && r[2] == 0x20), 7) == 0.0; });
            }
        }

        [Fact]
        public void WaveLevelsAreTakenBetweenMinAndMaxPixel()
        {
            // The object is built without its constructor, so no window handle or control is
            // created. SuppressFinalize keeps the finalizer from running on it later.
            frmDorrovelCameraSetup setup = (frmDorrovelCameraSetup)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(frmDorrovelCameraSetup));
            GC.SuppressFinalize(setup);
            byte[] wave = { 9, 50, 40, 60, 10, 200 };

            // The range is inclusive: indexes 1 to 3 hold 50, 40 and 60, giving a minimum of 40, a
            // maximum of 60 and an average of 150 / 3 = 50.
            Assert.Equal(40, setup.Detect_Min(wave, 1, 3));
            Assert.Equal(60, setup.Detect_Max(wave, 1, 3));
            Assert.Equal(50, setup.Detect_Avg(wave, 1, 3));
            // An empty range (min above max) and a range past the end of the wave.
            Assert.Equal(9999, setup.Detect_Min(wave, 3, 1));
            Assert.Equal(0, setup.Detect_Max(wave, 3, 1));
            // From index 4 to 9 the wave ends at index 5, and both Min and Avg return 0 instead of
            // throwing.
            Assert.Equal(0, setup.Detect_Min(wave, 4, 9));
            Assert.Equal(0, setup.Detect_Avg(wave, 4, 9));
        }
    }
}
