/*
 * A partial form class that sends device settings one at a time. Each button handler reads its
 * paired text box and converts the text to a UInt16, UInt32 or Single, or flips a cached boolean.
 * It stores the result in a matching field and passes the value's bytes, with a one-byte code, to
 * SendDataUInt16, SendDataUInt32, SendDataSingle or SendDataBoolean. The codes fall into blocks:
 * 0x70–0x77, 0x80–0x8E, 0xa1–0xae, a left block at 0xb0–0xbd and a right block at 0xc0–0xcd, plus
 * user values at 0xD0–0xD2 and 0xE0–0xE2. Each right code is its left partner plus 0x10. Clear
 * empties the boxes but leaves the fields and colours as they are, Save issues a bare request, and
 * Reset hands off to the main form.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Globalization;


namespace welmeTix
{
    public partial class OLDfrmEtcConfig : OLDfrmV2Screen
    {


        /// <summary>
        /// Each numeric handler here follows one pattern: parse the box into the cached field, send
        /// that field under a one-byte code, then colour the box blue. The text turns blue only
        /// once sent, so an entry that fails to parse keeps its colour and nothing is sent.
        /// </summary>
        private void btnHSize_Click(object sender, EventArgs e)
        {
            // Worked example: in a culture that uses a comma as the thousands separator, "1,024"
            // parses to 1024. BitConverter.GetBytes then yields {0x00, 0x04} on a little-endian
            // machine, and those two bytes go out under code 0xa1.
            try
            {
                // NumberStyles.Number accepts surrounding whitespace, a sign, thousands separators
                // and a decimal point, read under the current culture. "70000" and "-1" throw
                // OverflowException. "12.0" gives 12, while "12.5" throws OverflowException. An
                // empty box throws FormatException, and the catch below swallows every one of
                // these.
                this.mHSize = UInt16.Parse(txtHSize.Text, System.Globalization.NumberStyles.Number);
                // The field is assigned before the send. If SendDataUInt16 throws, mHSize already
                // holds the new value even though the box keeps its old colour.
                this.SendDataUInt16(0xa1, System.BitConverter.GetBytes(this.mHSize));
                txtHSize.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Same UInt16 pattern under 0xa2. Codes 0xa1 to 0xa5 are consecutive and cover the three
        /// sizes and the two times.
        /// </summary>
        private void btnVSize_Click(object sender, EventArgs e)
        {
            try
            {
                this.mVSize = UInt16.Parse(txtVSize.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xa2, System.BitConverter.GetBytes(this.mVSize));
                txtVSize.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Sent under 0xa3. The parsed value is not checked against HSize or VSize, so any value
        /// from 0 to 65535 goes out as entered.
        /// </summary>
        private void btnPuckSize_Click(object sender, EventArgs e)
        {
            try
            {
                this.mPuckSize = UInt16.Parse(txtPuckSize.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xa3, System.BitConverter.GetBytes(this.mPuckSize));
                txtPuckSize.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xa4 as two bytes in machine byte order.
        /// </summary>
        private void btnOnTime_Click(object sender, EventArgs e)
        {
            try
            {
                this.mOnTime = UInt16.Parse(txtOnTime.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xa4, System.BitConverter.GetBytes(this.mOnTime));
                txtOnTime.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xa5. This handler and the on-time handler are independent, and neither
        /// compares the two times.
        /// </summary>
        private void btnOffTime_Click(object sender, EventArgs e)
        {
            try
            {
                this.mOffTime = UInt16.Parse(txtOffTime.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xa5, System.BitConverter.GetBytes(this.mOffTime));
                txtOffTime.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Toggle pattern: the box text is never read. The cached field flips, and the box is
        /// rewritten from it, so typing into txtSerial has no effect on what is sent.
        /// </summary>
        private void btnSerial_Click(object sender, EventArgs e)
        {
            this.mSerial = !this.mSerial;
            if (this.mSerial == true)
                txtSerial.Text = "ON";
            else
                txtSerial.Text = "OFF";
            // Unlike the numeric handlers, the box turns blue before the send, and there is no try
            // block. If SendDataBoolean throws, the exception leaves this handler with the field
            // already flipped and the box already blue.
            txtSerial.ForeColor = Color.Blue;
            // The whole state travels as a single boolean under 0xa6. Pressing twice sends true
            // and then false, or the reverse, depending on the starting field value.
            this.SendDataBoolean(0xa6, this.mSerial);
        }

        /// <summary>
        /// Same toggle pattern as the serial handler, sent under 0xa7.
        /// </summary>
        private void btnUSB_Click(object sender, EventArgs e)
        {
            this.mUSB = !this.mUSB;
            if (this.mUSB == true)
                txtUSB.Text = "ON";
            else
                txtUSB.Text = "OFF";
            txtUSB.ForeColor = Color.Blue;
            this.SendDataBoolean(0xa7, this.mUSB);
        }

        /// <summary>
        /// Same toggle pattern, sent under 0xa8.
        /// </summary>
        private void btnBuzzer_Click(object sender, EventArgs e)
        {
            this.mBuzzer = !this.mBuzzer;
            if (this.mBuzzer == true)
                txtBuzzer.Text = "ON";
            else
                txtBuzzer.Text = "OFF";
            txtBuzzer.ForeColor = Color.Blue;
            this.SendDataBoolean(0xa8, this.mBuzzer);
        }

        /// <summary>
        /// Same toggle pattern, sent under 0xa9, the last code in the 0xa1 run before the gap at
        /// 0xaa.
        /// </summary>
        private void btnLED_Click(object sender, EventArgs e)
        {
            this.mLED = !this.mLED;
            if (this.mLED == true)
                txtLED.Text = "ON";
            else
                txtLED.Text = "OFF";
            txtLED.ForeColor = Color.Blue;
            this.SendDataBoolean(0xa9, this.mLED);
        }

        /// <summary>
        /// Opens the left block, 0xb0–0xbd. Every handler here has a right-hand partner whose code
        /// is this one plus 0x10, so LMin at 0xb0 pairs with RMin at 0xc0.
        /// </summary>
        private void btnLMin_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLMin = UInt16.Parse(txtLMin.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xb0, System.BitConverter.GetBytes(this.mLMin));
                txtLMin.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xb1 on its own. Neither handler compares LMin with LMax, so they can be
        /// pressed in any order.
        /// </summary>
        private void btnLMax_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLMax = UInt16.Parse(txtLMax.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xb1, System.BitConverter.GetBytes(this.mLMax));
                txtLMax.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Single path. For example, "3.25" is IEEE 754 value 0x40500000, which BitConverter emits
        /// as {0x00, 0x00, 0x50, 0x40} on a little-endian machine. NumberStyles.Number has no
        /// exponent flag, so "1e3" throws FormatException and nothing is sent.
        /// </summary>
        private void btnLCnPixel_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLCnPixel = Single.Parse(txtLCnPixel.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xb2, System.BitConverter.GetBytes(this.mLCnPixel));
                txtLCnPixel.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Codes rise as the suffix falls: LMX3 is 0xb3, LMX2 is 0xb4 and LMX1 is 0xb5. The same
        /// holds for LPX3 to LPX1 at 0xb6 to 0xb8, so check the code rather than the name when
        /// editing.
        /// </summary>
        private void btnLMX3_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLMX3 = Single.Parse(txtLMX3.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xb3, System.BitConverter.GetBytes(this.mLMX3));
                txtLMX3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Middle of the LMX run, at 0xb4. The four bytes come from the parsed Single, not from the
        /// box text.
        /// </summary>
        private void btnLMX2_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLMX2 = Single.Parse(txtLMX2.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xb4, System.BitConverter.GetBytes(this.mLMX2));
                txtLMX2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Last of the LMX run, at 0xb5.
        /// </summary>
        private void btnLMX1_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLMX1 = Single.Parse(txtLMX1.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xb5, System.BitConverter.GetBytes(this.mLMX1));
                txtLMX1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Starts the LPX run at 0xb6, following the same descending-suffix order as LMX.
        /// </summary>
        private void btnLPX3_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLPX3 = Single.Parse(txtLPX3.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xb6, System.BitConverter.GetBytes(this.mLPX3));
                txtLPX3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xb7.
        /// </summary>
        private void btnLPX2_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLPX2 = Single.Parse(txtLPX2.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xb7, System.BitConverter.GetBytes(this.mLPX2));
                txtLPX2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xb8. Its right partner, RPX1, is 0xc8.
        /// </summary>
        private void btnLPX1_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLPX1 = Single.Parse(txtLPX1.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xb8, System.BitConverter.GetBytes(this.mLPX1));
                txtLPX1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens the right block at 0xc0, the mirror of LMin at 0xb0. Changing any code on one side
        /// means changing its partner to keep the 0x10 offset.
        /// </summary>
        private void btnRMin_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRMin = UInt16.Parse(txtRMin.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xc0, System.BitConverter.GetBytes(this.mRMin));
                txtRMin.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xc1, partner of LMax at 0xb1.
        /// </summary>
        private void btnRMax_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRMax = UInt16.Parse(txtRMax.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xc1, System.BitConverter.GetBytes(this.mRMax));
                txtRMax.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Single value under 0xc2, with the same parse rules as LCnPixel.
        /// </summary>
        private void btnRCnPixel_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRCnPixel = Single.Parse(txtRCnPixel.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xc2, System.BitConverter.GetBytes(this.mRCnPixel));
                txtRCnPixel.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// RMX3 to RMX1 take 0xc3 to 0xc5, with the same descending-suffix order as the left side.
        /// </summary>
        private void btnRMX3_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRMX3 = Single.Parse(txtRMX3.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xc3, System.BitConverter.GetBytes(this.mRMX3));
                txtRMX3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xc4.
        /// </summary>
        private void btnRMX2_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRMX2 = Single.Parse(txtRMX2.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xc4, System.BitConverter.GetBytes(this.mRMX2));
                txtRMX2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xc5.
        /// </summary>
        private void btnRMX1_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRMX1 = Single.Parse(txtRMX1.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xc5, System.BitConverter.GetBytes(this.mRMX1));
                txtRMX1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// RPX3 to RPX1 take 0xc6 to 0xc8.
        /// </summary>
        private void btnRPX3_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRPX3 = Single.Parse(txtRPX3.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xc6, System.BitConverter.GetBytes(this.mRPX3));
                txtRPX3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xc7.
        /// </summary>
        private void btnRPX2_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRPX2 = Single.Parse(txtRPX2.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xc7, System.BitConverter.GetBytes(this.mRPX2));
                txtRPX2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xc8.
        /// </summary>
        private void btnRPX1_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRPX1 = Single.Parse(txtRPX1.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xc8, System.BitConverter.GetBytes(this.mRPX1));
                txtRPX1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The four space values take 0xab to 0xae in the order L, R, B, T. These codes sit between
        /// the toggle run ending at 0xa9 and the request code 0xaf.
        /// </summary>
        private void btnLSpace_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLSpace = UInt16.Parse(txtLSpace.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xab, System.BitConverter.GetBytes(this.mLSpace));
                txtLSpace.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xac.
        /// </summary>
        private void btnRSpace_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRSpace = UInt16.Parse(txtRSpace.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xac, System.BitConverter.GetBytes(this.mRSpace));
                txtRSpace.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xad.
        /// </summary>
        private void btnBSpace_Click(object sender, EventArgs e)
        {
            try
            {
                this.mBSpace = UInt16.Parse(txtBSpace.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xad, System.BitConverter.GetBytes(this.mBSpace));
                txtBSpace.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xae. The next code, 0xaf, is not sent by any handler but requested by
        /// btnSaveNow_Click.
        /// </summary>
        private void btnTSpace_Click(object sender, EventArgs e)
        {
            try
            {
                this.mTSpace = UInt16.Parse(txtTSpace.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xae, System.BitConverter.GetBytes(this.mTSpace));
                txtTSpace.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// LCt, LNs and LGn take 0xb9 to 0xbb, directly after the LPX run. Their right partners are
        /// at 0xc9 to 0xcb.
        /// </summary>
        private void btnLCt_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLCt = UInt16.Parse(txtLCt.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xb9, System.BitConverter.GetBytes(this.mLCt));
                txtLCt.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xba.
        /// </summary>
        private void btnLNs_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLNs = UInt16.Parse(txtLNs.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xba, System.BitConverter.GetBytes(this.mLNs));
                txtLNs.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xbb.
        /// </summary>
        private void btnLGn_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLGn = UInt16.Parse(txtLGn.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xbb, System.BitConverter.GetBytes(this.mLGn));
                txtLGn.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Right partner of LCt, sent under 0xc9.
        /// </summary>
        private void btnRCt_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRCt = UInt16.Parse(txtRCt.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xc9, System.BitConverter.GetBytes(this.mRCt));
                txtRCt.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xca.
        /// </summary>
        private void btnRNs_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRNs = UInt16.Parse(txtRNs.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xca, System.BitConverter.GetBytes(this.mRNs));
                txtRNs.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xcb.
        /// </summary>
        private void btnRGn_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRGn = UInt16.Parse(txtRGn.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0xcb, System.BitConverter.GetBytes(this.mRGn));
                txtRGn.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Passes null for both sender and event arguments. The main form's handler therefore gets
        /// no information about which control started the reset.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.pFrmMain.btnMainReset_Click(null, null);
        }
        public void Reset_Child()
        {


        }
        /// <summary>
        /// Closes only this form, and nothing is sent. Text typed but not yet sent, which is the
        /// text still not blue, is lost.
        /// </summary>
        private void btnQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Uses RequestData rather than a SendData method, so only the code 0xaf goes out, with no
        /// payload.
        /// </summary>
        private void btnSaveNow_Click(object sender, EventArgs e)
        {
            this.RequestData(0xaf);
        }

        /// <summary>
        /// Same toggle pattern as the serial handler.
        /// </summary>
        private void btnWheel_Click(object sender, EventArgs e)
        {
            this.mWheel = !this.mWheel;
            if (this.mWheel == true)
                txtWheel.Text = "ON";
            else
                txtWheel.Text = "OFF";
            txtWheel.ForeColor = Color.Blue;
            // 136 is written in decimal but equals 0x88. That places it between the wheel key
            // count at 0x87 and the serial number at 0x89.
            this.SendDataBoolean(136, this.mWheel);
        }

        /// <summary>
        /// Opens the 0x80 block. The screen centre and ratio values take 0x80 to 0x83 as Singles,
        /// in the order centre X, centre Y, ratio X, ratio Y.
        /// </summary>
        private void btnScreenCenterX_Click(object sender, EventArgs e)
        {
            try
            {
                this.mScreenCenterX = Single.Parse(txtScreenCenterX.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0x80, System.BitConverter.GetBytes(this.mScreenCenterX));
                txtScreenCenterX.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x81.
        /// </summary>
        private void btnScreenCenterY_Click(object sender, EventArgs e)
        {
            try
            {
                this.mScreenCenterY = Single.Parse(txtScreenCenterY.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0x81, System.BitConverter.GetBytes(this.mScreenCenterY));
                txtScreenCenterY.ForeColor = Color.Blue;

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x82. Like the other Single fields, a value with a fraction such as "1.5" is
        /// kept, where the UInt16 handlers would reject it.
        /// </summary>
        private void btnScreenRatioX_Click(object sender, EventArgs e)
        {
            try
            {
                this.mScreenRatioX = Single.Parse(txtScreenRatioX.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0x82, System.BitConverter.GetBytes(this.mScreenRatioX));
                txtScreenRatioX.ForeColor = Color.Blue;

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x83.
        /// </summary>
        private void btnScreenRatioY_Click(object sender, EventArgs e)
        {
            try
            {
                this.mScreenRatioY = Single.Parse(txtScreenRatioY.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0x83, System.BitConverter.GetBytes(this.mScreenRatioY));
                txtScreenRatioY.ForeColor = Color.Blue;

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Key and count values come in consecutive pairs. Calibration uses 0x84/0x85, wheel uses
        /// 0x86/0x87 and buzzer uses 0x8a/0x8b.
        /// </summary>
        private void btnWheelKey_Click(object sender, EventArgs e)
        {
            try
            {
                this.mWheelKey = UInt16.Parse(txtWheelKey.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x86, System.BitConverter.GetBytes(this.mWheelKey));
                txtWheelKey.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x87.
        /// </summary>
        private void btnWheelKeyNum_Click(object sender, EventArgs e)
        {
            try
            {
                this.mWheelKeyNum = UInt16.Parse(txtWheelKeyNum.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x87, System.BitConverter.GetBytes(this.mWheelKeyNum));
                txtWheelKeyNum.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x84, which is lower than the wheel pair even though this handler appears
        /// later in the file.
        /// </summary>
        private void btnCalibrationKey_Click(object sender, EventArgs e)
        {
            try
            {
                this.mCalibrationKey = UInt16.Parse(txtCalibrationKey.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x84, System.BitConverter.GetBytes(this.mCalibrationKey));
                txtCalibrationKey.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x85.
        /// </summary>
        private void btnCalibrationKeyNum_Click(object sender, EventArgs e)
        {
            try
            {
                this.mCalibrationKeyNum = UInt16.Parse(txtCalibrationKeyNum.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x85, System.BitConverter.GetBytes(this.mCalibrationKeyNum));
                txtCalibrationKeyNum.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x8a, after the serial number at 0x89 interrupts the key pairs.
        /// </summary>
        private void btnBuzzerKey_Click(object sender, EventArgs e)
        {
            try
            {
                this.mBuzzerKey = UInt16.Parse(txtBuzzerKey.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x8a, System.BitConverter.GetBytes(this.mBuzzerKey));
                txtBuzzerKey.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }        
        }

        /// <summary>
        /// Sent under 0x8b.
        /// </summary>
        private void btnBuzzerKeyNum_Click(object sender, EventArgs e)
        {
            try
            {
                this.mBuzzerKeyNum = UInt16.Parse(txtBuzzerKeyNum.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x8b, System.BitConverter.GetBytes(this.mBuzzerKeyNum));
                txtBuzzerKeyNum.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }             
        }

        /// <summary>
        /// UInt32 path, with four bytes on the wire. Values from 0 to 4294967295 are accepted, and
        /// "4294967296" throws OverflowException, so nothing is sent.
        /// </summary>
        private void btnSerialNumber_Click(object sender, EventArgs e)
        {
            try
            {
                // The same NumberStyles.Number rules apply, so a grouped entry such as "1,000,000"
                // parses in a comma-grouping culture.
                this.mSerialNumber = UInt32.Parse(txtSerialNumber.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt32(0x89, System.BitConverter.GetBytes(this.mSerialNumber));
                txtSerialNumber.ForeColor = Color.Blue;                
            }
            catch (System.Exception)
            {
            }      
        }

        /// <summary>
        /// The three version values use 0x8C to 0x8E as UInt32s, in the order main, left, right.
        /// </summary>
        private void btnFirmVerMain_Click(object sender, EventArgs e)
        {
            try
            {
                this.mFirmVerMain = UInt32.Parse(txtFirmVerMain.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt32(0x8C, System.BitConverter.GetBytes(this.mFirmVerMain));
                txtFirmVerMain.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }           
        }

        /// <summary>
        /// Sent under 0x8D.
        /// </summary>
        private void btnFirmVerLeft_Click(object sender, EventArgs e)
        {
            try
            {
                this.mFirmVerLeft = UInt32.Parse(txtFirmVerLeft.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt32(0x8D, System.BitConverter.GetBytes(this.mFirmVerLeft));
                txtFirmVerLeft.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }       
        }

        /// <summary>
        /// Sent under 0x8E, the last code in the 0x80 block.
        /// </summary>
        private void btnFirmVerRight_Click(object sender, EventArgs e)
        {
            try
            {
                this.mFirmVerRight = UInt32.Parse(txtFirmVerRight.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt32(0x8E, System.BitConverter.GetBytes(this.mFirmVerRight));
                txtFirmVerRight.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// LMk and LPk close the left block at 0xbc and 0xbd as Singles. Their right partners are
        /// at 0xcc and 0xcd.
        /// </summary>
        private void btnLMk_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLMk = Single.Parse(txtLMk.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xbc, System.BitConverter.GetBytes(this.mLMk));
                txtLMk.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }     
        }

        /// <summary>
        /// Sent under 0xbd.
        /// </summary>
        private void btnLPk_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLPk = Single.Parse(txtLPk.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xbd, System.BitConverter.GetBytes(this.mLPk));
                txtLPk.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }      
        }

        /// <summary>
        /// Sent under 0xcc, the right partner of LMk.
        /// </summary>
        private void btnRMk_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRMk = Single.Parse(txtRMk.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xcc, System.BitConverter.GetBytes(this.mRMk));
                txtRMk.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }       
        }

        /// <summary>
        /// Sent under 0xcd, the right partner of LPk.
        /// </summary>
        private void btnRPk_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRPk = Single.Parse(txtRPk.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xcd, System.BitConverter.GetBytes(this.mRPk));
                txtRPk.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }       
        }

        /// <summary>
        /// Sent under 0x73 as a UInt16, inside the 0x70 block among the click and wheel values.
        /// </summary>
        private void btnHHHSize_Click(object sender, EventArgs e)
        {
            try
            {
                this.mHHHSize = UInt16.Parse(txtHHHSize.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x73, System.BitConverter.GetBytes(this.mHHHSize));
                txtHHHSize.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x70 as a Single, the only non-integer besides the filter value in the 0x70
        /// block.
        /// </summary>
        private void btnRightClickArea_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRightClickArea = Single.Parse(txtRightClickArea.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0x70, System.BitConverter.GetBytes(this.mRightClickArea));
                txtRightClickArea.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x71 as a UInt16, so fractional entries such as "0.5" throw and nothing is
        /// sent.
        /// </summary>
        private void btnRightClickTime_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRightClickTime = UInt16.Parse(txtRightClickTime.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x71, System.BitConverter.GetBytes(this.mRightClickTime));
                txtRightClickTime.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0x72.
        /// </summary>
        private void btnWheelSpeed_Click(object sender, EventArgs e)
        {
            try
            {
                this.mWheelSpeed = UInt16.Parse(txtWheelSpeed.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x72, System.BitConverter.GetBytes(this.mWheelSpeed));
                txtWheelSpeed.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }      
        }

        /// <summary>
        /// Sent under 0x77 as a plain UInt16. No set of allowed states is checked here, so any
        /// value from 0 to 65535 goes out.
        /// </summary>
        private void btnDistortionState_Click(object sender, EventArgs e)
        {
            try
            {
                this.mDistortionState = UInt16.Parse(txtDistortionState.Text, System.Globalization.NumberStyles.Number);
                this.SendDataUInt16(0x77, System.BitConverter.GetBytes(this.mDistortionState));
                txtDistortionState.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }        
        }

        /// <summary>
        /// The user values form two mirrored triples: left at 0xD0 to 0xD2 and right at 0xE0 to
        /// 0xE2, again offset by 0x10. The field names spell out Left rather than using the L
        /// prefix of the boxes.
        /// </summary>
        private void btnLUserCorner_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLeftUserCorner = Single.Parse(txtLUserCorner.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xD0, System.BitConverter.GetBytes(this.mLeftUserCorner));
                txtLUserCorner.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// Sent under 0xD1.
        /// </summary>
        private void btnLUserMK_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLeftUserMK = Single.Parse(txtLUserMK.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xD1, System.BitConverter.GetBytes(this.mLeftUserMK));
                txtLUserMK.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xD2.
        /// </summary>
        private void btnLUserPK_Click(object sender, EventArgs e)
        {
            try
            {
                this.mLeftUserPK = Single.Parse(txtLUserPK.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xD2, System.BitConverter.GetBytes(this.mLeftUserPK));
                txtLUserPK.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xE0, the right partner of 0xD0.
        /// </summary>
        private void btnRUserCorner_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRightUserCorner = Single.Parse(txtRUserCorner.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xE0, System.BitConverter.GetBytes(this.mRightUserCorner));
                txtRUserCorner.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// Sent under 0xE1.
        /// </summary>
        private void btnRUserMK_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRightUserMK = Single.Parse(txtRUserMK.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xE1, System.BitConverter.GetBytes(this.mRightUserMK));
                txtRUserMK.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sent under 0xE2.
        /// </summary>
        private void btnRUserPK_Click(object sender, EventArgs e)
        {
            try
            {
                this.mRightUserPK = Single.Parse(txtRUserPK.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0xE2, System.BitConverter.GetBytes(this.mRightUserPK));
                txtRUserPK.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Toggle sent under 0x74, using the same flip-then-send order as the other toggles.
        /// </summary>
        private void btnFilterUse_Click(object sender, EventArgs e)
        {
            this.mFilterUse = !this.mFilterUse;
            if (this.mFilterUse == true)
                txtFilterUse.Text = "ON";
            else
                txtFilterUse.Text = "OFF";
            txtFilterUse.ForeColor = Color.Blue;
            this.SendDataBoolean(0x74, this.mFilterUse);
        }

        /// <summary>
        /// Toggle sent under 0x75. Its box shows a pair of Korean labels instead of ON/OFF, so code
        /// that reads txtFilterAuto must compare against those strings.
        /// </summary>
        private void btnFilterAuto_Click(object sender, EventArgs e)
        {
            this.mFilterAuto = !this.mFilterAuto;
            if (this.mFilterAuto == true)
                txtFilterAuto.Text = "자동";
            else
                txtFilterAuto.Text = "수동";
            txtFilterAuto.ForeColor = Color.Blue;
            this.SendDataBoolean(0x75, this.mFilterAuto);
        }

        /// <summary>
        /// Single sent under 0x76, between the two filter toggles at 0x74/0x75 and the distortion
        /// value at 0x77.
        /// </summary>
        private void btnFilterManualValue_Click(object sender, EventArgs e)
        {
            try
            {
                this.mFilterManualValue = Single.Parse(txtFilterManualValue.Text, System.Globalization.NumberStyles.Number);
                this.SendDataSingle(0x76, System.BitConverter.GetBytes(this.mFilterManualValue));
                txtFilterManualValue.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Only the Text of each box is set to empty. ForeColor is untouched, so a box that was
        /// blue stays blue, and none of the cached fields change.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Also empties display boxes that none of the send handlers read, such as the device
            // mode, average and axis boxes.
            txtDeviceMode.Text = "";
            txtDavg.Text = "";
            txtAxis_K0.Text = "";
            txtAxis_K1.Text = "";
            txtAxis_K2.Text = "";
            txtAxis_K3.Text = "";
            txtAxis_P0.Text = "";
            txtAxis_P1.Text = "";
            txtAxis_P2.Text = "";
            txtAxis_P3.Text = "";
            txtCalMode.Text = "";
            txtPixel.Text = "";
            txtHSize.Text = "";
            txtVSize.Text = "";
            txtPuckSize.Text = "";
            txtOnTime.Text = "";
            txtOffTime.Text = "";
            // Clearing a toggle box does not reset its boolean field. The next press still flips
            // the old cached value and rewrites the box.
            txtSerial.Text = "";
            txtUSB.Text = "";
            txtBuzzer.Text = "";
            txtLED.Text = "";
            txtWheel.Text = "";
            txtLSpace.Text = "";
            txtRSpace.Text = "";
            txtBSpace.Text = "";
            txtTSpace.Text = "";
            txtLMin.Text = "";
            txtLMax.Text = "";
            txtLCnPixel.Text = "";
            txtLMX3.Text = "";
            txtLMX2.Text = "";
            txtLMX1.Text = "";
            txtLPX3.Text = "";
            txtLPX2.Text = "";
            txtLPX1.Text = "";
            txtLCt.Text = "";
            txtLNs.Text = "";
            txtLGn.Text = "";
            txtRMin.Text = "";
            txtRMax.Text = "";
            txtRCnPixel.Text = "";
            txtRMX3.Text = "";
            txtRMX2.Text = "";
            txtRMX1.Text = "";
            txtRPX3.Text = "";
            txtRPX2.Text = "";
            txtRPX1.Text = "";
            txtRCt.Text = "";
            txtRNs.Text = "";
            txtRGn.Text = "";
            txtCalibrationKey.Text = "";
            txtCalibrationKeyNum.Text = "";
            txtWheelKey.Text = "";
            txtWheelKeyNum.Text = "";
            txtBuzzerKey.Text = "";
            txtBuzzerKeyNum.Text = "";
            txtSerialNumber.Text = "";
            txtScreenCenterX.Text = "";
            txtScreenCenterY.Text = "";
            txtScreenRatioX.Text = "";
            txtScreenRatioY.Text = "";
            txtFirmVerMain.Text = "";
            txtFirmVerLeft.Text = "";
            txtFirmVerRight.Text = "";
            txtRightClickArea.Text = "";
            txtRightClickTime.Text = "";
            txtWheelSpeed.Text = "";
            txtHHHSize.Text = "";
            txtLMk.Text = "";
            txtLPk.Text = "";
            txtRMk.Text = "";
            txtRPk.Text = "";
            txtLUserCorner.Text = "";
            txtLUserMK.Text = "";
            txtLUserPK.Text = "";
            txtRUserCorner.Text = "";
            txtRUserMK.Text = "";
            txtRUserPK.Text = "";
            txtDistortionState.Text = "";
            txtFilterAuto.Text = "";
            txtFilterManualValue.Text = "";
            txtFilterUse.Text = "";
	        // After Clear, pressing a numeric send button on an empty box hits FormatException in
	        // the parse, so nothing is sent until a value is typed again.
	        txtLUserMD.Text = "";
	        txtLUserPD.Text = "";
	        txtRUserMD.Text = "";
	        txtRUserPD.Text = "";
	        txtDoubleClickArea.Text = "";
	        txtDoubleClickTime.Text = "";
            // The six-entry G boxes come in four groups, left M, left P, right M and right P, and
            // each group is cleared from 6 down to 1.
            txtLMG6.Text = "";
            txtLMG5.Text = "";
            txtLMG4.Text = "";
            txtLMG3.Text = "";
            txtLMG2.Text = "";
            txtLMG1.Text = "";
            txtLPG6.Text = "";
            txtLPG5.Text = "";
            txtLPG4.Text = "";
            txtLPG3.Text = "";
            txtLPG2.Text = "";
            txtLPG1.Text = "";
            txtRMG6.Text = "";
            txtRMG5.Text = "";
            txtRMG4.Text = "";
            txtRMG3.Text = "";
            txtRMG2.Text = "";
            txtRMG1.Text = "";
            txtRPG6.Text = "";
            txtRPG5.Text = "";
            txtRPG4.Text = "";
            txtRPG3.Text = "";
            txtRPG2.Text = "";
            txtRPG1.Text = "";
            // From here on, the touch, focus, lens and shift boxes are cleared too, though no
            // handler here sends their contents.
            txtTouchSize.Text = "";
            txtTouchSizeOK.Text = "";

            // The focus ratio boxes come in a left/right pair, like most values on this form.
            txtLFocusRatio.Text = "";
            txtRFocusRatio.Text = "";
            txtLEDFocusEnable.Text = "";
            txtLEDFocusDistance.Text = "";

            // The mode box is cleared like the others. Its name begins with a digit after the txt
            // prefix.
            txt2TouchMode.Text = "";

            // The lens pixel boxes are cleared here. Their basis boxes are cleared a few lines
            // below.
            txtLLensPixel.Text = "";
            txtRLensPixel.Text = "";

            // Text only, as with every other line in this handler.
            txtForcedDelay.Text = "";

            // The final group, the lens basis, shift angle and shift pixel boxes, is cleared in
            // left/right pairs.
            txtLLensPixelBasis.Text = "";
            txtRLensPixelBasis.Text = "";
            txtLShiftAngle.Text = "";
            txtRShiftAngle.Text = "";
            txtLShiftPixel.Text = "";
            txtRShiftPixel.Text = "";
        }
    }
}
