/*
 * Covers the camera and main-board firmware upgrade windows against a plugged board. Images are
 * built in memory, wrapped in 16-byte block headers and written to a temporary folder. ChooseFile
 * then picks the file in the window's open dialog. The device keeps every frame it receives in
 * Received, which the helpers read under a lock to recover what was flashed and what was asked
 * for. Main upgrades save progress in ResumeFile under the user's application data folder, and a
 * restarted tool reopens the upgrade from it. Every test that can leave that file behind deletes
 * it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using alneMex;
using Xunit;

namespace TouchTool.Tests
{
    public class FirmwareUpgradeTests
    {
        /// <summary>
        /// The old version is preset on the boards, and the new one is carried both in the image
        /// and in the file names.
        /// </summary>
        const uint OldVersion = 0x01000010, NewVersion = 0x01000020;
        /// <summary>
        /// The resume file sits under the user's application data folder, so it outlives a restart
        /// of the tool inside a single test.
        /// </summary>
        static readonly string ResumeFile = Application.UserAppDataPath + "\\tmpFwUpgradeMain.bak";

        /// <summary>A firmware image of this length; its first four bytes carry the version.</summary>
        static byte[] Image(int length, uint version)
        {
            // Bytes follow i * 7 + 3 truncated to a byte, so neighbours differ and a shifted or
            // dropped frame breaks the comparison.
            byte[] image = new byte[length];
            for (int i = 0; i < length; i++) image[i] = (byte)(i * 7 + 3);
            // BitConverter writes the version little-endian on the usual platforms, so NewVersion
            // puts 0x20 in byte 0 and 0x01 in byte 3.
            BitConverter.GetBytes(version).CopyTo(image, 0);
            return image;
        }

        /// <summary>A file block: "APP"+type or "BOOT", Int32 length at 6, CRC16 at 14, then the payload.</summary>
        static byte[] Block(string tag, byte[] payload, ushort? crc = null)
        {
            // Bytes 4 and 5 and 10 to 13 stay zero. A four-character tag fills bytes 0 to 3.
            byte[] block = new byte[16 + payload.Length];
            for (int i = 0; i < tag.Length; i++) block[i] = (byte)tag[i];
            BitConverter.GetBytes(payload.Length).CopyTo(block, 6);
            // A given crc replaces the computed one. The tests pass 0x1234 to get a file refused
            // for a CRC mismatch.
            BitConverter.GetBytes(crc ?? new CRC16().calc_crc16(payload, payload.Length)).CopyTo(block, 14);
            payload.CopyTo(block, 16);
            return block;
        }

        static string WriteFile(string name, params byte[][] blocks)
        {
            // Every file goes to the same fixed folder, so a name reused by another test
            // overwrites the earlier file.
            string dir = Path.Combine(Path.GetTempPath(), "fwtest");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, blocks.SelectMany(b => b).ToArray());
            return path;
        }

        /// <summary>Picks the file in the open-file dialog as the user would.</summary>
        static void ChooseFile(UiThread ui, string path)
        {
            // The open dialog is found by the name of its form type, with the file name typed into
            // the combo box whose text starts with a "*." pattern.
            ui.WaitFor(() => UiThread.OpenForms().Any(f => f.GetType().Name == "DialogForm"));
            ui.Run(() =>
            {
                Form dialog = UiThread.OpenForms().First(f => f.GetType().Name == "DialogForm");
                dialog.Controls.OfType<ComboBox>().First(c => c.Text.StartsWith("*.")).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                return 0;
            });
        }

        /// <summary>The image the stand-in received in the DATA frames of this module and mode.</summary>
        static byte[] Sent(TouchDevice.Device device, byte module, byte mode)
        {
            // The UInt16 at offset 4 is the frame length. Two bytes less are taken from offset 9.
            // For example, a last frame of length 10 yields 8 image bytes. Frames are concatenated
            // in the order received.
            lock (device.Received)
                return device.Received.Where(r => r[1] == module && r[2] == mode)
                    .SelectMany(r => r.Skip(9).Take(BitConverter.ToUInt16(r, 4) - 2)).ToArray();
        }

        static bool Got(TouchDevice.Device device, byte module, byte mode)
        {
            // Any frame with this module and mode counts, whatever its direction byte, so a false
            // result means that step was never started.
            lock (device.Received) return device.Received.Any(r => r[1] == module && r[2] == mode);
        }

        [Fact]
        public void Crc16OfKnownVector()
        {
            byte[] check = System.Text.Encoding.ASCII.GetBytes("123456789");
            // The ASCII digits 1 to 9 give a fixed checksum, so a change of polynomial, start
            // value or reflection shows here.
            Assert.Equal(0x29B1, new CRC16().calc_crc16(check, check.Length));
        }

        [Fact]
        public void CamUpgradeBacksUpFlashesEachCameraAndRestores()
        {
            // Firmware and bootloader whose last DATA frames carry 10 and 7 bytes.
            byte[] firmware = Image(56 * 17 + 8, NewVersion), boot = Image(56 * 5 + 5, 0);
            // An APP block whose type byte is 0 is followed by the bootloader block.
            string file = WriteFile("cam_2S4RC_4410_0x01000020.MCU", Block("APP\0", firmware), Block("BOOT", boot));
            // All four cameras start at the old version so each one is upgraded. F6/50=123 is a
            // parameter the backup must save and the restore write back.
            using (PluggedDevice plugged = new PluggedDevice("--board", "4410", "--set", "F5/40=" + OldVersion, "--set", "F6/40=" + OldVersion,
                "--set", "F7/40=" + OldVersion, "--set", "F8/40=" + OldVersion, "--set", "F6/50=123"))
            using (UiThread ui = new UiThread())
            {
                frmCamFwUpgrade form = OpenCamUpgrade(ui);
                ui.Click(form, "btnUpgrade");
                ChooseFile(ui, file);
                ui.WaitFor(() => UiThread.Text(form, "lblInstruction") == "Upgrade All Finished", 120000);

                for (byte cam = 0; cam < 4; cam++)
                {
                    // Cameras are modules E5 to E8 for their frames and F5 to F8 for their version
                    // records. 0x73 carries the firmware data and 0x83 the bootloader data.
                    Assert.Equal(firmware, Sent(plugged.Device, (byte)(0xE5 + cam), 0x73));
                    Assert.Equal(boot, Sent(plugged.Device, (byte)(0xE5 + cam), 0x83));
                    Assert.Equal(NewVersion, plugged.Device[(byte)(0xF5 + cam), 0x40]);
                }
                // With the backup left checked, the upgrade saves a file and names it in
                // BackupDataFileName.
                Assert.True(File.Exists(form.BackupDataFileName));
                Assert.True(plugged.Written(0xF6, 0x50, 123));
            }
        }

        /// <summary>An upgrade form of four cameras at the old version, ready to upgrade.</summary>
        static frmCamFwUpgrade OpenCamUpgrade(UiThread ui)
        {
            frmMain main = ui.OpenMainTool();
            frmCamFwUpgrade form = ui.Open<frmCamFwUpgrade>(main, "btnCamFwUpgrade");
            // Upgrade is enabled only once the versions of the boards are known, which can take up
            // to 20 seconds.
            ui.WaitFor(() => form.Controls.Find("btnUpgrade", true)[0].Enabled, 20000);
            return form;
        }

        static readonly string[] CamVersions = { "--board", "4410", "--set", "F5/40=" + OldVersion, "--set", "F6/40=" + OldVersion,
            "--set", "F7/40=" + OldVersion, "--set", "F8/40=" + OldVersion };

        [Fact]
        public void CamUpgradeWithoutBootloaderOrBackupIsNotClosedMidwayAndRestoresNothing()
        {
            // 56 * 30 + 9 gives about thirty frames per camera, enough time to try closing
            // mid-transfer.
            byte[] firmware = Image(56 * 30 + 9, NewVersion);
            // A type byte of 1 marks a file holding the firmware block alone, without a
            // bootloader.
            string file = WriteFile("noboot_2S4RC_4410_0x01000020.MCU", Block("APP\x01", firmware));
            using (PluggedDevice plugged = new PluggedDevice(CamVersions))
            using (UiThread ui = new UiThread())
            {
                frmCamFwUpgrade form = OpenCamUpgrade(ui);
                // With the backup unchecked there is nothing to restore after flashing.
                ui.Run(() => ((CheckBox)form.Controls.Find("cbCamParameterBackup", true)[0]).Checked = false);
                ui.Click(form, "btnUpgrade");
                ChooseFile(ui, file);

                // The window is closed (as by its title bar) while the first camera takes its DATA frames.
                Wait.For(() => Got(plugged.Device, 0xE5, 0x73), 20000);
                // Close during the transfer must leave the form alive and undisposed, and the
                // upgrade must still reach all four cameras.
                Assert.False(ui.Run(() => { form.Close(); return form.IsDisposed; }));
                ui.WaitFor(() => UiThread.Text(form, "lblInstruction") == "Upgrade All Finished", 120000);
                for (byte cam = 0; cam < 4; cam++)
                    Assert.Equal(firmware, Sent(plugged.Device, (byte)(0xE5 + cam), 0x73));

                // No restore: no parameter write, no flash write, no reset.
                Assert.DoesNotContain("Restoring data", UiThread.Text(form, "txtHistory"));
                Assert.False(plugged.Written(0xE0, 0x12));
                Assert.False(plugged.Written(0xE0, 0x10));

                // Once the upgrade is over the window closes.
                Assert.True(ui.Run(() => { form.Close(); return form.IsDisposed; }));
            }
        }

        [Fact]
        public void CamUpgradeStopsBeforeFlashingWhenTheBackupIsNotSaved()
        {
            byte[] firmware = Image(56 * 6 + 9, NewVersion);
            string file = WriteFile("nosave_2S4RC_4410_0x01000020.MCU", Block("APP\x01", firmware));
            // A folder in the place of the backup file (its name carries the minute; an earlier
            // upgrade in the same minute left a file there) stops the save.
            DateTime now = DateTime.Now;
            // The name carries the date and minute, so folders are made for this minute and the
            // next two in case the clock moves on before the save.
            string[] inTheWay = Enumerable.Range(0, 3).Select(m => Path.Combine(Application.UserAppDataPath,
                "DataBank_Model(4410)_Inch(Not_Found)_SN(Not_Found)_Date(" + now.AddMinutes(m).ToString("yyMMdd") + ")_Time(" + now.AddMinutes(m).ToString("HHmm") + ").dat")).ToArray();
            try
            {
                foreach (string dir in inTheWay)
                {
                    // Any file already at the path is deleted first; File.Delete does nothing when
                    // the path does not exist.
                    File.Delete(dir);
                    Directory.CreateDirectory(dir);
                }
                using (PluggedDevice plugged = new PluggedDevice(CamVersions))
                using (UiThread ui = new UiThread())
                {
                    frmCamFwUpgrade form = OpenCamUpgrade(ui);
                    ui.Click(form, "btnUpgrade");
                    ChooseFile(ui, file);
                    ui.WaitFor(() => UiThread.Text(form, "lblInstruction").StartsWith("ERROR - "), 60000);

                    // The run must end in an error before anything is flashed: no save, no backup
                    // name and no E5/70 frame, with Close enabled again.
                    Assert.DoesNotContain("Saved to", UiThread.Text(form, "txtHistory"));
                    Assert.Null(form.BackupDataFileName);
                    Assert.False(Got(plugged.Device, 0xE5, 0x70));
                    Assert.True(ui.Run(() => form.Controls.Find("btnClose", true)[0].Enabled));
                }
            }
            finally
            {
                // Only the folders still present are removed, and Directory.Delete without
                // recursion needs them empty.
                foreach (string dir in inTheWay.Where(Directory.Exists)) Directory.Delete(dir);
            }
        }

        [Fact]
        public void CamUpgradeClosedWhilePollingStaysStopped()
        {
            using (new PluggedDevice(CamVersions))
            using (UiThread ui = new UiThread())
            {
                frmCamFwUpgrade form = OpenCamUpgrade(ui);
                // SendModuleVersion and timer1 are private, so both are reached by reflection on
                // frmCamFwUpgrade.
                MethodInfo poll = typeof(frmCamFwUpgrade).GetMethod("SendModuleVersion", BindingFlags.NonPublic | BindingFlags.Instance);
                Timer timer = (Timer)typeof(frmCamFwUpgrade).GetField("timer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                // Close is clicked while the polling of the boards waits for their replies.
                ui.Run(() =>
                {
                    Button close = (Button)form.Controls.Find("btnClose", true)[0];
                    // BeginInvoke queues the click on the UI thread, so it is handled while the
                    // poll invoked next is running rather than before it.
                    form.BeginInvoke((Action)close.PerformClick);
                    return poll.Invoke(form, null);
                });
                Assert.True(form.IsDisposed);
                // Once the form has closed, its timer must stay off, so polling does not start
                // again.
                Assert.False(ui.Run(() => timer.Enabled));
            }
        }

        [Fact]
        public void CamImageRefusedByCrcIsAskedForAgain()
        {
            byte[] firmware = Image(300, NewVersion);
            using (PluggedDevice plugged = new PluggedDevice(CamVersions))
            using (UiThread ui = new UiThread())
            {
                frmCamFwUpgrade form = OpenCamUpgrade(ui);
                ui.Click(form, "btnUpgrade");
                ChooseFile(ui, WriteFile("crc_2S4RC_4410_0x01000020.MCU", Block("APP\x01", firmware, 0x1234)));
                // The message box's strings are joined with ": ", so one prefix checks the first
                // and the start of the second.
                Assert.StartsWith("Invalid Firmware File: Firmware CRC Mismatch", string.Join(": ", ui.CloseMessageBox()));

                // The next Upgrade asks for a file again instead of upgrading with no image. It is
                // clicked once the refused load has ended, not while its message box still closes.
                ui.WaitFor(() => UiThread.Text(form, "txtHistory").StartsWith("Invalid Firmware File, Aborted."));
                ui.Click(form, "btnUpgrade");
                ui.WaitFor(() => UiThread.OpenForms().Any(f => f.GetType().Name == "DialogForm"));
                // The dialog is closed without a file, and since no image was loaded no E5/70
                // frame may reach the device.
                ui.Run(() => { UiThread.OpenForms().First(f => f.GetType().Name == "DialogForm").Close(); return 0; });
                Assert.False(Got(plugged.Device, 0xE5, 0x70));
            }
        }

        [Fact]
        public void CamCommandOfTenDataBytesIsResentWhole()
        {
            byte[] data = Enumerable.Range(1, 10).Select(i => (byte)i).ToArray();
            using (PluggedDevice plugged = new PluggedDevice(CamVersions))
            using (UiThread ui = new UiThread())
            {
                ui.OpenMainTool();
                // CamInfo is looked up by name in the tool's assembly and built with its
                // parameterless constructor.
                Type camInfo = typeof(frmCamFwUpgrade).Assembly.GetType("alneMex.CamInfo");
                object cam = Activator.CreateInstance(camInfo);
                // The overload is chosen by its exact parameter list. The arguments are module E5,
                // mode 73, a 10-byte length and the data.
                camInfo.GetMethod("PushCommand", new[] { typeof(byte), typeof(byte), typeof(byte), typeof(ushort), typeof(byte), typeof(byte[]) })
                    .Invoke(cam, new object[] { (byte)0xE5, (byte)0x73, (byte)0, (ushort)10, (byte)0, data });
                // Only the retry is sent, so the first E5/73 frame the device sees is the resent
                // command.
                camInfo.GetMethod("RetryLastCommand").Invoke(cam, null);

                Wait.For(() => Got(plugged.Device, 0xE5, 0x73));
                lock (plugged.Device.Received)
                    Assert.Equal(data, plugged.Device.Received.First(r => r[1] == 0xE5 && r[2] == 0x73).Skip(7).Take(10));
            }
        }

        [Fact]
        public void MainUpgradeClosedMidwayResumesAtNextStartAndRestores()
        {
            // 56 * 20 + 10 firmware bytes and 56 * 3 + 6 boot bytes.
            byte[] firmware = Image(56 * 20 + 10, NewVersion), boot = Image(56 * 3 + 6, 0);
            string file = WriteFile("main_2S4RM_4410_0x01000020.MCM", Block("APP\0", firmware), Block("BOOT", boot));
            try
            {
                // F0/70=2 stands for a setting that the backup must save and the restore bring
                // back after the board's reset clears it.
                using (PluggedDevice plugged = new PluggedDevice("--board", "4410", "--set", "F0/40=" + OldVersion, "--set", "F0/70=2"))
                using (UiThread ui = new UiThread())
                {
                    frmMain main = ui.OpenMainTool();
                    frmMainFwUpgrade form = ui.Open<frmMainFwUpgrade>(main, "btnMainFwUpgrade");
                    ui.WaitFor(() => form.Controls.Find("btnUpgrade", true)[0].Enabled);
                    ui.Click(form, "btnUpgrade");
                    ChooseFile(ui, file);

                    // After the firmware END the board resets; it comes back with its defaults.
                    Wait.For(() => Got(plugged.Device, 0xE0, 0x84), 240000);
                    ui.WaitFor(() => UiThread.Text(form, "lblInstruction") == "Waiting Module Reset");
                    // The board returns from reset with defaults, so F0/70 is cleared by hand
                    // before the window is closed mid-step.
                    plugged.Device[0xF0, 0x70] = 0;
                    ui.Run(() => { form.Close(); return 0; });
                    // Closing here must leave the resume file for the next start.
                    Assert.True(File.Exists(ResumeFile));

                    // The tool is closed and opened again. The upgrade window must reappear on its
                    // own from the resume file and finish.
                    ui.Dispose();
                    main = ui.OpenMainTool();
                    ui.WaitFor(() => UiThread.Find<frmMainFwUpgrade>() != null);
                    form = ui.Run(UiThread.Find<frmMainFwUpgrade>);
                    ui.WaitFor(() => UiThread.Text(form, "lblInstruction") == "Upgrade All Finished", 60000);

                    // The bootloader is sent with E0/93 after the firmware on E0/83.
                    Assert.Equal(firmware, Sent(plugged.Device, 0xE0, 0x83));
                    Assert.Equal(boot, Sent(plugged.Device, 0xE0, 0x93));
                    Assert.Equal(NewVersion, plugged.Device[0xF0, 0x40]);
                    Assert.Equal(2.0, plugged.Device[0xF0, 0x70]);
                    // The restore puts F0/70 back to 2, and a finished upgrade removes the resume
                    // file.
                    Assert.False(File.Exists(ResumeFile));

                    // The restore waits for the version the board reports after the bootloader END.
                    List<byte[]> after;
                    lock (plugged.Device.Received)
                        after = plugged.Device.Received.SkipWhile(r => r[1] != 0xE0 || r[2] != 0x94).ToList();
                    Assert.Contains(after.TakeWhile(r => r[3] != 1), r => r[1] == 0xF0 && r[2] == 0x40);
                }
            }
            finally
            {
                File.Delete(ResumeFile);
            }
        }

        /// <summary>Opens MAIN Upgrade once the model is shown and unchecks the parameter backup, as the user may.</summary>
        static frmMainFwUpgrade OpenMainUpgradeWithoutBackup(UiThread ui, frmMain main)
        {
            frmMainFwUpgrade form = ui.Open<frmMainFwUpgrade>(main, "btnMainFwUpgrade");
            // The model label must read 2S4RC before the backup is unchecked, so the check box
            // change is not lost while the form is still loading.
            ui.WaitFor(() => form.Controls.Find("btnUpgrade", true)[0].Enabled && UiThread.Text(form, "lblModel") == "2S4RC");
            ui.Run(() => ((CheckBox)form.Controls.Find("cbCamParameterBackup", true)[0]).Checked = false);
            return form;
        }

        [Fact]
        public void MainUpgradeRefusesImageOfAnotherModelAndAsksAgain()
        {
            byte[] firmware = Image(56 * 4 + 10, NewVersion);
            using (PluggedDevice plugged = new PluggedDevice("--board", "4410", "--set", "F0/40=" + OldVersion))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                frmMainFwUpgrade form = OpenMainUpgradeWithoutBackup(ui, main);
                ui.Click(form, "btnUpgrade");
                // The file name carries model 4000 while the board is 4410, so the model check
                // refuses it before any E0/80 frame is sent.
                ChooseFile(ui, WriteFile("model_2S4RM_4000_0x01000020.MCM", Block("APP\x01", firmware)));
                ui.WaitFor(() => UiThread.Text(form, "lblInstruction").StartsWith("ERROR - Incompatible match condition."));
                Assert.False(Got(plugged.Device, 0xE0, 0x80));

                // The next Upgrade asks for a file again, and the board's own model is flashed.
                ui.WaitFor(() => form.Controls.Find("btnUpgrade", true)[0].Enabled);
                ui.Click(form, "btnUpgrade");
                // The same image under the board's own model is then accepted and flashed.
                ChooseFile(ui, WriteFile("model_2S4RM_4410_0x01000020.MCM", Block("APP\x01", firmware)));
                ui.WaitFor(() => UiThread.Text(form, "lblInstruction") == "Upgrade All Finished", 60000);
                Assert.Equal(firmware, Sent(plugged.Device, 0xE0, 0x83));
                Assert.Equal(NewVersion, plugged.Device[0xF0, 0x40]);
            }
        }

        [Fact]
        public void MainBootloaderEndRefusedIsReportedAsError()
        {
            byte[] boot = Image(56 * 3 + 6, 0);
            string file = WriteFile("boot_2S4RM_4410_0x01000020.MCM", Block("BOOT", boot));
            // E0/94=1 makes the board refuse the bootloader END, after all boot data has been
            // sent.
            using (PluggedDevice plugged = new PluggedDevice("--board", "4410", "--set", "F0/40=" + OldVersion, "--set", "E0/94=1"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                frmMainFwUpgrade form = OpenMainUpgradeWithoutBackup(ui, main);
                ui.Click(form, "btnUpgrade");
                ChooseFile(ui, file);
                ui.WaitFor(() => UiThread.Text(form, "lblInstruction").StartsWith("ERROR - Controller : Download Error"), 60000);
                Assert.Equal(boot, Sent(plugged.Device, 0xE0, 0x93));
                // The history must not claim a finish after the refused END.
                Assert.DoesNotContain("Upgrade All Finished", ui.Run(() => UiThread.Text(form, "txtHistory")));
            }
        }

        [Fact]
        public void MainUpgradeWhoseDataFrameFailsToSendEndsAfterTheRestart()
        {
            byte[] firmware = Image(56 * 20 + 10, NewVersion);
            string file = WriteFile("send_2S4RM_4410_0x01000020.MCM", Block("APP\x01", firmware));
            try
            {
                using (PluggedDevice plugged = new PluggedDevice("--board", "4410", "--set", "F0/40=" + OldVersion))
                using (UiThread ui = new UiThread())
                {
                    frmMain main = ui.OpenMainTool();
                    // The link breaks as the fourth data frame is acknowledged, so the next frame
                    // fails to send; the tool then sees the device go and starts again.
                    int acks = 0;
                    main.hgUSB.OnDataReceived += (sender, e) =>
                    {
                        if (e.Module == 0xE0 && e.Mode == 0x83 && e.Status == DataStatusType.Received && ++acks == 4)
                            main.usb.SpecifiedDevice.GetType().GetMethod("Close", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main.usb.SpecifiedDevice, null);
                    };
                    frmMainFwUpgrade form = OpenMainUpgradeWithoutBackup(ui, main);
                    ui.Click(form, "btnUpgrade");
                    ChooseFile(ui, file);

                    // The upgrade window comes back from the resume file and ends the transfer
                    // instead of waiting for ever with Close disabled.
                    ui.WaitFor(() => UiThread.Find<frmMainFwUpgrade>() != null && UiThread.Find<frmMainFwUpgrade>() != form, 30000);
                    frmMainFwUpgrade resumed = ui.Run(UiThread.Find<frmMainFwUpgrade>);
                    // The resumed window must end the transfer and enable Close within a minute.
                    ui.WaitFor(() => resumed.Controls.Find("btnClose", true)[0].Enabled, 60000);
                }
            }
            finally
            {
                File.Delete(ResumeFile);
            }
        }

        [Fact]
        public void MainUpgradeResumedWithoutItsImageFileIsAborted()
        {
            byte[] firmware = Image(56 * 6 + 10, NewVersion), boot = Image(56 * 3 + 6, 0);
            string file = WriteFile("moved_2S4RM_4410_0x01000020.MCM", Block("APP\0", firmware), Block("BOOT", boot));
            try
            {
                using (PluggedDevice plugged = new PluggedDevice("--board", "4410", "--set", "F0/40=" + OldVersion))
                using (UiThread ui = new UiThread())
                {
                    frmMain main = ui.OpenMainTool();
                    frmMainFwUpgrade form = OpenMainUpgradeWithoutBackup(ui, main);
                    ui.Click(form, "btnUpgrade");
                    ChooseFile(ui, file);
                    // The window is closed while waiting for the reset, after the firmware and
                    // before the bootloader.
                    ui.WaitFor(() => UiThread.Text(form, "lblInstruction") == "Waiting Module Reset", 60000);
                    ui.Run(() => { form.Close(); return 0; });
                    // The image file is deleted, so the restart cannot load the bootloader from
                    // it.
                    File.Delete(file);

                    // The restart cannot reload the bootloader image: the upgrade is aborted, not finished.
                    ui.Dispose();
                    // StartLoader starts the tool again without opening the main window here; the
                    // refusal's message box comes first.
                    ui.StartLoader();
                    Assert.StartsWith("Invalid Firmware File", ui.CloseMessageBox()[0]);
                    form = ui.WaitForForm<frmMainFwUpgrade>();
                    ui.WaitFor(() => form.Controls.Find("btnClose", true)[0].Enabled, 30000);
                    Assert.Equal("Click Upgrade Button", ui.Run(() => UiThread.Text(form, "lblInstruction")));
                    // No E0/90 frame reaches the device, so the bootloader step never starts.
                    Assert.False(Got(plugged.Device, 0xE0, 0x90));
                }
            }
            finally
            {
                File.Delete(ResumeFile);
            }
        }

        [Fact]
        public void MainUpgradeStartsIdleFromTruncatedResumeFile()
        {
            // A resume file that ends after the step of a run closed while writing the firmware.
            using (BinaryWriter writer = new BinaryWriter(File.Create(ResumeFile)))
            {
                // BinaryWriter writes each int as 4 bytes, each bool as 1 byte and the string with
                // a length prefix. The reader therefore sees the fields in exactly this order and
                // then runs out of data.
                writer.Write(100); writer.Write(100);
                writer.Write(false); writer.Write(false); writer.Write(false); writer.Write(false);
                writer.Write(12); writer.Write(20);
                writer.Write(true); writer.Write(false); writer.Write(false);
                // The path names a file that does not exist.
                writer.Write((byte)0xE0); writer.Write(7); writer.Write(Path.Combine(Path.GetTempPath(), "fwtest", "gone_2S4RM_4410_0x01000020.MCM"));
                writer.Write(3);
            }
            try
            {
                using (PluggedDevice plugged = new PluggedDevice("--board", "4410", "--set", "F0/40=" + OldVersion))
                using (UiThread ui = new UiThread())
                {
                    ui.OpenMainTool();
                    // Opening the main tool with a resume file present must bring up the upgrade
                    // window by itself.
                    frmMainFwUpgrade form = ui.WaitForForm<frmMainFwUpgrade>();
                    ui.WaitFor(() => form.Controls.Find("btnUpgrade", true)[0].Enabled && UiThread.Text(form, "lblModel") == "2S4RC");
                    Assert.Equal("Click Upgrade Button", ui.Run(() => UiThread.Text(form, "lblInstruction")));
                    Assert.True(ui.Run(() => form.Controls.Find("btnClose", true)[0].Enabled));
                    // A resume file that cannot be used is deleted, leaving the window idle with
                    // Upgrade and Close enabled.
                    Assert.False(File.Exists(ResumeFile));
                }
            }
            finally
            {
                File.Delete(ResumeFile);
            }
        }

        [Fact]
        public void FirmwareFileBlocksAndRawImagesAreLoaded()
        {
            byte[] firmware = Image(300, NewVersion), boot = Image(100, 0);
            byte[] raw = Image(500, NewVersion);
            using (new PluggedDevice("--board", "4410"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                // SelectFirmwareFileName is private and is called by reflection.
                MethodInfo select = typeof(frmCamFwUpgrade).GetMethod("SelectFirmwareFileName", BindingFlags.NonPublic | BindingFlags.Instance);

                // An APP block of another type than 1 is followed by the bootloader block.
                frmCamFwUpgrade cam = ui.Open<frmCamFwUpgrade>(main, "btnCamFwUpgrade");
                // Post queues the call without waiting for it, since the call stays in the open
                // dialog until ChooseFile answers it from this thread.
                ui.Post(() => select.Invoke(cam, null));
                ChooseFile(ui, WriteFile("blocks_2S4RC_4410_0x01000020.MCU", Block("APP\0", firmware), Block("BOOT", boot)));
                // The boot buffer is filled last, so its presence means both blocks are loaded.
                ui.WaitFor(() => cam.m_BootBuffer != null);
                Assert.Equal(firmware, cam.m_FwBuffer);
                Assert.Equal(boot, cam.m_BootBuffer);

                // A CRC mismatch is refused and leaves no image, so the next Upgrade asks again.
                select = typeof(frmMainFwUpgrade).GetMethod("SelectFirmwareFileName", BindingFlags.NonPublic | BindingFlags.Instance);
                frmMainFwUpgrade form = ui.Open<frmMainFwUpgrade>(main, "btnMainFwUpgrade");
                ui.Post(() => select.Invoke(form, null));
                ChooseFile(ui, WriteFile("crc_2S4RM_4410_0x01000020.MCM", Block("APP\x01", firmware, 0x1234)));
                Assert.StartsWith("Invalid Firmware File: Firmware CRC Mismatch, Content CRC=0x1234", string.Join(": ", ui.CloseMessageBox()));
                ui.WaitFor(() => UiThread.Text(form, "txtHistory").StartsWith("Invalid Firmware File, Aborted."));
                // A refused file leaves the firmware length at 0, so no image is kept.
                Assert.Equal(0, form.m_FwFileLength);

                // Without a block header the whole file is the firmware image.
                ui.Post(() => select.Invoke(form, null));
                ChooseFile(ui, WriteFile("raw_2S4RM_4410_0x01000020.MCM", raw));
                ui.WaitFor(() => form.m_FwBuffer != null);
                Assert.Equal(raw, form.m_FwBuffer);
                // For a raw file the CRC is computed over the whole file, and no bootloader is
                // set.
                Assert.Equal(new CRC16().calc_crc16(raw, raw.Length), form.m_FwCRC);
                Assert.Null(form.m_BootBuffer);
            }
        }

        [Fact]
        public void WrongFileNameIsRefused()
        {
            byte[] firmware = Image(300, NewVersion);
            using (new PluggedDevice("--board", "4410", "--set", "F5/40=" + OldVersion, "--set", "F6/40=" + OldVersion,
                "--set", "F7/40=" + OldVersion, "--set", "F8/40=" + OldVersion))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                frmCamFwUpgrade cam = ui.Open<frmCamFwUpgrade>(main, "btnCamFwUpgrade");
                ui.WaitFor(() => cam.Controls.Find("btnUpgrade", true)[0].Enabled, 20000);

                // A version that is not hex.
                ui.Click(cam, "btnUpgrade");
                // The version part of the name must be hex after 0x.
                ChooseFile(ui, WriteFile("name_2S4RC_4410_0xVER.MCU", Block("APP\x01", firmware)));
                Assert.StartsWith("Invalid Firmware File: Valid example name", string.Join(": ", ui.CloseMessageBox()));

                // A model other than the cameras'.
                ui.WaitFor(() => cam.Controls.Find("btnUpgrade", true)[0].Enabled);
                ui.Click(cam, "btnUpgrade");
                // Model 4000 does not match the cameras' 4410, which is reported as an
                // incompatible match.
                ChooseFile(ui, WriteFile("name_2S4RC_4000_0x01000020.MCU", Block("APP\x01", firmware)));
                ui.WaitFor(() => UiThread.Text(cam, "lblInstruction").StartsWith("ERROR - Incompatible match condition."));

                // A main model name that is neither a number nor known.
                frmMainFwUpgrade form = ui.Open<frmMainFwUpgrade>(main, "btnMainFwUpgrade");
                ui.WaitFor(() => form.Controls.Find("btnUpgrade", true)[0].Enabled);
                ui.Click(form, "btnUpgrade");
                // The model part 2S4XX is neither a number nor a known name, so the name is
                // refused and no image is kept.
                ChooseFile(ui, WriteFile("name_2S4XX_0x01000020.MCM", Block("APP\x01", firmware)));
                Assert.StartsWith("Invalid Firmware File: Valid example name", string.Join(": ", ui.CloseMessageBox()));
                Assert.Null(form.m_FwBuffer);
            }
        }
    }
}
