/*
 * Lets a user keep a device's settings in an INI file and push them to the device. The save
 * handler copies the text of every box into one file. The transmit handler replays the per-field
 * button handlers in a fixed sequence, and each handler parses one box, keeps the number in a
 * matching m-prefixed field and sends its bytes under a fixed numeric ID. Those fields are the
 * state shared with the rest of the class: they hold the last value that parsed, even if the box
 * was edited since. Box ForeColor is the only per-field feedback, and it turns blue once a handler
 * has sent. Saving reads text only and sends nothing; transmitting reads boxes and fields and
 * writes no file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace welmeTix
{
    public partial class OLDfrmEtcConfig : OLDfrmV2Screen
    {
        /// <summary>
        /// The write block runs only after the user confirms a path; until then no field, box or
        /// file changes.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string strFileName, defaultName;
            // The suggested name uses the mSerialNumber field, not the txtSerialNumber box, so an
            // edited but unsent serial box does not change it. With mSerialNumber at 1234, the
            // name reads SN1234_ followed by six date digits, an underscore and four time digits.
            defaultName = "SN";
            defaultName += mSerialNumber.ToString();
            defaultName += "_";
            // yyMMdd_HHmm has minute resolution on a 24-hour clock. Two saves inside one minute
            // therefore suggest the same name, and the second points at the first file unless the
            // user renames it.
            defaultName += System.DateTime.Now.ToString("yyMMdd_HHmm");
            // This is reset on every click, so the dialog is pointed at the executable's folder
            // each time.
            this.saveFileDialog1.InitialDirectory = Application.StartupPath;
            this.saveFileDialog1.FileName = defaultName;
            this.saveFileDialog1.Filter = "설정 파일 (*.ini)|*.ini";

            // Cancelling or closing the dialog returns something other than OK and skips every
            // write.
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The dialog returns a full path, and every write below uses it, so all keys land
                // in that one file.
                strFileName = this.saveFileDialog1.FileName;


                // Every key goes into the one section "Fennoza Touch", and each key name equals
                // the text box name. A loader that reads values back by control name depends on
                // these two staying identical. The raw box text is stored unvalidated, so text
                // that failed to parse or send is still saved. Return values are not checked, so a
                // write that fails is silent. An existing file is updated key by key, so keys not
                // listed here survive from earlier saves.
                WritePrivateProfileString("Fennoza Touch", "txtPixel", this.txtPixel.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtHSize", this.txtHSize.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtVSize", this.txtVSize.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtPuckSize", this.txtPuckSize.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtOnTime", this.txtOnTime.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtOffTime", this.txtOffTime.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLSpace", this.txtLSpace.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRSpace", this.txtRSpace.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtBSpace", this.txtBSpace.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtTSpace", this.txtTSpace.Text, strFileName);

                // Keys are looked up by name, not position. The order of these calls only sets the
                // order in which new keys appear in a fresh file, so regrouping them does not
                // change what a load by key finds.
                WritePrivateProfileString("Fennoza Touch", "txtScreenCenterX", this.txtScreenCenterX.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtScreenCenterY", this.txtScreenCenterY.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtScreenRatioX", this.txtScreenRatioX.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtScreenRatioY", this.txtScreenRatioY.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLMin", this.txtLMin.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMax", this.txtLMax.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLCnPixel", this.txtLCnPixel.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLCt", this.txtLCt.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLNs", this.txtLNs.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLGn", this.txtLGn.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLMX3", this.txtLMX3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMX2", this.txtLMX2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMX1", this.txtLMX1.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLPX3", this.txtLPX3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPX2", this.txtLPX2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPX1", this.txtLPX1.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRMin", this.txtRMin.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMax", this.txtRMax.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRCnPixel", this.txtRCnPixel.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRCt", this.txtRCt.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRNs", this.txtRNs.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRGn", this.txtRGn.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRMX3", this.txtRMX3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMX2", this.txtRMX2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMX1", this.txtRMX1.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRPX3", this.txtRPX3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPX2", this.txtRPX2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPX1", this.txtRPX1.Text, strFileName);

                // These five boxes are stored as text, but the transmit handler sends the mSerial,
                // mUSB, mBuzzer, mLED and mWheel fields instead of parsing them. The file can
                // therefore hold text that differs from what was last sent.
                WritePrivateProfileString("Fennoza Touch", "txtSerial", this.txtSerial.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtUSB", this.txtUSB.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtBuzzer", this.txtBuzzer.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLED", this.txtLED.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtWheel", this.txtWheel.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtCalibrationKey", this.txtCalibrationKey.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtCalibrationKeyNum", this.txtCalibrationKeyNum.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtWheelKey", this.txtWheelKey.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtWheelKeyNum", this.txtWheelKeyNum.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtBuzzerKey", this.txtBuzzerKey.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtBuzzerKeyNum", this.txtBuzzerKeyNum.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLMk", this.txtLMk.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPk", this.txtLPk.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMk", this.txtRMk.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPk", this.txtRPk.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRightClickArea", this.txtRightClickArea.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRightClickTime", this.txtRightClickTime.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtWheelSpeed", this.txtWheelSpeed.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtHHHSize", this.txtHHHSize.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLUserCorner", this.txtLUserCorner.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLUserMK", this.txtLUserMK.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLUserPK", this.txtLUserPK.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRUserCorner", this.txtRUserCorner.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRUserMK", this.txtRUserMK.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRUserPK", this.txtRUserPK.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtDistortionState", this.txtDistortionState.Text, strFileName);
                // In the same way, filter auto and filter use are stored from their boxes, while
                // transmit sends the mFilterAuto and mFilterUse fields.
                WritePrivateProfileString("Fennoza Touch", "txtFilterAuto", this.txtFilterAuto.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtFilterManualValue", this.txtFilterManualValue.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtFilterUse", this.txtFilterUse.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtSerialNumber", this.txtSerialNumber.Text, strFileName);
                // The three firmware version boxes are stored here, but transmit only resets their
                // colour to black and sends nothing for them.
                WritePrivateProfileString("Fennoza Touch", "txtFirmVerMain", this.txtFirmVerMain.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtFirmVerLeft", this.txtFirmVerLeft.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtFirmVerRight", this.txtFirmVerRight.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLUserMD", this.txtLUserMD.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLUserPD", this.txtLUserPD.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRUserMD", this.txtRUserMD.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRUserPD", this.txtRUserPD.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtDoubleClickArea", this.txtDoubleClickArea.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtDoubleClickTime", this.txtDoubleClickTime.Text, strFileName);

                // Each gain group is written from 6 down to 1, the same order the transmit handler
                // uses. The order carries no meaning inside the file.
                WritePrivateProfileString("Fennoza Touch", "txtLMG6", this.txtLMG6.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMG5", this.txtLMG5.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMG4", this.txtLMG4.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMG3", this.txtLMG3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMG2", this.txtLMG2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLMG1", this.txtLMG1.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLPG6", this.txtLPG6.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPG5", this.txtLPG5.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPG4", this.txtLPG4.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPG3", this.txtLPG3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPG2", this.txtLPG2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLPG1", this.txtLPG1.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRMG6", this.txtRMG6.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMG5", this.txtRMG5.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMG4", this.txtRMG4.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMG3", this.txtRMG3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMG2", this.txtRMG2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRMG1", this.txtRMG1.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtRPG6", this.txtRPG6.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPG5", this.txtRPG5.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPG4", this.txtRPG4.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPG3", this.txtRPG3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPG2", this.txtRPG2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRPG1", this.txtRPG1.Text, strFileName);


                WritePrivateProfileString("Fennoza Touch", "txtTouchSize", this.txtTouchSize.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtTouchSizeOK", this.txtTouchSizeOK.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLFocusRatio", this.txtLFocusRatio.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRFocusRatio", this.txtRFocusRatio.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLEDFocusEnable", this.txtLEDFocusEnable.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtLEDFocusDistance", this.txtLEDFocusDistance.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txt2TouchMode", this.txt2TouchMode.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLLensPixel", this.txtLLensPixel.Text, strFileName); ;
                WritePrivateProfileString("Fennoza Touch", "txtRLensPixel", this.txtRLensPixel.Text, strFileName); ;

                WritePrivateProfileString("Fennoza Touch", "txtForcedDelay", this.txtForcedDelay.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLLensPixelBasis", this.txtLLensPixelBasis.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRLensPixelBasis", this.txtRLensPixelBasis.Text, strFileName);

                // The shift angle, shift pixel and device mode keys below have no call in the
                // transmit handler, so they are only stored in the file. Sending one of them needs
                // a new call there as well.
                WritePrivateProfileString("Fennoza Touch", "txtLShiftAngle", this.txtLShiftAngle.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRShiftAngle", this.txtRShiftAngle.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtLShiftPixel", this.txtLShiftPixel.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtRShiftPixel", this.txtRShiftPixel.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtDeviceMode", this.txtDeviceMode.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtDavg", this.txtDavg.Text, strFileName);

                // Axis values and the calibration mode are written last, yet the transmit handler
                // sends them first, right after Davg. File order and send order are independent of
                // each other.
                WritePrivateProfileString("Fennoza Touch", "txtAxis_K0", this.txtAxis_K0.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtAxis_K1", this.txtAxis_K1.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtAxis_K2", this.txtAxis_K2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtAxis_K3", this.txtAxis_K3.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtAxis_P0", this.txtAxis_P0.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtAxis_P1", this.txtAxis_P1.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtAxis_P2", this.txtAxis_P2.Text, strFileName);
                WritePrivateProfileString("Fennoza Touch", "txtAxis_P3", this.txtAxis_P3.Text, strFileName);

                WritePrivateProfileString("Fennoza Touch", "txtCalMode", this.txtCalMode.Text, strFileName);
            }
        }

        /// <summary>
        /// Sends every value to the device by calling each field's own button handler in turn with
        /// null arguments. Each handler catches its own exceptions, so a field whose text does not
        /// parse is skipped, its box not turned blue, and the rest still go out. There is no
        /// overall success or failure result.
        /// </summary>
        private void btnTransmit_Click(object sender, System.EventArgs e)
        {
            // The handlers ignore sender and e, which is why null is passed for both. Davg, the
            // eight axis values and the calibration mode go out first, so they reach the device
            // ahead of every geometry value below.
            btnDavg_Click(null, null);

            btnAxis_K0_Click(null, null);
            btnAxis_K1_Click(null, null);
            btnAxis_K2_Click(null, null);
            btnAxis_K3_Click(null, null);
            btnAxis_P0_Click(null, null);
            btnAxis_P1_Click(null, null);
            btnAxis_P2_Click(null, null);
            btnAxis_P3_Click(null, null);
            btnCalMode_Click(null, null);

            // Panel geometry and timing come next. Each call reads the box text as it is at this
            // moment, not what was last saved to a file.
            btnPixel_Click(null, null);
            btnHSize_Click(null, null);
            btnVSize_Click(null, null);
            btnPuckSize_Click(null, null);
            btnOnTime_Click(null, null);
            btnOffTime_Click(null, null);

            // These four switches bypass parsing. Whatever mSerial, mUSB, mBuzzer and mLED hold
            // now is sent under 166 to 169, not the text in the matching boxes.
            SendDataBoolean(166, mSerial);
            SendDataBoolean(167, mUSB);
            SendDataBoolean(168, mBuzzer);
            SendDataBoolean(169, mLED);

            // mWheel uses 136, outside the 166 to 169 run just above, so an ID cannot be guessed
            // from its neighbours.
            SendDataBoolean(136, mWheel);

            // The left-side range, centre pixel and the two three-entry tables go out before the
            // same set for the right side.
            btnLMin_Click(null, null);
            btnLMax_Click(null, null);
            btnLCnPixel_Click(null, null);

            btnLMX3_Click(null, null);
            btnLMX2_Click(null, null);
            btnLMX1_Click(null, null);

            btnLPX3_Click(null, null);
            btnLPX2_Click(null, null);
            btnLPX1_Click(null, null);

            btnRMin_Click(null, null);
            btnRMax_Click(null, null);
            btnRCnPixel_Click(null, null);

            btnRMX3_Click(null, null);
            btnRMX2_Click(null, null);
            btnRMX1_Click(null, null);

            btnRPX3_Click(null, null);
            btnRPX2_Click(null, null);
            btnRPX1_Click(null, null);

            // The space values are sent here, after both side tables, although the save file lists
            // them right after the timing values.
            btnLSpace_Click(null, null);
            btnRSpace_Click(null, null);
            btnBSpace_Click(null, null);
            btnTSpace_Click(null, null);

            // Ct, Ns and Gn go out for the left side, then for the right.
            btnLCt_Click(null, null);
            btnLNs_Click(null, null);
            btnLGn_Click(null, null);
            btnRCt_Click(null, null);
            btnRNs_Click(null, null);
            btnRGn_Click(null, null);

            btnScreenCenterX_Click(null, null);
            btnScreenCenterY_Click(null, null);
            btnScreenRatioX_Click(null, null);
            btnScreenRatioY_Click(null, null);

            // Each key is sent before its key number, for the wheel, calibration and buzzer alike.
            btnWheelKey_Click(null, null);
            btnWheelKeyNum_Click(null, null);

            btnCalibrationKey_Click(null, null);
            btnCalibrationKeyNum_Click(null, null);

            btnBuzzerKey_Click(null, null);
            btnBuzzerKeyNum_Click(null, null);

            btnSerialNumber_Click(null, null);

            btnLMk_Click(null, null);
            btnLPk_Click(null, null);
            btnRMk_Click(null, null);
            btnRPk_Click(null, null);

            btnRightClickArea_Click(null, null);
            btnRightClickTime_Click(null, null);
            btnWheelSpeed_Click(null, null);

            btnHHHSize_Click(null, null);

            btnLUserCorner_Click(null, null);
            btnLUserMK_Click(null, null);
            btnLUserPK_Click(null, null);

            btnRUserCorner_Click(null, null);
            btnRUserMK_Click(null, null);
            btnRUserPK_Click(null, null);

            // As with the switches above, the filter flags come from mFilterUse and mFilterAuto
            // under 116 and 117. The manual value that follows is parsed from its box.
            SendDataBoolean(116, mFilterUse);
            SendDataBoolean(117, mFilterAuto);

            btnFilterManualValue_Click(null, null);
            btnDistortionState_Click(null, null);

            // The firmware version boxes are not sent; they are set black instead, so a transmit
            // never turns them blue.
            txtFirmVerMain.ForeColor = Color.Black;
            txtFirmVerLeft.ForeColor = Color.Black;
            txtFirmVerRight.ForeColor = Color.Black;

            // The user MD and PD values go left then right, under 211, 212, 227 and 228.
            btnLUserMD_Click(null, null);
            btnLUserPD_Click(null, null);

            btnRUserMD_Click(null, null);
            btnRUserPD_Click(null, null);

            btnDoubleClickArea_Click(null, null);
            btnDoubleClickTime_Click(null, null);

            // Four gain tables of six entries follow: left M, left P, right M, right P, each from
            // 6 down to 1. Each entry is its own message, so one box that fails to parse is left
            // unsent while the other entries still go out if they parse.
            btnLMG6_Click(null, null);
            btnLMG5_Click(null, null);
            btnLMG4_Click(null, null);
            btnLMG3_Click(null, null);
            btnLMG2_Click(null, null);
            btnLMG1_Click(null, null);

            btnLPG6_Click(null, null);
            btnLPG5_Click(null, null);
            btnLPG4_Click(null, null);
            btnLPG3_Click(null, null);
            btnLPG2_Click(null, null);
            btnLPG1_Click(null, null);


            btnRMG6_Click(null, null);
            btnRMG5_Click(null, null);
            btnRMG4_Click(null, null);
            btnRMG3_Click(null, null);
            btnRMG2_Click(null, null);
            btnRMG1_Click(null, null);

            btnRPG6_Click(null, null);
            btnRPG5_Click(null, null);
            btnRPG4_Click(null, null);
            btnRPG3_Click(null, null);
            btnRPG2_Click(null, null);
            btnRPG1_Click(null, null);

            btnTouchSize_Click(null, null);
            btnTouchSizeOK_Click(null, null);

            btnLFocusRatio_Click(null, null);
            btnRFocusRatio_Click(null, null);

            btnLEDFocusEnable_Click(null, null);
            btnLEDFocusDistance_Click(null, null);

            // btnSaveNow_Click runs after most values but before the last six calls, from
            // two-touch mode through the right lens pixel basis. Moving it changes which values
            // have already been sent when it runs.
            btnSaveNow_Click(null, null);

            btn2TouchMode_Click(null, null);

            btnLLensPixel_Click(null, null);
            btnRLensPixel_Click(null, null);

            btnForcedDelay_Click(null, null);

            btnLLensPixelBasis_Click(null, null);
            btnRLensPixelBasis_Click(null, null);
        }

        /// <summary>
        /// Closes the form; nothing in this handler saves to a file or sends to the device.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each handler below follows one pattern: parse the text with the current culture, store
        /// the value in a field, send its bytes under a fixed ID, then colour the box blue. A blue
        /// box therefore means the value went out; on a parse failure the field keeps its old value,
        /// nothing is sent and the box keeps its colour.
        /// </summary>
        private void btnLUserMD_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Parsing uses the current culture with NumberStyles.Number. Spaces, a leading or
                // trailing sign, the decimal point and group separators are allowed, but an
                // exponent is not, so "1e3" fails. Where the group separator is a dot, "1.5"
                // parses as 15.
                mLeftUserMD = float.Parse(this.txtLUserMD.Text, System.Globalization.NumberStyles.Number);
                // The field is set before sending, so if SendDataSingle throws, mLeftUserMD
                // already holds the new value while the box keeps its old colour. GetBytes on a
                // float yields four bytes in machine order, which is little-endian on x86 and x64:
                // 1.5 becomes 00 00 C0 3F.
                SendDataSingle(211, BitConverter.GetBytes(mLeftUserMD));
                // This line is reached only when both the parse and the send returned without
                // throwing.
                this.txtLUserMD.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLUserPD_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLeftUserPD = float.Parse(this.txtLUserPD.Text, System.Globalization.NumberStyles.Number);
                // 212 follows 211 for the left pair; the right pair below uses 227 and 228 rather
                // than the next numbers.
                SendDataSingle(212, BitConverter.GetBytes(mLeftUserPD));
                this.txtLUserPD.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRUserMD_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The steps match the left value. In a culture with a dot decimal separator, text
                // such as " -2.25 " with spaces around it parses to -2.25.
                mRightUserMD = float.Parse(this.txtRUserMD.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(227, BitConverter.GetBytes(mRightUserMD));
                this.txtRUserMD.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRUserPD_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A trailing sign is also accepted, so "3-" parses to -3.
                mRightUserPD = float.Parse(this.txtRUserPD.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(228, BitConverter.GetBytes(mRightUserPD));
                this.txtRUserPD.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }
        private void btnDoubleClickArea_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Unlike the double-click time below, the area is a float and goes out as four
                // bytes under 120.
                mDoubleClickArea = float.Parse(this.txtDoubleClickArea.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(120, BitConverter.GetBytes(mDoubleClickArea));
                this.txtDoubleClickArea.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnDoubleClickTime_Click(object sender, System.EventArgs e)
        {
            try
            {
                // ushort.Parse with NumberStyles.Number accepts "12.0" as 12 but throws on "12.5",
                // on "-1" and on anything above 65535, such as "70000". Each of these cases ends
                // in the empty catch, with nothing sent.
                mDoubleClickTime = ushort.Parse(this.txtDoubleClickTime.Text, System.Globalization.NumberStyles.Number);
                // GetBytes on a ushort gives two bytes, so 300 becomes 2C 01 on little-endian
                // hardware. This value goes through SendDataUInt16 rather than SendDataSingle.
                SendDataUInt16(121, BitConverter.GetBytes(mDoubleClickTime));
                this.txtDoubleClickTime.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLMG6_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The six left M gains take 213 to 218 as the suffix falls from 6 to 1, so the ID
                // rises as the number in the name falls: LMG6 is 213 and LMG1 is 218.
                mLMG6 = float.Parse(this.txtLMG6.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(213, BitConverter.GetBytes(mLMG6));
                this.txtLMG6.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLMG5_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLMG5 = float.Parse(this.txtLMG5.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(214, BitConverter.GetBytes(mLMG5));
                this.txtLMG5.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLMG4_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLMG4 = float.Parse(this.txtLMG4.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(215, BitConverter.GetBytes(mLMG4));
                this.txtLMG4.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLMG3_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Empty text throws a FormatException here, so clearing the box and sending leaves
                // mLMG3 at its previous value.
                mLMG3 = float.Parse(this.txtLMG3.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(216, BitConverter.GetBytes(mLMG3));
                this.txtLMG3.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLMG2_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLMG2 = float.Parse(this.txtLMG2.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(217, BitConverter.GetBytes(mLMG2));
                this.txtLMG2.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLMG1_Click(object sender, System.EventArgs e)
        {
            try
            {
                // In an en-US culture the group separator is accepted, so "1,000.5" makes mLMG1
                // 1000.5.
                mLMG1 = float.Parse(this.txtLMG1.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(218, BitConverter.GetBytes(mLMG1));
                this.txtLMG1.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLPG6_Click(object sender, System.EventArgs e)
        {
            try
            {
                // LPG6 to LPG2 continue at 219 to 223, directly after LMG1's 218.
                mLPG6 = float.Parse(this.txtLPG6.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(219, BitConverter.GetBytes(mLPG6));
                this.txtLPG6.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLPG5_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLPG5 = float.Parse(this.txtLPG5.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(220, BitConverter.GetBytes(mLPG5));
                this.txtLPG5.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLPG4_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLPG4 = float.Parse(this.txtLPG4.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(221, BitConverter.GetBytes(mLPG4));
                this.txtLPG4.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLPG3_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLPG3 = float.Parse(this.txtLPG3.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(222,BitConverter.GetBytes(mLPG3));
                this.txtLPG3.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLPG2_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLPG2 = float.Parse(this.txtLPG2.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(223, BitConverter.GetBytes(mLPG2));
                this.txtLPG2.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnLPG1_Click(object sender, System.EventArgs e)
        {
            try
            {
                mLPG1 = float.Parse(this.txtLPG1.Text, System.Globalization.NumberStyles.Number);
                // 240 breaks the 219 to 223 run above, since LPG1 does not use 224; RPG1 further
                // down is 241.
                SendDataSingle(240, BitConverter.GetBytes(mLPG1));
                this.txtLPG1.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRMG6_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The right M gains use 229 to 234, straight after the right user values at 227
                // and 228, again rising as the suffix falls.
                mRMG6 = float.Parse(this.txtRMG6.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(229, BitConverter.GetBytes(mRMG6));
                this.txtRMG6.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRMG5_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRMG5 = float.Parse(this.txtRMG5.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(230, BitConverter.GetBytes(mRMG5));
                this.txtRMG5.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRMG4_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRMG4 = float.Parse(this.txtRMG4.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(231, BitConverter.GetBytes(mRMG4));
                this.txtRMG4.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRMG3_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRMG3 = float.Parse(this.txtRMG3.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(232, BitConverter.GetBytes(mRMG3));
                this.txtRMG3.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRMG2_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRMG2 = float.Parse(this.txtRMG2.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(233, BitConverter.GetBytes(mRMG2));
                this.txtRMG2.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRMG1_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRMG1 = float.Parse(this.txtRMG1.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(234, BitConverter.GetBytes(mRMG1));
                this.txtRMG1.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRPG6_Click(object sender, System.EventArgs e)
        {
            try
            {
                // RPG6 to RPG2 take 235 to 239. Across the LMG, LPG, RMG and RPG groups, only the
                // two P-side entries numbered 1 leave their runs.
                mRPG6 = float.Parse(this.txtRPG6.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(235, BitConverter.GetBytes(mRPG6));
                this.txtRPG6.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRPG5_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRPG5 = float.Parse(this.txtRPG5.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(236, BitConverter.GetBytes(mRPG5));
                this.txtRPG5.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRPG4_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRPG4 = float.Parse(this.txtRPG4.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(237, BitConverter.GetBytes(mRPG4));
                this.txtRPG4.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRPG3_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRPG3 = float.Parse(this.txtRPG3.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(238, BitConverter.GetBytes(mRPG3));
                this.txtRPG3.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRPG2_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRPG2 = float.Parse(this.txtRPG2.Text, System.Globalization.NumberStyles.Number);
                SendDataSingle(239, BitConverter.GetBytes(mRPG2));
                this.txtRPG2.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnRPG1_Click(object sender, System.EventArgs e)
        {
            try
            {
                mRPG1 = float.Parse(this.txtRPG1.Text, System.Globalization.NumberStyles.Number);
                // RPG1 uses 241, one above LPG1's 240, rather than 240, which would follow RPG2's
                // 239.
                SendDataSingle(241, BitConverter.GetBytes(mRPG1));
                this.txtRPG1.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnTouchSize_Click(object sender, System.EventArgs e)
        {
            try
            {
                // System.UInt16 is the same type as ushort, so the same limits hold: whole values
                // from 0 to 65535, with "0.0" accepted as 0.
                mTouchSize = System.UInt16.Parse(this.txtTouchSize.Text, System.Globalization.NumberStyles.Number);
                // 122 here and 123 below follow the double-click pair at 120 and 121.
                SendDataUInt16(122, BitConverter.GetBytes(mTouchSize));
                this.txtTouchSize.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }

        private void btnTouchSizeOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The value lands in mTouchSizeCheckOK while the box is txtTouchSizeOK. The save
                // handler stores the box text under the box name, never the field.
                mTouchSizeCheckOK = System.UInt16.Parse(this.txtTouchSizeOK.Text, System.Globalization.NumberStyles.Number);
                SendDataUInt16(123, BitConverter.GetBytes(mTouchSizeCheckOK));
                this.txtTouchSizeOK.ForeColor = Color.Blue;
            }
            catch (Exception)
            {

            }
        }
    }
}
