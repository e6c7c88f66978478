/*
 * Builds the distortion screen in code and takes in the device's replies. InitializeComponent lays
 * out four columns of parameter boxes and buttons with a column and row cursor. DataReceived runs
 * on the port's thread, stores each reply in its field and writes its box in black. The pixel
 * stream reply also reopens a cut of the auto data sweep. The graph buttons turn one camera's
 * coefficient boxes into an angle-over-pixel curve on a 500-pixel bitmap, shown in a reused window
 * per camera and graph kind.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace welmeTix
{
    /// <summary>Constructor, controls, fields, send/receive helpers and the handlers only its controls name.</summary>
    public partial class OLDfrmDistortion2 : OLDfrmV2Screen
    {
        /// <summary>
        /// One window per camera and graph kind, created on first use by ShowGraph and closed with
        /// this form.
        /// </summary>
        public OLDfrmDistortionGraph pFrmLeftGraph, pFrmRightGraph, pFrmLeftGraph6, pFrmRightGraph6;
        private System.ComponentModel.IContainer components = null;
        private Timer timer1;
        private DataGridView dataGridView1;
        private Button btnLAutoData, btnRAutoData;
        private TextBox txtHSize, txtVSize, txtLSpace, txtRSpace, txtBSpace, txtTSpace, txtDistortionState, txtLEDFocusEnable, txtLEDFocusDistance,
            txtTarget, txtMM, txtMMInc, txtSampling, txtInterval, txtX_Length_Shift_Computer, txtY_Length_Shift_Computer, txtXF_Length, txtYF_Length,
            txtLCnPixel, txtLMk, txtLPk, txtLMa, txtLMb, txtLMc, txtLPa, txtLPb, txtLPc, txtLMG6, txtLMG5, txtLMG4, txtLMG3, txtLMG2, txtLMG1,
            txtLPG6, txtLPG5, txtLPG4, txtLPG3, txtLPG2, txtLPG1, txtLUserCorner, txtLUserMK, txtLUserPK, txtLLensPixel, txtLLensPixelBasis, txtLFocusRatio, txtLShiftAngle,
            txtRCnPixel, txtRMk, txtRPk, txtRMa, txtRMb, txtRMc, txtRPa, txtRPb, txtRPc, txtRMG6, txtRMG5, txtRMG4, txtRMG3, txtRMG2, txtRMG1,
            txtRPG6, txtRPG5, txtRPG4, txtRPG3, txtRPG2, txtRPG1, txtRUserCorner, txtRUserMK, txtRUserPK, txtRLensPixel, txtRLensPixelBasis, txtRFocusRatio, txtRShiftAngle,
            txtLP1, txtLP2, txtLComputerAngle, txtLComputerAngle6, txtLFocusAngleCom, txtLFocusAngleShift, txtLAfterShiftAngle, txtLFA, txtLFA_Shift,
            txtRP1, txtRP2, txtRComputerAngle, txtRComputerAngle6, txtRFocusAngleCom, txtRFocusAngleShift, txtRAfterShiftAngle, txtRFA, txtRFA_Shift;
        /// <summary>
        /// The _Save values hold a camera's pixel limits from the start of its sweep, and 0 means
        /// there is nothing to restore.
        /// </summary>
        private ushort mHSize, mVSize, mLSpace, mRSpace, mBSpace, mTSpace, mDistortionState, mFocusEnable, mFocusDistance,
            mLMin, mLMax, mRMin, mRMax, mLMin_Save, mLMax_Save, mRMin_Save, mRMax_Save;
        /// <summary>
        /// mLP1 and mRP1 keep the last P1 readings so DataReceived can tell a moved reading from a
        /// repeated one. They start at 0, so the first nonzero reading counts as moved.
        /// </summary>
        private float mLCnPixel, mLMk, mLPk, mLMa, mLMb, mLMc, mLPa, mLPb, mLPc, mRCnPixel, mRMk, mRPk, mRMa, mRMb, mRMc, mRPa, mRPb, mRPc,
            mLMG6, mLMG5, mLMG4, mLMG3, mLMG2, mLMG1, mLPG6, mLPG5, mLPG4, mLPG3, mLPG2, mLPG1,
            mRMG6, mRMG5, mRMG4, mRMG3, mRMG2, mRMG1, mRPG6, mRPG5, mRPG4, mRPG3, mRPG2, mRPG1,
            mLeftUserCorner, mLeftUserMK, mLeftUserPK, mRightUserCorner, mRightUserMK, mRightUserPK,
            mLLensPixel, mRLensPixel, mLLensPixelBasis, mRLensPixelBasis, mLFocusRatio, mRFocusRatio, mLShiftAngle, mRShiftAngle,
            mMM, mMMInc, mLP1, mRP1;
        /// <summary>
        /// mCutEvent_flag is true while a sweep cut is collecting rows. The sweep clears it, and
        /// DataReceived sets it again on the UI thread.
        /// </summary>
        private bool mPixelStart, mDegreeStart, mLAutoData_flag, mRAutoData_flag, mCutEvent_flag;
        /// <summary>
        /// mSampling counts the rows in the open cut, and mInterval counts the calls skipped
        /// between acting steps.
        /// </summary>
        private int mSampling, mInterval;

        public OLDfrmDistortion2(OLDfrmMain p)
        {
            pFrmMain = p;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Starts or stops the device's pixel stream (LP1, LP2, RP1, RP2 under PixelStart).</summary>
        private void SendPixelStart(bool start)
        {
            SendDataBoolean((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPixelStart, start);
        }

        /// <summary>
        /// Sends the one Boolean for the degree stream, the same way SendPixelStart does for the
        /// pixel stream.
        /// </summary>
        private void SendDegreeStart(bool start)
        {
            SendDataBoolean((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopDegreeStart, start);
        }

        /// <summary>The mirror of btnDegreeStart_Click: the two streams never run together.</summary>
        private void btnPixelStart_Click(object sender, EventArgs e)
        {
            if (mDegreeStart)
            {
                mDegreeStart = !mDegreeStart;
                SendDegreeStart(mDegreeStart);
            }
            mPixelStart = !mPixelStart;
            SendPixelStart(mPixelStart);
        }

        private void btnSaveNow_Click(object sender, EventArgs e)
        {
            RequestData(0xaf);
        }

        private void btnLCnPixel_Click(object sender, EventArgs e)
        {
            // SendSingleText takes the box, the field by reference and the parameter number, so it
            // writes the same field that DataReceived fills for that number.
            SendSingleText(txtLCnPixel, ref mLCnPixel, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopCnPixel);
        }

        private void btnLMk_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLMk, ref mLMk, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMk);
        }

        private void btnLPk_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLPk, ref mLPk, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLPk);
        }

        private void btnLMa_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLMa, ref mLMa, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLma);
        }

        private void btnLMb_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLMb, ref mLMb, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLmb);
        }

        private void btnLMc_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLMc, ref mLMc, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLmc);
        }

        private void btnLPa_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLPa, ref mLPa, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpa);
        }

        private void btnLPb_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLPb, ref mLPb, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpb);
        }

        private void btnLPc_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLPc, ref mLPc, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpc);
        }

        private void btnRCnPixel_Click(object sender, EventArgs e)
        {
            // The right center pixel, Mk and Pk use the raw numbers 0xc2, 0xcc and 0xcd, the same
            // as their cases in DataReceived.
            SendSingleText(txtRCnPixel, ref mRCnPixel, 0xc2);
        }

        private void btnRMk_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRMk, ref mRMk, 0xcc);
        }

        private void btnRPk_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRPk, ref mRPk, 0xcd);
        }

        private void btnRMa_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRMa, ref mRMa, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRma);
        }

        private void btnRMb_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRMb, ref mRMb, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRmb);
        }

        private void btnRMc_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRMc, ref mRMc, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRmc);
        }

        private void btnRPa_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRPa, ref mRPa, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRpa);
        }

        private void btnRPb_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRPb, ref mRPb, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPb);
        }

        private void btnRPc_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRPc, ref mRPc, (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPc);
        }

        /// <summary>
        /// Takes a reply of the V2 device into its field and text box (called on the port's thread).
        /// While the pixel stream runs, PixelStart carries the readings LP1, LP2, RP1, RP2 as four
        /// Singles; a reading that moved from the last one is a new touch, which ends a cut of the
        /// auto data sweep once the text boxes show it. A plain PixelStart reply leaves the form's
        /// own stream state alone.
        /// </summary>
        public void DataReceived(byte[] report)
        {
            switch (report[2])
            {
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPixelStart:
                    // Byte 3 is the payload length. Under 16 bytes, the four Singles at offsets 4,
                    // 8, 12 and 16 are not all present, so the report is dropped.
                    if (report[3] < 16) break;
                    float lp1 = BitConverter.ToSingle(report, 4), rp1 = BitConverter.ToSingle(report, 12);
                    // Only P1 of each camera decides a new cut, so a change in P2 alone opens
                    // nothing. Example: with last readings LP1 310 and RP1 0, a reply with the
                    // same two values keeps the cut closed, while LP1 312 opens it.
                    bool cut = lp1 != mLP1 || rp1 != mRP1;
                    mLP1 = lp1;
                    mRP1 = rp1;
                    SetTextInvoke(txtLP1, lp1.ToString(), Color.Black);
                    SetTextInvoke(txtLP2, BitConverter.ToSingle(report, 8).ToString(), Color.Black);
                    SetTextInvoke(txtRP1, rp1.ToString(), Color.Black);
                    SetTextInvoke(txtRP2, BitConverter.ToSingle(report, 16).ToString(), Color.Black);
                    // BeginInvoke sets the flag on the UI thread, where the sweep reads it. The
                    // call is skipped once the form is disposed, because BeginInvoke needs a live
                    // window handle.
                    if (cut && !IsDisposed) BeginInvoke((MethodInvoker)delegate { mCutEvent_flag = true; });
                    break;
                // Each single-value reply overwrites its field and shows it in black, replacing
                // the blue left by a send.
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopCnPixel: mLCnPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtLCnPixel, mLCnPixel.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMk: mLMk = hgV2Report.ToSingle(report); SetTextInvoke(txtLMk, mLMk.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLPk: mLPk = hgV2Report.ToSingle(report); SetTextInvoke(txtLPk, mLPk.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLma: mLMa = hgV2Report.ToSingle(report); SetTextInvoke(txtLMa, mLMa.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLmb: mLMb = hgV2Report.ToSingle(report); SetTextInvoke(txtLMb, mLMb.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLmc: mLMc = hgV2Report.ToSingle(report); SetTextInvoke(txtLMc, mLMc.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpa: mLPa = hgV2Report.ToSingle(report); SetTextInvoke(txtLPa, mLPa.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpb: mLPb = hgV2Report.ToSingle(report); SetTextInvoke(txtLPb, mLPb.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpc: mLPc = hgV2Report.ToSingle(report); SetTextInvoke(txtLPc, mLPc.ToString(), Color.Black); break;
                case 0xc2: mRCnPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtRCnPixel, mRCnPixel.ToString(), Color.Black); break;
                case 0xcc: mRMk = hgV2Report.ToSingle(report); SetTextInvoke(txtRMk, mRMk.ToString(), Color.Black); break;
                case 0xcd: mRPk = hgV2Report.ToSingle(report); SetTextInvoke(txtRPk, mRPk.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRma: mRMa = hgV2Report.ToSingle(report); SetTextInvoke(txtRMa, mRMa.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRmb: mRMb = hgV2Report.ToSingle(report); SetTextInvoke(txtRMb, mRMb.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRmc: mRMc = hgV2Report.ToSingle(report); SetTextInvoke(txtRMc, mRMc.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRpa: mRPa = hgV2Report.ToSingle(report); SetTextInvoke(txtRPa, mRPa.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPb: mRPb = hgV2Report.ToSingle(report); SetTextInvoke(txtRPb, mRPb.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPc: mRPc = hgV2Report.ToSingle(report); SetTextInvoke(txtRPc, mRPc.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG6: mLMG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG6, mLMG6.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG5: mLMG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG5, mLMG5.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG4: mLMG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG4, mLMG4.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG3: mLMG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG3, mLMG3.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG2: mLMG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG2, mLMG2.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG1: mLMG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG1, mLMG1.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG6: mLPG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG6, mLPG6.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG5: mLPG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG5, mLPG5.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG4: mLPG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG4, mLPG4.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG3: mLPG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG3, mLPG3.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG2: mLPG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG2, mLPG2.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG1: mLPG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG1, mLPG1.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG6: mRMG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG6, mRMG6.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG5: mRMG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG5, mRMG5.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG4: mRMG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG4, mRMG4.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG3: mRMG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG3, mRMG3.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG2: mRMG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG2, mRMG2.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG1: mRMG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG1, mRMG1.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG6: mRPG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG6, mRPG6.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG5: mRPG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG5, mRPG5.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG4: mRPG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG4, mRPG4.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG3: mRPG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG3, mRPG3.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG2: mRPG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG2, mRPG2.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG1: mRPG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG1, mRPG1.ToString(), Color.Black); break;
                // The pixel limits have no box and are kept only for the sweep to save and
                // restore.
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMin: mLMin = hgV2Report.ToUInt16(report); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMax: mLMax = hgV2Report.ToUInt16(report); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMin: mRMin = hgV2Report.ToUInt16(report); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMax: mRMax = hgV2Report.ToUInt16(report); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopHSize: mHSize = hgV2Report.ToUInt16(report); SetTextInvoke(txtHSize, mHSize.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopVSize: mVSize = hgV2Report.ToUInt16(report); SetTextInvoke(txtVSize, mVSize.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDDistortionState: mDistortionState = hgV2Report.ToUInt16(report); SetTextInvoke(txtDistortionState, mDistortionState.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMMInc: mMMInc = hgV2Report.ToSingle(report); SetTextInvoke(txtMMInc, mMMInc.ToString(), Color.Black); break;
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMM: mMM = hgV2Report.ToSingle(report); SetTextInvoke(txtMM, mMM.ToString(), Color.Black); break;
                // A DegreeStart reply does update the form's flag, so the next DegreeStart click
                // toggles from the device's value.
                case (byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopDegreeStart: mDegreeStart = hgV2Report.ToBoolean(report); break;
                // Replies to the shift angle requests: 242 for the left camera, 243 for the right.
                case 242: mLShiftAngle = hgV2Report.ToSingle(report); SetTextInvoke(txtLShiftAngle, mLShiftAngle.ToString(), Color.Black); break;
                case 243: mRShiftAngle = hgV2Report.ToSingle(report); SetTextInvoke(txtRShiftAngle, mRShiftAngle.ToString(), Color.Black); break;
            }
        }
        /// <summary>
        /// Finds a control by name anywhere in the form, takes the first match and parses its text.
        /// No match throws IndexOutOfRangeException, and empty or bad text throws FormatException;
        /// DrawDistortion catches both.
        /// </summary>
        private double Value(string name)
        {
            return Double.Parse(Controls.Find(name, true)[0].Text, NumberStyles.Number);
        }

        /// <summary>
        /// Draws the angle (0 to 90 degrees, upwards) over the pixel (0 to 1023, rightwards) that
        /// the timer's first stage gives for one camera, with the sixth-order correction for graph6.
        /// </summary>
        private Bitmap DrawDistortion(string type, bool forGraph6)
        {
            // Box names are built from this prefix, so "Left" reads txtLCnPixel, txtLMa and so on,
            // and any other type reads the right boxes.
            string s = type == "Left" ? "txtL" : "txtR";
            Bitmap map = new Bitmap(500, 500);
            Graphics g = Graphics.FromImage(map);
            g.Clear(Color.White);
            g.DrawRectangle(Pens.DarkGray, 0, 0, 499, 499);
            // The midline is angle 0, and the plot spans -45 degrees at the bottom edge to +45 at
            // the top.
            g.DrawLine(Pens.DarkGray, 0, 250, 499, 250);
            // A missing box or bad number stops drawing where it occurs, and the bitmap is still
            // returned with its axes and whatever was drawn so far.
            try
            {
                double center = Value(s + "CnPixel"), mk = Value(s + "Mk"), pk = Value(s + "Pk");
                PointF last = PointF.Empty;
                for (int px = 0; px < 1024; px += 4)
                {
                    // Pixels left of the center use the M coefficients, and the rest, the center
                    // included, use the P ones. x is scaled so the Mk and Pk pixels land at -pi/4
                    // and +pi/4. Example: center 512, Mk 100, Pk 900 gives (100 - 512) * (pi/4) /
                    // 412 = -pi/4 and (900 - 512) * (pi/4) / 388 = +pi/4.
                    bool m = px < center;
                    string k = m ? "M" : "P";
                    double x = (px - center) * ((Math.PI / 4) / (m ? center - mk : pk - center));
                    // The cubic has no constant term, so the angle is 0 at the center pixel. It
                    // stays in radians until the plot converts it.
                    double angle = Value(s + k + "a") * Math.Pow(x, 3) + Value(s + k + "b") * Math.Pow(x, 2) + Value(s + k + "c") * x;
                    // For graph6 the sixth- to first-order G terms are added, each a power of the
                    // first angle. The M or P set is chosen by the sign of that angle, not by the
                    // pixel's side.
                    double a6 = angle;
                    if (forGraph6)
                        for (int n = 6; n >= 1; n--)
                            a6 += Value(s + (angle < 0 ? "M" : "P") + "G" + n) * Math.Pow(angle, n);
                    // x maps pixels 0 to 1023 onto 0 to about 499.5. y turns radians into degrees,
                    // adds 45 and scales 90 degrees to 500 pixels, so 0.25 rad (about 14.3
                    // degrees) lands near y 170.
                    PointF p = new PointF(px * 500f / 1024, (float)(500 - ((180 / Math.PI) * a6 + 45) * 500 / 90));
                    // Every fourth pixel gives a point, 256 in all, joined by lines; the first
                    // point only starts the line.
                    if (px > 0) g.DrawLine(Pens.Blue, last, p);
                    last = p;
                }
            }
            catch (Exception)
            {
            }
            // The Graphics is released here, and the bitmap passes to the caller.
            g.Dispose();
            return map;
        }

        private void ShowGraph(string type, bool forGraph6)
        {
            // Picks the window for this camera and kind. If it does not exist yet it is created,
            // titled and stored in its field, so later clicks reuse it.
            OLDfrmDistortionGraph graph = type == "Left" ? (forGraph6 ? pFrmLeftGraph6 : pFrmLeftGraph) : (forGraph6 ? pFrmRightGraph6 : pFrmRightGraph);
            if (graph == null)
            {
                graph = new OLDfrmDistortionGraph(this, type, forGraph6);
                graph.Text = type + (forGraph6 ? " Graph6" : " Graph");
                if (type == "Left" && forGraph6) pFrmLeftGraph6 = graph;
                else if (type == "Left") pFrmLeftGraph = graph;
                else if (forGraph6) pFrmRightGraph6 = graph;
                else pFrmRightGraph = graph;
            }
            // The curve is rebuilt from the current box values on every click, so edited
            // coefficients show at once.
            graph.DrawGraph(DrawDistortion(type, forGraph6));
            graph.Show();
        }

        private void OLDfrmDistortion2_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (pFrmLeftGraph != null) pFrmLeftGraph.Close();
            if (pFrmRightGraph != null) pFrmRightGraph.Close();
            if (pFrmLeftGraph6 != null) pFrmLeftGraph6.Close();
            if (pFrmRightGraph6 != null) pFrmRightGraph6.Close();
        }

        /// <summary>
        /// Layout cursor for AddParam and AddButton. Each control takes the next row of the current
        /// column, at 196 pixels per column and 24 per row, so column 1, row 3 sits at (202, 78).
        /// </summary>
        private int col, row;

        private TextBox AddParam(string name, EventHandler click, string text)
        {
            // row is read and then advanced, so successive calls stack downward in the same
            // column.
            TextBox box = AddParam(name, click, new Point(col * 196 + 6, row++ * 24 + 6), 104, 84);
            box.Text = text;
            return box;
        }

        /// <summary>
        /// Buttons span 190 of the column's 196 pixels and are named "btn" plus their label.
        /// </summary>
        private Button AddButton(string name, EventHandler click)
        {
            Button button = new Button();
            button.Name = "btn" + name;
            button.Text = name;
            button.Location = new Point(col * 196 + 6, row++ * 24 + 6);
            button.Size = new Size(190, 22);
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Column 0 holds the general parameters and action buttons. Each later column restarts at
        /// row 0, for the left coefficients, the right coefficients and the readings with the graph
        /// buttons. The defaults Interval 2, Sampling 5 and MMInc 5 make the sweep act on every
        /// third call, log five rows per cut and move 5 mm. The left column is the longest, and its
        /// 29th control sits at y 678, so the grid goes at 30 * 24 + 6 = 726, below it. The timer
        /// ticks every 100 ms from construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new Timer(this.components);
            this.dataGridView1 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            txtHSize = AddParam("HSize", btnHSize_Click, "0");
            txtVSize = AddParam("VSize", btnVSize_Click, "0");
            txtLSpace = AddParam("LSpace", btnLSpace_Click, "0");
            txtRSpace = AddParam("RSpace", btnRSpace_Click, "0");
            txtBSpace = AddParam("BSpace", btnBSpace_Click, "0");
            txtTSpace = AddParam("TSpace", btnTSpace_Click, "0");
            txtDistortionState = AddParam("DistortionState", btnDistortionState_Click, "0");
            txtLEDFocusEnable = AddParam("LEDFocusEnable", btnLEDFocusEnable_Click, "0");
            txtLEDFocusDistance = AddParam("LEDFocusDistance", btnLEDFocusDistance_Click, "0");
            txtTarget = AddParam("Target", null, "1000");
            txtMM = AddParam("MM", null, "0");
            txtMMInc = AddParam("MMInc", null, "5");
            txtSampling = AddParam("Sampling", null, "5");
            txtInterval = AddParam("Interval", null, "2");
            txtX_Length_Shift_Computer = AddParam("X_Length_Shift_Computer", null, "");
            txtY_Length_Shift_Computer = AddParam("Y_Length_Shift_Computer", null, "");
            txtXF_Length = AddParam("XF_Length", null, "");
            txtYF_Length = AddParam("YF_Length", null, "");
            AddButton("Read", btnRead_Click);
            AddButton("PixelStart", btnPixelStart_Click);
            AddButton("DegreeStart", btnDegreeStart_Click);
            btnLAutoData = AddButton("LAutoData", btnLAutoData_Click);
            btnRAutoData = AddButton("RAutoData", btnRAutoData_Click);
            AddButton("LSendABC", btnLSendABC_Click);
            AddButton("RSendABC", btnRSendABC_Click);
            AddButton("SaveNow", btnSaveNow_Click);
            AddButton("Close", btnClose_Click);
            col++;
            row = 0;
            txtLCnPixel = AddParam("LCnPixel", btnLCnPixel_Click, "0");
            txtLMk = AddParam("LMk", btnLMk_Click, "0");
            txtLPk = AddParam("LPk", btnLPk_Click, "0");
            txtLMa = AddParam("LMa", btnLMa_Click, "0");
            txtLMb = AddParam("LMb", btnLMb_Click, "0");
            txtLMc = AddParam("LMc", btnLMc_Click, "0");
            txtLPa = AddParam("LPa", btnLPa_Click, "0");
            txtLPb = AddParam("LPb", btnLPb_Click, "0");
            txtLPc = AddParam("LPc", btnLPc_Click, "0");
            txtLMG6 = AddParam("LMG6", btnLMG6_Click, "0");
            txtLMG5 = AddParam("LMG5", btnLMG5_Click, "0");
            txtLMG4 = AddParam("LMG4", btnLMG4_Click, "0");
            txtLMG3 = AddParam("LMG3", btnLMG3_Click, "0");
            txtLMG2 = AddParam("LMG2", btnLMG2_Click, "0");
            txtLMG1 = AddParam("LMG1", btnLMG1_Click, "0");
            txtLPG6 = AddParam("LPG6", btnLPG6_Click, "0");
            txtLPG5 = AddParam("LPG5", btnLPG5_Click, "0");
            txtLPG4 = AddParam("LPG4", btnLPG4_Click, "0");
            txtLPG3 = AddParam("LPG3", btnLPG3_Click, "0");
            txtLPG2 = AddParam("LPG2", btnLPG2_Click, "0");
            txtLPG1 = AddParam("LPG1", btnLPG1_Click, "0");
            txtLUserCorner = AddParam("LUserCorner", btnLUserCorner_Click, "0");
            txtLUserMK = AddParam("LUserMK", btnLUserMK_Click, "0");
            txtLUserPK = AddParam("LUserPK", btnLUserPK_Click, "0");
            txtLLensPixel = AddParam("LLensPixel", btnLLensPixel_Click, "0");
            txtLLensPixelBasis = AddParam("LLensPixelBasis", btnLLensPixelBasis_Click, "0");
            txtLFocusRatio = AddParam("LFocusRatio", btnLFocusRatio_Click, "0");
            txtLShiftAngle = AddParam("LShiftAngle", btnLShiftAngle_Click, "0");
            AddButton("LShiftPixel", btnLShiftPixel_Click);
            col++;
            row = 0;
            txtRCnPixel = AddParam("RCnPixel", btnRCnPixel_Click, "0");
            txtRMk = AddParam("RMk", btnRMk_Click, "0");
            txtRPk = AddParam("RPk", btnRPk_Click, "0");
            txtRMa = AddParam("RMa", btnRMa_Click, "0");
            txtRMb = AddParam("RMb", btnRMb_Click, "0");
            txtRMc = AddParam("RMc", btnRMc_Click, "0");
            txtRPa = AddParam("RPa", btnRPa_Click, "0");
            txtRPb = AddParam("RPb", btnRPb_Click, "0");
            txtRPc = AddParam("RPc", btnRPc_Click, "0");
            txtRMG6 = AddParam("RMG6", btnRMG6_Click, "0");
            txtRMG5 = AddParam("RMG5", btnRMG5_Click, "0");
            txtRMG4 = AddParam("RMG4", btnRMG4_Click, "0");
            txtRMG3 = AddParam("RMG3", btnRMG3_Click, "0");
            txtRMG2 = AddParam("RMG2", btnRMG2_Click, "0");
            txtRMG1 = AddParam("RMG1", btnRMG1_Click, "0");
            txtRPG6 = AddParam("RPG6", btnRPG6_Click, "0");
            txtRPG5 = AddParam("RPG5", btnRPG5_Click, "0");
            txtRPG4 = AddParam("RPG4", btnRPG4_Click, "0");
            txtRPG3 = AddParam("RPG3", btnRPG3_Click, "0");
            txtRPG2 = AddParam("RPG2", btnRPG2_Click, "0");
            txtRPG1 = AddParam("RPG1", btnRPG1_Click, "0");
            txtRUserCorner = AddParam("RUserCorner", btnRUserCorner_Click, "0");
            txtRUserMK = AddParam("RUserMK", btnRUserMK_Click, "0");
            txtRUserPK = AddParam("RUserPK", btnRUserPK_Click, "0");
            txtRLensPixel = AddParam("RLensPixel", btnRLensPixel_Click, "0");
            txtRLensPixelBasis = AddParam("RLensPixelBasis", btnRLensPixelBasis_Click, "0");
            txtRFocusRatio = AddParam("RFocusRatio", btnRFocusRatio_Click, "0");
            txtRShiftAngle = AddParam("RShiftAngle", btnRShiftAngle_Click, "0");
            AddButton("RShiftPixel", btnRShiftPixel_Click);
            col++;
            row = 0;
            txtLP1 = AddParam("LP1", null, "0");
            txtLP2 = AddParam("LP2", null, "0");
            txtLComputerAngle = AddParam("LComputerAngle", null, "");
            txtLComputerAngle6 = AddParam("LComputerAngle6", null, "");
            txtLFocusAngleCom = AddParam("LFocusAngleCom", null, "");
            txtLFocusAngleShift = AddParam("LFocusAngleShift", null, "");
            txtLAfterShiftAngle = AddParam("LAfterShiftAngle", null, "");
            txtLFA = AddParam("LFA", null, "");
            txtLFA_Shift = AddParam("LFA_Shift", null, "");
            txtRP1 = AddParam("RP1", null, "0");
            txtRP2 = AddParam("RP2", null, "0");
            txtRComputerAngle = AddParam("RComputerAngle", null, "");
            txtRComputerAngle6 = AddParam("RComputerAngle6", null, "");
            txtRFocusAngleCom = AddParam("RFocusAngleCom", null, "");
            txtRFocusAngleShift = AddParam("RFocusAngleShift", null, "");
            txtRAfterShiftAngle = AddParam("RAfterShiftAngle", null, "");
            txtRFA = AddParam("RFA", null, "");
            txtRFA_Shift = AddParam("RFA_Shift", null, "");
            AddButton("LGraph", delegate { ShowGraph("Left", false); });
            AddButton("RGraph", delegate { ShowGraph("Right", false); });
            AddButton("LGraph6", delegate { ShowGraph("Left", true); });
            AddButton("RGraph6", delegate { ShowGraph("Right", true); });
            txtMM.Click += new EventHandler(txtMM_Click);
            txtMMInc.Click += new EventHandler(txtMMInc_Click);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Location = new Point(6, 30 * 24 + 6);
            this.dataGridView1.Size = new Size(780, 140);
            this.dataGridView1.ColumnCount = 4;
            this.dataGridView1.Columns[0].HeaderText = "Camera";
            this.dataGridView1.Columns[1].HeaderText = "MM";
            this.dataGridView1.Columns[2].HeaderText = "Left Pixel";
            this.dataGridView1.Columns[3].HeaderText = "Right Pixel";
            this.dataGridView1.KeyDown += new KeyEventHandler(this.dataGridView1_KeyDown);
            this.Controls.Add(this.dataGridView1);
            this.timer1.Interval = 100;
            this.timer1.Enabled = true;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(795, 880);
            this.Name = "OLDfrmDistortion2";
            this.Text = "Distortion";
            this.Load += new EventHandler(this.frmDistortion2_Load);
            this.FormClosed += new FormClosedEventHandler(this.OLDfrmDistortion2_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
