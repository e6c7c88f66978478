/*
 * Handles the camera setup form's controls by turning each user action into a write of a value to
 * a numbered data item on the USB link, looked up through hgUSB.FindData with a module number and
 * an item number. Per-camera settings go to the module of the one selected camera, chosen from the
 * bLT, bRT, bRB and bLB flags by GetCameraDataModule. Form-wide commands go to fixed modules such
 * as 224 and 240. When CheckOnlyOneCamera fails, the numeric editors are reset to their minimum in
 * black instead of sending anything. RequestCameraImage starts and stops image streaming per
 * camera, and timer2 redraws it. Closing the form stops the streams, detaches the USB event
 * handlers and clears the main form's reference to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace alneMex
{
    public partial class frmDorrovelCameraSetup : Form
    {
        /// <summary>
        /// Loads a fixed preset into all four per-camera modules, 245 to 248. Items 160 and 161 get
        /// 40, and item 82 gets 50, which is the same item numCtRate writes for a single camera. It
        /// then writes 0 to items 18 and 16 of module 224, the same two writes that F5 and F6 send
        /// in KeyProcess.
        /// </summary>
        private void btnFocusConfig_Click(object sender, EventArgs e)
        {
            hgData hgD;

            hgD = hgUSB.FindData(245, 160); hgD.SetDataUser(40);
            hgD = hgUSB.FindData(246, 160); hgD.SetDataUser(40);
            hgD = hgUSB.FindData(247, 160); hgD.SetDataUser(40);
            hgD = hgUSB.FindData(248, 160); hgD.SetDataUser(40);

            hgD = hgUSB.FindData(245, 161); hgD.SetDataUser(40);
            hgD = hgUSB.FindData(246, 161); hgD.SetDataUser(40);
            hgD = hgUSB.FindData(247, 161); hgD.SetDataUser(40);
            hgD = hgUSB.FindData(248, 161); hgD.SetDataUser(40);

            hgD = hgUSB.FindData(245, 82); hgD.SetDataUser(50);
            hgD = hgUSB.FindData(246, 82); hgD.SetDataUser(50);
            hgD = hgUSB.FindData(247, 82); hgD.SetDataUser(50);
            hgD = hgUSB.FindData(248, 82); hgD.SetDataUser(50);

            // These two module-224 writes are issued only after all twelve per-camera values have
            // been written.
            hgD = hgUSB.FindData(224, 18); hgD.SetDataUser(0);
            hgD = hgUSB.FindData(224, 16); hgD.SetDataUser(0);
        }

        /// <summary>
        /// Forwards every key release to KeyProcess, so the keyboard shortcuts run from the form's
        /// KeyUp event.
        /// </summary>
        private void frmDorrovelCameraSetup_KeyUp(object sender, KeyEventArgs e)
        {
            KeyProcess(e);
        }

        /// <summary>
        /// Maps Escape, F5 and F6 to flash-related writes; any other key falls through the switch
        /// and does nothing. Exceptions from lookups, writes or closing are swallowed, so a failing
        /// key press gives no message.
        /// </summary>
        private void KeyProcess(System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                hgData hgD;
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        // The prompt appears only while hgUSB.NeedToWriteFlash is true. Answering
                        // Yes writes 0 to module 224 item 18, the same write as F5. The form
                        // closes whichever answer is given.
                        if (hgUSB.NeedToWriteFlash == true)
                        {
                            if (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? ",
                                "Write Flash?",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question)
                                == System.Windows.Forms.DialogResult.Yes)
                            {
                                hgD = hgUSB.FindData(224, 18);
                                hgD.SetDataUser(0);
                            }
                        }
                        this.Close();
                        break;
                    case Keys.F5:
                        // F5 sends this write with no prompt, even when NeedToWriteFlash is false.
                        hgD = hgUSB.FindData(224, 18);
                        hgD.SetDataUser(0);
                        break;
                    case Keys.F6:
                        if (hgUSB.NeedToWriteFlash == true)
                        {
                            if (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? ",
                                "Write Flash?",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question)
                                == System.Windows.Forms.DialogResult.Yes)
                            {
                                hgD = hgUSB.FindData(224, 18);
                                hgD.SetDataUser(0);
                            }
                        }
                        // Item 16 of module 224 is written on every F6, after the optional flash
                        // write. A Yes answer therefore produces two writes, item 18 and then item
                        // 16.
                        hgD = hgUSB.FindData(224, 16);
                        hgD.SetDataUser(0);
                        break;
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Start and stop share module 224 item 5: 1 starts and 0 stops.
        /// </summary>
        private void btnAutoAngleSetupStart_Click(object sender, EventArgs e)
        {
            hgData hgD = hgUSB.FindData(224, 5);
            hgD.SetDataUser(1);
        }

        private void btnAutoAngleSetupStop_Click(object sender, EventArgs e)
        {
            hgData hgD = hgUSB.FindData(224, 5);
            hgD.SetDataUser(0);
        }

        /// <summary>
        /// Maps the single selected camera to its settings module, checking the flags in this
        /// order: LT 245, RT 246, RB 247, LB 248. It returns 0 when CheckOnlyOneCamera is false or
        /// no flag is set. The numeric handlers call it only inside a branch where
        /// CheckOnlyOneCamera has passed.
        /// </summary>
        private byte GetCameraDataModule()
        {
            if (CheckOnlyOneCamera())
            {
                if (bLT) return 245;
                else if (bRT) return 246;
                else if (bRB) return 247;
                else if (bLB) return 248;
                return 0;
            }
            else return 0;
        }


        /// <summary>
        /// Throttles writes to item 148 with XStart_temp_cnt. Starting from 0, the first and second
        /// changes store the value in XStart_temp and raise the count to 1 and then 2. A change
        /// writes at once only if XStart_bool is set, which it then clears. The third change finds
        /// the count above 1, writes the value stored on the second change and resets the count to
        /// 0. Example: values 10, 11, 12 write 11 on the third change, plus 10 on the first if
        /// XStart_bool was set.
        /// </summary>
        private void numXStart_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                if (XStart_temp_cnt > 1)
                {
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 148);
                    // On this path the control's current value is neither stored nor sent; only
                    // the value kept from the previous change goes out.
                    hgD.SetDataUser(XStart_temp);
                    XStart_temp_cnt = 0;
                }
                else
                {
                    // Recolours the control red while keeping its value, marking it as edited for
                    // the selected camera.
                    SetNumericUpDownInvoke(numXStart, numXStart.Value, Color.Red);
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 148);
                    XStart_temp = (double)numXStart.Value;
                    XStart_temp_cnt++;
                    if (XStart_bool)
                    {
                        hgD.SetDataUser((double)numXStart.Value);
                        XStart_bool = false;
                    }
                }
            }
            else
            {
                // With zero or several cameras selected, the editor is reset to its Minimum in
                // black and nothing is sent.
                SetNumericUpDownInvoke(numXStart, numXStart.Minimum, Color.Black);
            }
            
        }

        /// <summary>
        /// Turns the text red as soon as a key is typed, before ValueChanged runs; without a single
        /// selected camera the field is reset instead.
        /// </summary>
        private void numXStart_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numXStart.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numXStart, numXStart.Minimum, Color.Black);
        }

        /// <summary>
        /// Uses the same three-change throttling as numXStart_ValueChanged, on item 149 with the
        /// YStart_temp, YStart_temp_cnt and YStart_bool fields.
        /// </summary>
        private void numYStart_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                if (YStart_temp_cnt > 1)
                {
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 149);
                    hgD.SetDataUser(YStart_temp);
                    YStart_temp_cnt = 0;
                }
                else
                {
                    SetNumericUpDownInvoke(numYStart, numYStart.Value, Color.Red);
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 149);
                    YStart_temp = (double)numYStart.Value;
                    YStart_temp_cnt++;
                    if (YStart_bool)
                    {
                        hgD.SetDataUser((double)numYStart.Value);
                        YStart_bool = false;
                    }
                }
            }
            else
            {
                SetNumericUpDownInvoke(numYStart, numYStart.Minimum, Color.Black);
            }
        }

        private void numYStart_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numYStart.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numYStart, numYStart.Minimum, Color.Black);
        }

        /// <summary>
        /// Unlike the start-position handlers, this writes every change at once to item 152 of the
        /// selected camera's module, with no counter.
        /// </summary>
        private void numHBLANK_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                SetNumericUpDownInvoke(numHBLANK, numHBLANK.Value, Color.Red);
                hgData hgD = hgUSB.FindData(GetCameraDataModule(), 152);
                hgD.SetDataUser((double)numHBLANK.Value);
            }
            else
            {
                SetNumericUpDownInvoke(numHBLANK, numHBLANK.Minimum, Color.Black);
            }
        }

        private void numHBLANK_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numHBLANK.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numHBLANK, numHBLANK.Minimum, Color.Black);
        }

        /// <summary>
        /// Writes every change straight to item 153 of the selected camera's module.
        /// </summary>
        private void numVBLANK_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                SetNumericUpDownInvoke(numVBLANK, numVBLANK.Value, Color.Red);
                hgData hgD = hgUSB.FindData(GetCameraDataModule(), 153);
                hgD.SetDataUser((double)numVBLANK.Value);
            }
            else
            {
                SetNumericUpDownInvoke(numVBLANK, numVBLANK.Minimum, Color.Black);
            }
        }

        private void numVBLANK_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numVBLANK.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numVBLANK, numVBLANK.Minimum, Color.Black);
        }

        /// <summary>
        /// Writes every change straight to item 150; the matching numYRESOL handler uses item 151.
        /// </summary>
        private void numXRESOL_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                SetNumericUpDownInvoke(numXRESOL, numXRESOL.Value, Color.Red);
                hgData hgD = hgUSB.FindData(GetCameraDataModule(), 150);
                hgD.SetDataUser((double)numXRESOL.Value);
            }
            else
            {
                SetNumericUpDownInvoke(numXRESOL, numXRESOL.Minimum, Color.Black);
            }
        }

        private void numXRESOL_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numXRESOL.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numXRESOL, numXRESOL.Minimum, Color.Black);
        }

        private void numYRESOL_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                SetNumericUpDownInvoke(numYRESOL, numYRESOL.Value, Color.Red);
                hgData hgD = hgUSB.FindData(GetCameraDataModule(), 151);
                hgD.SetDataUser((double)numYRESOL.Value);
            }
            else
            {
                SetNumericUpDownInvoke(numYRESOL, numYRESOL.Minimum, Color.Black);
            }
        }

        private void numYRESOL_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numYRESOL.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numYRESOL, numYRESOL.Minimum, Color.Black);
        }

        /// <summary>
        /// Gain follows the three-change counter pattern of numXStart_ValueChanged on item 147,
        /// using GAIN_temp, GAIN_temp_cnt and GAIN_bool. On each third change the write carries the
        /// value stored on the change before.
        /// </summary>
        private void numGAIN_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                if (GAIN_temp_cnt > 1)
                {
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 147);
                    hgD.SetDataUser(GAIN_temp);
                    GAIN_temp_cnt = 0;
                }
                else
                {
                    SetNumericUpDownInvoke(numGAIN, numGAIN.Value, Color.Red);
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 147);
                    GAIN_temp = (double)numGAIN.Value;
                    GAIN_temp_cnt++;
                    if (GAIN_bool)
                    {
                        hgD.SetDataUser((double)numGAIN.Value);
                        GAIN_bool = false;
                    }
                }
            }
            else
            {
                SetNumericUpDownInvoke(numGAIN, numGAIN.Minimum, Color.Black);
            }
        }

        private void numGAIN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numGAIN.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numGAIN, numGAIN.Minimum, Color.Black);
        }

        /// <summary>
        /// Exposure uses the same counter pattern on item 146, with the EXP_temp, EXP_temp_cnt and
        /// EXP_bool fields.
        /// </summary>
        private void numEXPO_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                if (EXP_temp_cnt > 1)
                {
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 146);
                    hgD.SetDataUser(EXP_temp);
                    EXP_temp_cnt = 0;
                }
                else
                {
                    SetNumericUpDownInvoke(numEXPO, numEXPO.Value, Color.Red);
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 146);
                    EXP_temp = (double)numEXPO.Value;
                    EXP_temp_cnt++;
                    if (EXP_bool)
                    {
                        hgD.SetDataUser((double)numEXPO.Value);
                        EXP_bool = false;
                    }
                }
            }
            else
            {
                SetNumericUpDownInvoke(numEXPO, numEXPO.Minimum, Color.Black);
            }
        }

        private void numEXPO_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numEXPO.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numEXPO, numEXPO.Minimum, Color.Black);
        }

        private void numCtRate_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numCtRate.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numCtRate, numCtRate.Minimum, Color.Black);
        }

        /// <summary>
        /// Writes every change to item 82 of the selected camera's module, the item that
        /// btnFocusConfig_Click sets to 50 on all four modules.
        /// </summary>
        private void numCtRate_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                SetNumericUpDownInvoke(numCtRate, numCtRate.Value, Color.Red);
                hgData hgD = hgUSB.FindData(GetCameraDataModule(), 82);
                hgD.SetDataUser((double)numCtRate.Value);
            }
            else
            {
                SetNumericUpDownInvoke(numCtRate, numCtRate.Minimum, Color.Black);
            }
        }

        /// <summary>
        /// Sets the image stream state of every camera module, 229 to 232 for LT, RT, RB and LB.
        /// Items 97 and 98 each get a start request (1) only when that camera's flag is set,
        /// ShowCameraImage is true and CheckOnlyOneCamera passes. Otherwise they get a stop request
        /// (0). Turning the display off, or clearing all flags, therefore sends stops to all four
        /// modules.
        /// </summary>
        private void RequestCameraImage()
        {
            // The received and ready flags are cleared before any request goes out, so whatever
            // reads them starts from a not-ready state for this round of requests.
            ReceivedMask = false;
            ReceivedCameraImageSmall = false;
            MaskReady = false;
            CameraImageReady = false;

            hgData hgD;

            if (bLT && ShowCameraImage && CheckOnlyOneCamera())
            {
                hgD = hgUSB.FindData(229, 97);
                hgD.SendRequestStartStop(1);
                hgD = hgUSB.FindData(229, 98);
                hgD.SendRequestStartStop(1);
            }
            else
            {
                // A stop is sent even if that camera's stream was never started.
                hgD = hgUSB.FindData(229, 97);
                hgD.SendRequestStartStop(0);
                hgD = hgUSB.FindData(229, 98);
                hgD.SendRequestStartStop(0);
            }
            if (bRT && ShowCameraImage && CheckOnlyOneCamera())
            {
                hgD = hgUSB.FindData(230, 97);
                hgD.SendRequestStartStop(1);
                hgD = hgUSB.FindData(230, 98);
                hgD.SendRequestStartStop(1);
            }
            else
            {
                hgD = hgUSB.FindData(230, 97);
                hgD.SendRequestStartStop(0);
                hgD = hgUSB.FindData(230, 98);
                hgD.SendRequestStartStop(0);
            }
            if (bRB && ShowCameraImage && CheckOnlyOneCamera())
            {
                hgD = hgUSB.FindData(231, 97);
                hgD.SendRequestStartStop(1);
                hgD = hgUSB.FindData(231, 98);
                hgD.SendRequestStartStop(1);
            }
            else
            {
                hgD = hgUSB.FindData(231, 97);
                hgD.SendRequestStartStop(0);
                hgD = hgUSB.FindData(231, 98);
                hgD.SendRequestStartStop(0);
            }
            if (bLB && ShowCameraImage && CheckOnlyOneCamera())
            {
                hgD = hgUSB.FindData(232, 97);
                hgD.SendRequestStartStop(1);
                hgD = hgUSB.FindData(232, 98);
                hgD.SendRequestStartStop(1);
            }
            else
            {
                hgD = hgUSB.FindData(232, 97);
                hgD.SendRequestStartStop(0);
                hgD = hgUSB.FindData(232, 98);
                hgD.SendRequestStartStop(0);
            }
        }

        /// <summary>
        /// ShowCameraImage must be set before RequestCameraImage because that method reads it to
        /// choose start or stop. When the display is turned off, the timer stops and pictureBox2
        /// gets ImageBlankMap, so the last frame is replaced.
        /// </summary>
        private void checkBoxCameraImageSmall_CheckedChanged(object sender, EventArgs e)
        {
            ShowCameraImage = checkBoxCameraImageSmall.Checked;
            RequestCameraImage();

            if (ShowCameraImage)
                timer2.Enabled = true;
            else
            {
                timer2.Enabled = false;
                pictureBox2.Image = ImageBlankMap;
            }

        }

        /// <summary>
        /// Only stores the flag; nothing is sent to the device here.
        /// </summary>
        private void checkBoxShowMask_CheckedChanged(object sender, EventArgs e)
        {
            ShowMask = checkBoxShowMask.Checked;
        }

        /// <summary>
        /// Runs the close-down in a fixed order. First, when cross wave mode is selected and
        /// Cross_data is nonzero, item 120 of module 240 is reset to 0. Then timer1 is stopped.
        /// </summary>
        private void frmDorrovelCameraSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any exception is swallowed, so a failure during close-down does not cancel the
            // closing.
            try
            {
            	 if(rbWaveModeCross.Checked && Cross_data != 0)
            	 	{
                        hgData hgD = hgUSB.FindData(240, 120);
                        hgD.SetDataUser(0);
            	 	}
                timer1.Enabled = false;

                // frmCameraGraphMinMax is this same form, tracked by frmMain under its own field.
                if ((this is frmCameraGraphMinMax ? hgFrmMain.hgFrmCameraGraphMinMax : hgFrmMain.hgFrmDorrovelCameraSetup) != null)
                {
                    // Clearing all four camera flags before RequestGraph and RequestCameraImage
                    // makes RequestCameraImage send stop requests to every camera module.
                    bLT = false;
                    bRT = false;
                    bLB = false;
                    bRB = false;
                    
                    RequestGraph();
                    RequestCameraImage();
                    // Removal with a new delegate works because delegates compare equal by target
                    // and method. These removals stop hgUSB from calling handlers on this closing
                    // form.
                    hgUSB.OnDataReceived -= new alneMex.DataReceivedEventHandler(IncommingDataHandler);
                    hgUSB.OnDataStartStop -= new alneMex.DataStartStopEventHandler(IncommingStartStopHandler);
                    // The main form's reference is cleared last, using the same type test as the
                    // check above.
                    if (this is frmCameraGraphMinMax) hgFrmMain.hgFrmCameraGraphMinMax = null;
                    else hgFrmMain.hgFrmDorrovelCameraSetup = null;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each tick redraws the small camera image; checkBoxCameraImageSmall_CheckedChanged turns
        /// this timer on and off.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            DrawCameraImage();
        }

        /// <summary>
        /// pictureBox1 is kept 66 pixels narrower than the form. groupBox3.Left works out to Width
        /// minus 598, for example 769 at a width of 1367 and 602 at 1200.
        /// </summary>
        private void frmDorrovelCameraSetup_Resize(object sender, EventArgs e)
        {
            this.pictureBox1.Width = this.Width - 66;
            groupBox3.Left = 769 - (1367 - Size.Width);

            // The free space is the form width minus groupBox3 and a 100-pixel margin. If
            // pictureBox2 is wider than that, it shrinks to fit; otherwise it is set to that space
            // but no more than 715. Example: Width 1200 with a 300-wide groupBox3 leaves 800, so a
            // 700-wide pictureBox2 becomes 715 and a 900-wide one becomes 800.
            if (this.Width < (pictureBox2.Width + groupBox3.Width + 100))
                pictureBox2.Width = this.Width - groupBox3.Width - 100;
            else if (this.Width - groupBox3.Width - 100 > 715)
                pictureBox2.Width = 715;
            else
                pictureBox2.Width = this.Width - groupBox3.Width - 100;

            // Setting Height here raises Resize again, but the second pass finds the height
            // already at 680 and leaves it.
            if (this.Height > 680)
                this.Height = 680;
            
        }
        /// <summary>
        /// Writes 1 to module 240 item 121. For CAM_Model 2 it then opens frmTargetBoard modally
        /// with module 224 and item 11, and the handler returns only after that dialog closes.
        /// </summary>
        private void btnAutoWave_Click(object sender, EventArgs e)
        {
            // 파동 Auto Calibration 적용(굴곡 보정)
            hgData hgD = hgUSB.FindData(240, 121);
            hgD.SetDataUser(1);   
            
            if(CAM_Model == 2)
            {
            	frmTargetBoard fTargetBoard = new frmTargetBoard(hgFrmMain, 224, 11);
            	fTargetBoard.ShowDialog();
            }
        }
        private void CrossTestcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            hgData hgD = hgUSB.FindData(240, 120);
        }

        /// <summary>
        /// Writes 1 to module 224 item 9 and shows frmTargetBoard modally. Because ShowDialog
        /// blocks, hgFrmMain.StartCalibration is called only after the dialog closes. Any
        /// exception, including one from StartCalibration, is swallowed with no message.
        /// </summary>
        private void btnTuning_Click(object sender, EventArgs e)
        {
            // Tuning 모드
            try
            {
                hgData hgD = hgUSB.FindData(224, 9);
                hgD.SetDataUser(1);
                frmTargetBoard fTargetBoard = new frmTargetBoard(hgFrmMain, 224, 11);
                fTargetBoard.ShowDialog();
                hgFrmMain.StartCalibration();                
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Writes every change straight to item 155 of the selected camera's module.
        /// </summary>
        private void numAGC_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                SetNumericUpDownInvoke(numAGC, numAGC.Value, Color.Red);
                hgData hgD = hgUSB.FindData(GetCameraDataModule(), 155);
                hgD.SetDataUser((double)numAGC.Value);
            }
            else
            {
                SetNumericUpDownInvoke(numAGC, numAGC.Minimum, Color.Black);
            }
        }

        private void numAGC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numAGC.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numAGC, numAGC.Minimum, Color.Black);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends 1 to item 156 of each of the four camera modules, 245 to 248, calling
        /// SendDataDouble directly instead of going through a FindData lookup. The byte counter
        /// runs only 0 to 3, so the module number ends at 248.
        /// </summary>
        private void btnBackup_mem_Click(object sender, EventArgs e)
        {
            byte _module = 245;
            for (byte i = 0; i < 4; i++)
            {
                hgUSB.SendDataDouble(_module, 156, 1);
                _module++;
            }
        }

        //Set Auto, semi-Auto, Menual Mode
        private void rbSetMode_Click(object sender, EventArgs e)
        {
            // -1 marks a sender that is none of the three buttons, and no write happens for it.
            // Otherwise Auto, SemiAuto and Menual send 0, 1 and 2 to module 240 item 251.
            double _workType = -1;
            
            if(sender.Equals(rbSetAuto))
            {
                _workType = 0; // Auto Mode
            }
            else if(sender.Equals(rbSetSemiAuto))
            {
                _workType = 1; // SemiAuto Mode
            }
            else if(sender.Equals(rbSetMenual))
            {
                _workType = 2; // Menual
            }
            
            if(_workType >= 0)
            {
                hgData hgD = hgUSB.FindData(240, 251);
                hgD.SetDataUser(_workType);
            }
        }
        //Wave Mode set
        private void rbWaveMode_Click(object sender, EventArgs e)
        {
        	// Selecting wave mode clears item 120 of module 240 only when Cross_data is nonzero;
        	// with Cross_data 0 nothing is sent.
        	if(rbWaveModeWave.Checked)
        	{
        		if(Cross_data != 0)
	        	{
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(0);
	        	}
        	}
        }
        /// <summary>
        /// Unchecking the cross button also raises this handler, but every branch requires Checked
        /// to be true, so nothing is sent then.
        /// </summary>
        private void rbWaveModeCross_CheckedChanged(object sender, EventArgs e)
        {
        	// Each selected camera flag gets its own write, in the order LT, RT, RB, LB. If more
        	// than one flag is set, the value written last stays. The values written are 1 for LT,
        	// 2 for RT, 3 for RB and 4 for LB.
        	if (bLT && rbWaveModeCross.Checked == true)
            {
				// When Cross_data is nonzero, 0 is written before the camera's value, so the
				// device gets a reset and then the new camera number; when it is 0, only the value
				// is written.
				if (Cross_data != 0)
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(0);
                    hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(1);
                }
                else
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(1);
                }
            }
			if (bRT && rbWaveModeCross.Checked == true)
            {
				if (Cross_data != 0)
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(0);
                    hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(2);
                }
                else
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(2);
                }
            }
			if (bRB && rbWaveModeCross.Checked == true)
            {
				if (Cross_data != 0)
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(0);
                    hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(3);
                }
                else
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(3);
                }
            }
        	
			if (bLB && rbWaveModeCross.Checked == true)
            {
				if (Cross_data != 0)
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(0);
                    hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(4);
                }
                else
                {
                    hgData hgD = hgUSB.FindData(240, 120);
                    hgD.SetDataUser(4);
                }
            }
        }

        /// <summary>
        /// Writes 1 to module 240 item 126 straight away, with no prompt.
        /// </summary>
        private void btnCam_backup_Click(object sender, EventArgs e)
        {
        	
        	hgData hgD = hgUSB.FindData(240, 126);
            hgD.SetDataUser(1);
        }

        /// <summary>
        /// Only a Yes answer writes 1 to module 240 item 127; No leaves the device untouched.
        /// </summary>
        private void btnCam_Save_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("You did not Restore data into the FLASH.\r\nDo You want to Restore data into the FLASH now? ",
                "Write Restore Data Flash?",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question)
                == System.Windows.Forms.DialogResult.Yes)
            {
				hgData hgD = hgUSB.FindData(240, 127);
            	hgD.SetDataUser(1);
            }
        }
        /// <summary>
        /// Minimum level uses the same three-change counter as numXStart_ValueChanged, on item 157
        /// with the MinimumLevel_temp, MinimumLevel_temp_cnt and MinimumLevel_bool fields.
        /// </summary>
        private void numMinimumLevel_ValueChanged(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                if (MinimumLevel_temp_cnt > 1)
                {
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 157);
                    hgD.SetDataUser(MinimumLevel_temp);
                    MinimumLevel_temp_cnt = 0;
                }
                else
                {
                    SetNumericUpDownInvoke(numMinimumLevel, numMinimumLevel.Value, Color.Red);
                    hgData hgD = hgUSB.FindData(GetCameraDataModule(), 157);
                    MinimumLevel_temp = (double)numMinimumLevel.Value;
                    MinimumLevel_temp_cnt++;
                    if (MinimumLevel_bool)
                    {
                        hgD.SetDataUser((double)numMinimumLevel.Value);
                        MinimumLevel_bool = false;
                    }
                }
            }
            else
            {
                SetNumericUpDownInvoke(numMinimumLevel, numMinimumLevel.Minimum, Color.Black);
            }
        }

        private void numMinimumLevel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CheckOnlyOneCamera())
                numMinimumLevel.ForeColor = Color.Red;
            else
                SetNumericUpDownInvoke(numMinimumLevel, numMinimumLevel.Minimum, Color.Black);
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit dispose, not on
            // the finalizer path, before the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
