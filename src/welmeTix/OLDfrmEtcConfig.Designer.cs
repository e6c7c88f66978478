using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace welmeTix
{
    public partial class OLDfrmEtcConfig : OLDfrmV2Screen
    {
        private System.ComponentModel.IContainer components = null;
        private SaveFileDialog saveFileDialog1;
        private TextBox txt2TouchMode, txtAxis_K0, txtAxis_K1, txtAxis_K2, txtAxis_K3, txtAxis_P0, txtAxis_P1, txtAxis_P2, txtAxis_P3, txtBSpace, txtBuzzer, txtBuzzerKey, txtBuzzerKeyNum, txtCalMode, txtCalibrationKey, txtCalibrationKeyNum, txtDavg, txtDeviceMode, txtDistortionState, txtDoubleClickArea, txtDoubleClickTime, txtFilterAuto, txtFilterManualValue, txtFilterUse, txtFirmVerLeft, txtFirmVerMain, txtFirmVerRight, txtForcedDelay, txtHHHSize, txtHSize, txtLCnPixel, txtLCt, txtLED, txtLEDFocusDistance, txtLEDFocusEnable, txtLFocusRatio, txtLGn, txtLLensPixel, txtLLensPixelBasis, txtLMG1, txtLMG2, txtLMG3, txtLMG4, txtLMG5, txtLMG6, txtLMX1, txtLMX2, txtLMX3, txtLMax, txtLMin, txtLMk, txtLNs, txtLPG1, txtLPG2, txtLPG3, txtLPG4, txtLPG5, txtLPG6, txtLPX1, txtLPX2, txtLPX3, txtLPk, txtLShiftAngle, txtLShiftPixel, txtLSpace, txtLUserCorner, txtLUserMD, txtLUserMK, txtLUserPD, txtLUserPK, txtOffTime, txtOnTime, txtPixel, txtPuckSize, txtRCnPixel, txtRCt, txtRFocusRatio, txtRGn, txtRLensPixel, txtRLensPixelBasis, txtRMG1, txtRMG2, txtRMG3, txtRMG4, txtRMG5, txtRMG6, txtRMX1, txtRMX2, txtRMX3, txtRMax, txtRMin, txtRMk, txtRNs, txtRPG1, txtRPG2, txtRPG3, txtRPG4, txtRPG5, txtRPG6, txtRPX1, txtRPX2, txtRPX3, txtRPk, txtRShiftAngle, txtRShiftPixel, txtRSpace, txtRUserCorner, txtRUserMD, txtRUserMK, txtRUserPD, txtRUserPK, txtRightClickArea, txtRightClickTime, txtScreenCenterX, txtScreenCenterY, txtScreenRatioX, txtScreenRatioY, txtSerial, txtSerialNumber, txtTSpace, txtTouchSize, txtTouchSizeOK, txtUSB, txtVSize, txtWheel, txtWheelKey, txtWheelKeyNum, txtWheelSpeed;
        private ushort mHSize, mVSize, mPuckSize, mOnTime, mOffTime, mLMin, mLMax, mRMin, mRMax, mLSpace, mRSpace, mBSpace, mTSpace, mLCt, mLNs, mLGn, mRCt, mRNs, mRGn, mWheelKey, mWheelKeyNum, mCalibrationKey, mCalibrationKeyNum, mBuzzerKey, mBuzzerKeyNum, mHHHSize, mRightClickTime, mWheelSpeed, mDistortionState, mDoubleClickTime, mTouchSize, mTouchSizeCheckOK, mCalMode, mPixel, mFocusEnable, mFocusDistance, m2TouchMode, mForcedDelay, mDeviceMode;
        private bool mSerial, mUSB, mBuzzer, mLED, mFilterUse, mFilterAuto, mWheel;
        private float mLCnPixel, mLMX3, mLMX2, mLMX1, mLPX3, mLPX2, mLPX1, mRCnPixel, mRMX3, mRMX2, mRMX1, mRPX3, mRPX2, mRPX1, mScreenCenterX, mScreenCenterY, mScreenRatioX, mScreenRatioY, mLMk, mLPk, mRMk, mRPk, mRightClickArea, mLeftUserCorner, mLeftUserMK, mLeftUserPK, mRightUserCorner, mRightUserMK, mRightUserPK, mFilterManualValue, mLeftUserMD, mLeftUserPD, mRightUserMD, mRightUserPD, mDoubleClickArea, mLMG6, mLMG5, mLMG4, mLMG3, mLMG2, mLMG1, mLPG6, mLPG5, mLPG4, mLPG3, mLPG2, mLPG1, mRMG6, mRMG5, mRMG4, mRMG3, mRMG2, mRMG1, mRPG6, mRPG5, mRPG4, mRPG3, mRPG2, mRPG1, mDavg, mAxis_K0, mAxis_K1, mAxis_K2, mAxis_K3, mAxis_P0, mAxis_P1, mAxis_P2, mAxis_P3, mLFocusRatio, mRFocusRatio, mLLensPixel, mRLensPixel, mLLensPixelBasis, mRLensPixelBasis, mLShiftAngle, mRShiftAngle, mLShiftPixel, mRShiftPixel;
        private uint mSerialNumber, mFirmVerMain, mFirmVerLeft, mFirmVerRight;

        private void btnDavg_Click(object sender, EventArgs e)
        {
            SendSingleText(txtDavg, ref mDavg, 0x40);
        }

        private void btnAxis_K0_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_K0, ref mAxis_K0, 0x41);
        }

        private void btnAxis_K1_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_K1, ref mAxis_K1, 0x42);
        }

        private void btnAxis_K2_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_K2, ref mAxis_K2, 0x43);
        }

        private void btnAxis_K3_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_K3, ref mAxis_K3, 0x44);
        }

        private void btnAxis_P0_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_P0, ref mAxis_P0, 0x45);
        }

        private void btnAxis_P1_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_P1, ref mAxis_P1, 0x46);
        }

        private void btnAxis_P2_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_P2, ref mAxis_P2, 0x47);
        }

        private void btnAxis_P3_Click(object sender, EventArgs e)
        {
            SendSingleText(txtAxis_P3, ref mAxis_P3, 0x48);
        }

        private void btnCalMode_Click(object sender, EventArgs e)
        {
            SendUInt16Text(txtCalMode, ref mCalMode, 0x49);
        }

        private void btnPixel_Click(object sender, EventArgs e)
        {
            SendUInt16Text(txtPixel, ref mPixel, 0xA0);
        }

        private void btnLFocusRatio_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLFocusRatio, ref mLFocusRatio, 244);
        }

        private void btnRFocusRatio_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRFocusRatio, ref mRFocusRatio, 245);
        }

        private void btnLEDFocusEnable_Click(object sender, EventArgs e)
        {
            SendUInt16Text(txtLEDFocusEnable, ref mFocusEnable, 124);
        }

        private void btnLEDFocusDistance_Click(object sender, EventArgs e)
        {
            SendUInt16Text(txtLEDFocusDistance, ref mFocusDistance, 125);
        }

        private void btn2TouchMode_Click(object sender, EventArgs e)
        {
            SendUInt16Text(txt2TouchMode, ref m2TouchMode, 0x4A);
        }

        private void btnLLensPixel_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLLensPixel, ref mLLensPixel, 246);
        }

        private void btnRLensPixel_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRLensPixel, ref mRLensPixel, 247);
        }

        private void btnForcedDelay_Click(object sender, EventArgs e)
        {
            SendUInt16Text(txtForcedDelay, ref mForcedDelay, 0x4B);
        }

        private void btnLLensPixelBasis_Click(object sender, EventArgs e)
        {
            SendSingleText(txtLLensPixelBasis, ref mLLensPixelBasis, 250);
        }

        private void btnRLensPixelBasis_Click(object sender, EventArgs e)
        {
            SendSingleText(txtRLensPixelBasis, ref mRLensPixelBasis, 251);
        }

        /// <summary>Takes a reply of the V2 device into its m* field and text box (called on the port's thread).</summary>
        public void DataReceived(byte[] report)
        {
            switch (report[2])
            {
                case 0xa1: mHSize = hgV2Report.ToUInt16(report); SetTextInvoke(txtHSize, mHSize.ToString(), Color.Black); break;
                case 0xa2: mVSize = hgV2Report.ToUInt16(report); SetTextInvoke(txtVSize, mVSize.ToString(), Color.Black); break;
                case 0xa3: mPuckSize = hgV2Report.ToUInt16(report); SetTextInvoke(txtPuckSize, mPuckSize.ToString(), Color.Black); break;
                case 0xa4: mOnTime = hgV2Report.ToUInt16(report); SetTextInvoke(txtOnTime, mOnTime.ToString(), Color.Black); break;
                case 0xa5: mOffTime = hgV2Report.ToUInt16(report); SetTextInvoke(txtOffTime, mOffTime.ToString(), Color.Black); break;
                case 0xa6: mSerial = hgV2Report.ToBoolean(report); SetTextInvoke(txtSerial, mSerial ? "ON" : "OFF", Color.Black); break;
                case 0xa7: mUSB = hgV2Report.ToBoolean(report); SetTextInvoke(txtUSB, mUSB ? "ON" : "OFF", Color.Black); break;
                case 0xa8: mBuzzer = hgV2Report.ToBoolean(report); SetTextInvoke(txtBuzzer, mBuzzer ? "ON" : "OFF", Color.Black); break;
                case 0xa9: mLED = hgV2Report.ToBoolean(report); SetTextInvoke(txtLED, mLED ? "ON" : "OFF", Color.Black); break;
                case 0xb0: mLMin = hgV2Report.ToUInt16(report); SetTextInvoke(txtLMin, mLMin.ToString(), Color.Black); break;
                case 0xb1: mLMax = hgV2Report.ToUInt16(report); SetTextInvoke(txtLMax, mLMax.ToString(), Color.Black); break;
                case 0xb2: mLCnPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtLCnPixel, mLCnPixel.ToString(), Color.Black); break;
                case 0xb3: mLMX3 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMX3, mLMX3.ToString(), Color.Black); break;
                case 0xb4: mLMX2 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMX2, mLMX2.ToString(), Color.Black); break;
                case 0xb5: mLMX1 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMX1, mLMX1.ToString(), Color.Black); break;
                case 0xb6: mLPX3 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPX3, mLPX3.ToString(), Color.Black); break;
                case 0xb7: mLPX2 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPX2, mLPX2.ToString(), Color.Black); break;
                case 0xb8: mLPX1 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPX1, mLPX1.ToString(), Color.Black); break;
                case 0xc0: mRMin = hgV2Report.ToUInt16(report); SetTextInvoke(txtRMin, mRMin.ToString(), Color.Black); break;
                case 0xc1: mRMax = hgV2Report.ToUInt16(report); SetTextInvoke(txtRMax, mRMax.ToString(), Color.Black); break;
                case 0xc2: mRCnPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtRCnPixel, mRCnPixel.ToString(), Color.Black); break;
                case 0xc3: mRMX3 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMX3, mRMX3.ToString(), Color.Black); break;
                case 0xc4: mRMX2 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMX2, mRMX2.ToString(), Color.Black); break;
                case 0xc5: mRMX1 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMX1, mRMX1.ToString(), Color.Black); break;
                case 0xc6: mRPX3 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPX3, mRPX3.ToString(), Color.Black); break;
                case 0xc7: mRPX2 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPX2, mRPX2.ToString(), Color.Black); break;
                case 0xc8: mRPX1 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPX1, mRPX1.ToString(), Color.Black); break;
                case 0xab: mLSpace = hgV2Report.ToUInt16(report); SetTextInvoke(txtLSpace, mLSpace.ToString(), Color.Black); break;
                case 0xac: mRSpace = hgV2Report.ToUInt16(report); SetTextInvoke(txtRSpace, mRSpace.ToString(), Color.Black); break;
                case 0xad: mBSpace = hgV2Report.ToUInt16(report); SetTextInvoke(txtBSpace, mBSpace.ToString(), Color.Black); break;
                case 0xae: mTSpace = hgV2Report.ToUInt16(report); SetTextInvoke(txtTSpace, mTSpace.ToString(), Color.Black); break;
                case 0xb9: mLCt = hgV2Report.ToUInt16(report); SetTextInvoke(txtLCt, mLCt.ToString(), Color.Black); break;
                case 0xba: mLNs = hgV2Report.ToUInt16(report); SetTextInvoke(txtLNs, mLNs.ToString(), Color.Black); break;
                case 0xbb: mLGn = hgV2Report.ToUInt16(report); SetTextInvoke(txtLGn, mLGn.ToString(), Color.Black); break;
                case 0xc9: mRCt = hgV2Report.ToUInt16(report); SetTextInvoke(txtRCt, mRCt.ToString(), Color.Black); break;
                case 0xca: mRNs = hgV2Report.ToUInt16(report); SetTextInvoke(txtRNs, mRNs.ToString(), Color.Black); break;
                case 0xcb: mRGn = hgV2Report.ToUInt16(report); SetTextInvoke(txtRGn, mRGn.ToString(), Color.Black); break;
                case 0x80: mScreenCenterX = hgV2Report.ToSingle(report); SetTextInvoke(txtScreenCenterX, mScreenCenterX.ToString(), Color.Black); break;
                case 0x81: mScreenCenterY = hgV2Report.ToSingle(report); SetTextInvoke(txtScreenCenterY, mScreenCenterY.ToString(), Color.Black); break;
                case 0x82: mScreenRatioX = hgV2Report.ToSingle(report); SetTextInvoke(txtScreenRatioX, mScreenRatioX.ToString(), Color.Black); break;
                case 0x83: mScreenRatioY = hgV2Report.ToSingle(report); SetTextInvoke(txtScreenRatioY, mScreenRatioY.ToString(), Color.Black); break;
                case 0x86: mWheelKey = hgV2Report.ToUInt16(report); SetTextInvoke(txtWheelKey, mWheelKey.ToString(), Color.Black); break;
                case 0x87: mWheelKeyNum = hgV2Report.ToUInt16(report); SetTextInvoke(txtWheelKeyNum, mWheelKeyNum.ToString(), Color.Black); break;
                case 0x84: mCalibrationKey = hgV2Report.ToUInt16(report); SetTextInvoke(txtCalibrationKey, mCalibrationKey.ToString(), Color.Black); break;
                case 0x85: mCalibrationKeyNum = hgV2Report.ToUInt16(report); SetTextInvoke(txtCalibrationKeyNum, mCalibrationKeyNum.ToString(), Color.Black); break;
                case 0x8a: mBuzzerKey = hgV2Report.ToUInt16(report); SetTextInvoke(txtBuzzerKey, mBuzzerKey.ToString(), Color.Black); break;
                case 0x8b: mBuzzerKeyNum = hgV2Report.ToUInt16(report); SetTextInvoke(txtBuzzerKeyNum, mBuzzerKeyNum.ToString(), Color.Black); break;
                case 0x89: mSerialNumber = hgV2Report.ToUInt32(report); SetTextInvoke(txtSerialNumber, mSerialNumber.ToString(), Color.Black); break;
                case 0x8C: mFirmVerMain = hgV2Report.ToUInt32(report); SetTextInvoke(txtFirmVerMain, mFirmVerMain.ToString(), Color.Black); break;
                case 0x8D: mFirmVerLeft = hgV2Report.ToUInt32(report); SetTextInvoke(txtFirmVerLeft, mFirmVerLeft.ToString(), Color.Black); break;
                case 0x8E: mFirmVerRight = hgV2Report.ToUInt32(report); SetTextInvoke(txtFirmVerRight, mFirmVerRight.ToString(), Color.Black); break;
                case 0xbc: mLMk = hgV2Report.ToSingle(report); SetTextInvoke(txtLMk, mLMk.ToString(), Color.Black); break;
                case 0xbd: mLPk = hgV2Report.ToSingle(report); SetTextInvoke(txtLPk, mLPk.ToString(), Color.Black); break;
                case 0xcc: mRMk = hgV2Report.ToSingle(report); SetTextInvoke(txtRMk, mRMk.ToString(), Color.Black); break;
                case 0xcd: mRPk = hgV2Report.ToSingle(report); SetTextInvoke(txtRPk, mRPk.ToString(), Color.Black); break;
                case 0x73: mHHHSize = hgV2Report.ToUInt16(report); SetTextInvoke(txtHHHSize, mHHHSize.ToString(), Color.Black); break;
                case 0x70: mRightClickArea = hgV2Report.ToSingle(report); SetTextInvoke(txtRightClickArea, mRightClickArea.ToString(), Color.Black); break;
                case 0x71: mRightClickTime = hgV2Report.ToUInt16(report); SetTextInvoke(txtRightClickTime, mRightClickTime.ToString(), Color.Black); break;
                case 0x72: mWheelSpeed = hgV2Report.ToUInt16(report); SetTextInvoke(txtWheelSpeed, mWheelSpeed.ToString(), Color.Black); break;
                case 0x77: mDistortionState = hgV2Report.ToUInt16(report); SetTextInvoke(txtDistortionState, mDistortionState.ToString(), Color.Black); break;
                case 0xD0: mLeftUserCorner = hgV2Report.ToSingle(report); SetTextInvoke(txtLUserCorner, mLeftUserCorner.ToString(), Color.Black); break;
                case 0xD1: mLeftUserMK = hgV2Report.ToSingle(report); SetTextInvoke(txtLUserMK, mLeftUserMK.ToString(), Color.Black); break;
                case 0xD2: mLeftUserPK = hgV2Report.ToSingle(report); SetTextInvoke(txtLUserPK, mLeftUserPK.ToString(), Color.Black); break;
                case 0xE0: mRightUserCorner = hgV2Report.ToSingle(report); SetTextInvoke(txtRUserCorner, mRightUserCorner.ToString(), Color.Black); break;
                case 0xE1: mRightUserMK = hgV2Report.ToSingle(report); SetTextInvoke(txtRUserMK, mRightUserMK.ToString(), Color.Black); break;
                case 0xE2: mRightUserPK = hgV2Report.ToSingle(report); SetTextInvoke(txtRUserPK, mRightUserPK.ToString(), Color.Black); break;
                case 0x74: mFilterUse = hgV2Report.ToBoolean(report); SetTextInvoke(txtFilterUse, mFilterUse ? "ON" : "OFF", Color.Black); break;
                case 0x75: mFilterAuto = hgV2Report.ToBoolean(report); SetTextInvoke(txtFilterAuto, mFilterAuto ? "자동" : "수동", Color.Black); break;
                case 0x76: mFilterManualValue = hgV2Report.ToSingle(report); SetTextInvoke(txtFilterManualValue, mFilterManualValue.ToString(), Color.Black); break;
                case 211: mLeftUserMD = hgV2Report.ToSingle(report); SetTextInvoke(txtLUserMD, mLeftUserMD.ToString(), Color.Black); break;
                case 212: mLeftUserPD = hgV2Report.ToSingle(report); SetTextInvoke(txtLUserPD, mLeftUserPD.ToString(), Color.Black); break;
                case 227: mRightUserMD = hgV2Report.ToSingle(report); SetTextInvoke(txtRUserMD, mRightUserMD.ToString(), Color.Black); break;
                case 228: mRightUserPD = hgV2Report.ToSingle(report); SetTextInvoke(txtRUserPD, mRightUserPD.ToString(), Color.Black); break;
                case 120: mDoubleClickArea = hgV2Report.ToSingle(report); SetTextInvoke(txtDoubleClickArea, mDoubleClickArea.ToString(), Color.Black); break;
                case 121: mDoubleClickTime = hgV2Report.ToUInt16(report); SetTextInvoke(txtDoubleClickTime, mDoubleClickTime.ToString(), Color.Black); break;
                case 213: mLMG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG6, mLMG6.ToString(), Color.Black); break;
                case 214: mLMG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG5, mLMG5.ToString(), Color.Black); break;
                case 215: mLMG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG4, mLMG4.ToString(), Color.Black); break;
                case 216: mLMG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG3, mLMG3.ToString(), Color.Black); break;
                case 217: mLMG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG2, mLMG2.ToString(), Color.Black); break;
                case 218: mLMG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtLMG1, mLMG1.ToString(), Color.Black); break;
                case 219: mLPG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG6, mLPG6.ToString(), Color.Black); break;
                case 220: mLPG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG5, mLPG5.ToString(), Color.Black); break;
                case 221: mLPG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG4, mLPG4.ToString(), Color.Black); break;
                case 222: mLPG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG3, mLPG3.ToString(), Color.Black); break;
                case 223: mLPG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG2, mLPG2.ToString(), Color.Black); break;
                case 240: mLPG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtLPG1, mLPG1.ToString(), Color.Black); break;
                case 229: mRMG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG6, mRMG6.ToString(), Color.Black); break;
                case 230: mRMG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG5, mRMG5.ToString(), Color.Black); break;
                case 231: mRMG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG4, mRMG4.ToString(), Color.Black); break;
                case 232: mRMG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG3, mRMG3.ToString(), Color.Black); break;
                case 233: mRMG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG2, mRMG2.ToString(), Color.Black); break;
                case 234: mRMG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtRMG1, mRMG1.ToString(), Color.Black); break;
                case 235: mRPG6 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG6, mRPG6.ToString(), Color.Black); break;
                case 236: mRPG5 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG5, mRPG5.ToString(), Color.Black); break;
                case 237: mRPG4 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG4, mRPG4.ToString(), Color.Black); break;
                case 238: mRPG3 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG3, mRPG3.ToString(), Color.Black); break;
                case 239: mRPG2 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG2, mRPG2.ToString(), Color.Black); break;
                case 241: mRPG1 = hgV2Report.ToSingle(report); SetTextInvoke(txtRPG1, mRPG1.ToString(), Color.Black); break;
                case 122: mTouchSize = hgV2Report.ToUInt16(report); SetTextInvoke(txtTouchSize, mTouchSize.ToString(), Color.Black); break;
                case 123: mTouchSizeCheckOK = hgV2Report.ToUInt16(report); SetTextInvoke(txtTouchSizeOK, mTouchSizeCheckOK.ToString(), Color.Black); break;
                case 0x40: mDavg = hgV2Report.ToSingle(report); SetTextInvoke(txtDavg, mDavg.ToString(), Color.Black); break;
                case 0x41: mAxis_K0 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_K0, mAxis_K0.ToString(), Color.Black); break;
                case 0x42: mAxis_K1 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_K1, mAxis_K1.ToString(), Color.Black); break;
                case 0x43: mAxis_K2 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_K2, mAxis_K2.ToString(), Color.Black); break;
                case 0x44: mAxis_K3 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_K3, mAxis_K3.ToString(), Color.Black); break;
                case 0x45: mAxis_P0 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_P0, mAxis_P0.ToString(), Color.Black); break;
                case 0x46: mAxis_P1 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_P1, mAxis_P1.ToString(), Color.Black); break;
                case 0x47: mAxis_P2 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_P2, mAxis_P2.ToString(), Color.Black); break;
                case 0x48: mAxis_P3 = hgV2Report.ToSingle(report); SetTextInvoke(txtAxis_P3, mAxis_P3.ToString(), Color.Black); break;
                case 0x49: mCalMode = hgV2Report.ToUInt16(report); SetTextInvoke(txtCalMode, mCalMode.ToString(), Color.Black); break;
                case 0xA0: mPixel = hgV2Report.ToUInt16(report); SetTextInvoke(txtPixel, mPixel.ToString(), Color.Black); break;
                case 244: mLFocusRatio = hgV2Report.ToSingle(report); SetTextInvoke(txtLFocusRatio, mLFocusRatio.ToString(), Color.Black); break;
                case 245: mRFocusRatio = hgV2Report.ToSingle(report); SetTextInvoke(txtRFocusRatio, mRFocusRatio.ToString(), Color.Black); break;
                case 124: mFocusEnable = hgV2Report.ToUInt16(report); SetTextInvoke(txtLEDFocusEnable, mFocusEnable.ToString(), Color.Black); break;
                case 125: mFocusDistance = hgV2Report.ToUInt16(report); SetTextInvoke(txtLEDFocusDistance, mFocusDistance.ToString(), Color.Black); break;
                case 0x4A: m2TouchMode = hgV2Report.ToUInt16(report); SetTextInvoke(txt2TouchMode, m2TouchMode.ToString(), Color.Black); break;
                case 246: mLLensPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtLLensPixel, mLLensPixel.ToString(), Color.Black); break;
                case 247: mRLensPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtRLensPixel, mRLensPixel.ToString(), Color.Black); break;
                case 0x4B: mForcedDelay = hgV2Report.ToUInt16(report); SetTextInvoke(txtForcedDelay, mForcedDelay.ToString(), Color.Black); break;
                case 250: mLLensPixelBasis = hgV2Report.ToSingle(report); SetTextInvoke(txtLLensPixelBasis, mLLensPixelBasis.ToString(), Color.Black); break;
                case 251: mRLensPixelBasis = hgV2Report.ToSingle(report); SetTextInvoke(txtRLensPixelBasis, mRLensPixelBasis.ToString(), Color.Black); break;
                case 136: mWheel = hgV2Report.ToBoolean(report); SetTextInvoke(txtWheel, mWheel ? "ON" : "OFF", Color.Black); break;
                case 0x4C: mDeviceMode = hgV2Report.ToUInt16(report); SetTextInvoke(txtDeviceMode, mDeviceMode.ToString(), Color.Black); break;
                case 242: mLShiftAngle = hgV2Report.ToSingle(report); SetTextInvoke(txtLShiftAngle, mLShiftAngle.ToString(), Color.Black); break;
                case 243: mRShiftAngle = hgV2Report.ToSingle(report); SetTextInvoke(txtRShiftAngle, mRShiftAngle.ToString(), Color.Black); break;
                case 248: mLShiftPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtLShiftPixel, mLShiftPixel.ToString(), Color.Black); break;
                case 249: mRShiftPixel = hgV2Report.ToSingle(report); SetTextInvoke(txtRShiftPixel, mRShiftPixel.ToString(), Color.Black); break;
            }
        }

        static readonly byte[] ReadIds = { 0xa1, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xb0, 0xb1, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xc0, 0xc1, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xab, 0xac, 0xad, 0xae, 0xb9, 0xba, 0xbb, 0xc9, 0xca, 0xcb, 0x80, 0x81, 0x82, 0x83, 0x86, 0x87, 0x84, 0x85, 0x8a, 0x8b, 0x89, 0x8C, 0x8D, 0x8E, 0xbc, 0xbd, 0xcc, 0xcd, 0x73, 0x70, 0x71, 0x72, 0x77, 0xD0, 0xD1, 0xD2, 0xE0, 0xE1, 0xE2, 0x74, 0x75, 0x76, 211, 212, 227, 228, 120, 121, 213, 214, 215, 216, 217, 218, 219, 220, 221, 222, 223, 240, 229, 230, 231, 232, 233, 234, 235, 236, 237, 238, 239, 241, 122, 123, 0x40, 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0xA0, 244, 245, 124, 125, 0x4A, 246, 247, 0x4B, 250, 251, 136, 0x4C, 242, 243, 248, 249 };
        public OLDfrmEtcConfig(OLDfrmMain p)
        {
            InitializeComponent();
            pFrmMain = p;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Asks the device for every value on this screen; the replies fill the boxes.</summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            foreach (byte id in ReadIds)
                RequestData(id);
        }

        /// <summary>
        /// Sets one key in one section of an INI file, as kernel32's WritePrivateProfileString does
        /// (which Mono does not have): the file and the section are made when missing, other keys stay.
        /// </summary>
        private static void WritePrivateProfileString(string section, string key, string value, string file)
        {
            List<string> lines = File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
            int at = lines.IndexOf("[" + section + "]");
            if (at < 0)
            {
                lines.Add("[" + section + "]");
                at = lines.Count - 1;
            }
            int end = at + 1;
            while (end < lines.Count && !lines[end].StartsWith("[") && !lines[end].StartsWith(key + "="))
                end++;
            if (end < lines.Count && lines[end].StartsWith(key + "="))
                lines[end] = key + "=" + value;
            else
                lines.Insert(end, key + "=" + value);
            File.WriteAllLines(file, lines.ToArray());
        }

        private int paramCount;

        /// <summary>One parameter: its button (none for a value that is only read) and its box.</summary>
        private TextBox AddParam(string name, EventHandler click)
        {
            int x = paramCount / 26 * 190 + 8, y = paramCount % 26 * 24 + 8;
            paramCount++;
            return AddParam(name, click, new Point(x, y), 112, 70);
        }

        private void AddButton(string name, string text, int x, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new Point(x, 640);
            button.Size = new Size(100, 30);
            button.Click += click;
            Controls.Add(button);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.saveFileDialog1 = new SaveFileDialog();
            this.SuspendLayout();
            txtPixel = AddParam("Pixel", btnPixel_Click);
            txtHSize = AddParam("HSize", btnHSize_Click);
            txtVSize = AddParam("VSize", btnVSize_Click);
            txtPuckSize = AddParam("PuckSize", btnPuckSize_Click);
            txtOnTime = AddParam("OnTime", btnOnTime_Click);
            txtOffTime = AddParam("OffTime", btnOffTime_Click);
            txtLSpace = AddParam("LSpace", btnLSpace_Click);
            txtRSpace = AddParam("RSpace", btnRSpace_Click);
            txtBSpace = AddParam("BSpace", btnBSpace_Click);
            txtTSpace = AddParam("TSpace", btnTSpace_Click);
            txtScreenCenterX = AddParam("ScreenCenterX", btnScreenCenterX_Click);
            txtScreenCenterY = AddParam("ScreenCenterY", btnScreenCenterY_Click);
            txtScreenRatioX = AddParam("ScreenRatioX", btnScreenRatioX_Click);
            txtScreenRatioY = AddParam("ScreenRatioY", btnScreenRatioY_Click);
            txtLMin = AddParam("LMin", btnLMin_Click);
            txtLMax = AddParam("LMax", btnLMax_Click);
            txtLCnPixel = AddParam("LCnPixel", btnLCnPixel_Click);
            txtLCt = AddParam("LCt", btnLCt_Click);
            txtLNs = AddParam("LNs", btnLNs_Click);
            txtLGn = AddParam("LGn", btnLGn_Click);
            txtLMX3 = AddParam("LMX3", btnLMX3_Click);
            txtLMX2 = AddParam("LMX2", btnLMX2_Click);
            txtLMX1 = AddParam("LMX1", btnLMX1_Click);
            txtLPX3 = AddParam("LPX3", btnLPX3_Click);
            txtLPX2 = AddParam("LPX2", btnLPX2_Click);
            txtLPX1 = AddParam("LPX1", btnLPX1_Click);
            txtRMin = AddParam("RMin", btnRMin_Click);
            txtRMax = AddParam("RMax", btnRMax_Click);
            txtRCnPixel = AddParam("RCnPixel", btnRCnPixel_Click);
            txtRCt = AddParam("RCt", btnRCt_Click);
            txtRNs = AddParam("RNs", btnRNs_Click);
            txtRGn = AddParam("RGn", btnRGn_Click);
            txtRMX3 = AddParam("RMX3", btnRMX3_Click);
            txtRMX2 = AddParam("RMX2", btnRMX2_Click);
            txtRMX1 = AddParam("RMX1", btnRMX1_Click);
            txtRPX3 = AddParam("RPX3", btnRPX3_Click);
            txtRPX2 = AddParam("RPX2", btnRPX2_Click);
            txtRPX1 = AddParam("RPX1", btnRPX1_Click);
            txtSerial = AddParam("Serial", btnSerial_Click);
            txtUSB = AddParam("USB", btnUSB_Click);
            txtBuzzer = AddParam("Buzzer", btnBuzzer_Click);
            txtLED = AddParam("LED", btnLED_Click);
            txtWheel = AddParam("Wheel", btnWheel_Click);
            txtCalibrationKey = AddParam("CalibrationKey", btnCalibrationKey_Click);
            txtCalibrationKeyNum = AddParam("CalibrationKeyNum", btnCalibrationKeyNum_Click);
            txtWheelKey = AddParam("WheelKey", btnWheelKey_Click);
            txtWheelKeyNum = AddParam("WheelKeyNum", btnWheelKeyNum_Click);
            txtBuzzerKey = AddParam("BuzzerKey", btnBuzzerKey_Click);
            txtBuzzerKeyNum = AddParam("BuzzerKeyNum", btnBuzzerKeyNum_Click);
            txtLMk = AddParam("LMk", btnLMk_Click);
            txtLPk = AddParam("LPk", btnLPk_Click);
            txtRMk = AddParam("RMk", btnRMk_Click);
            txtRPk = AddParam("RPk", btnRPk_Click);
            txtRightClickArea = AddParam("RightClickArea", btnRightClickArea_Click);
            txtRightClickTime = AddParam("RightClickTime", btnRightClickTime_Click);
            txtWheelSpeed = AddParam("WheelSpeed", btnWheelSpeed_Click);
            txtHHHSize = AddParam("HHHSize", btnHHHSize_Click);
            txtLUserCorner = AddParam("LUserCorner", btnLUserCorner_Click);
            txtLUserMK = AddParam("LUserMK", btnLUserMK_Click);
            txtLUserPK = AddParam("LUserPK", btnLUserPK_Click);
            txtRUserCorner = AddParam("RUserCorner", btnRUserCorner_Click);
            txtRUserMK = AddParam("RUserMK", btnRUserMK_Click);
            txtRUserPK = AddParam("RUserPK", btnRUserPK_Click);
            txtDistortionState = AddParam("DistortionState", btnDistortionState_Click);
            txtFilterAuto = AddParam("FilterAuto", btnFilterAuto_Click);
            txtFilterManualValue = AddParam("FilterManualValue", btnFilterManualValue_Click);
            txtFilterUse = AddParam("FilterUse", btnFilterUse_Click);
            txtSerialNumber = AddParam("SerialNumber", btnSerialNumber_Click);
            txtFirmVerMain = AddParam("FirmVerMain", btnFirmVerMain_Click);
            txtFirmVerLeft = AddParam("FirmVerLeft", btnFirmVerLeft_Click);
            txtFirmVerRight = AddParam("FirmVerRight", btnFirmVerRight_Click);
            txtLUserMD = AddParam("LUserMD", btnLUserMD_Click);
            txtLUserPD = AddParam("LUserPD", btnLUserPD_Click);
            txtRUserMD = AddParam("RUserMD", btnRUserMD_Click);
            txtRUserPD = AddParam("RUserPD", btnRUserPD_Click);
            txtDoubleClickArea = AddParam("DoubleClickArea", btnDoubleClickArea_Click);
            txtDoubleClickTime = AddParam("DoubleClickTime", btnDoubleClickTime_Click);
            txtLMG6 = AddParam("LMG6", btnLMG6_Click);
            txtLMG5 = AddParam("LMG5", btnLMG5_Click);
            txtLMG4 = AddParam("LMG4", btnLMG4_Click);
            txtLMG3 = AddParam("LMG3", btnLMG3_Click);
            txtLMG2 = AddParam("LMG2", btnLMG2_Click);
            txtLMG1 = AddParam("LMG1", btnLMG1_Click);
            txtLPG6 = AddParam("LPG6", btnLPG6_Click);
            txtLPG5 = AddParam("LPG5", btnLPG5_Click);
            txtLPG4 = AddParam("LPG4", btnLPG4_Click);
            txtLPG3 = AddParam("LPG3", btnLPG3_Click);
            txtLPG2 = AddParam("LPG2", btnLPG2_Click);
            txtLPG1 = AddParam("LPG1", btnLPG1_Click);
            txtRMG6 = AddParam("RMG6", btnRMG6_Click);
            txtRMG5 = AddParam("RMG5", btnRMG5_Click);
            txtRMG4 = AddParam("RMG4", btnRMG4_Click);
            txtRMG3 = AddParam("RMG3", btnRMG3_Click);
            txtRMG2 = AddParam("RMG2", btnRMG2_Click);
            txtRMG1 = AddParam("RMG1", btnRMG1_Click);
            txtRPG6 = AddParam("RPG6", btnRPG6_Click);
            txtRPG5 = AddParam("RPG5", btnRPG5_Click);
            txtRPG4 = AddParam("RPG4", btnRPG4_Click);
            txtRPG3 = AddParam("RPG3", btnRPG3_Click);
            txtRPG2 = AddParam("RPG2", btnRPG2_Click);
            txtRPG1 = AddParam("RPG1", btnRPG1_Click);
            txtTouchSize = AddParam("TouchSize", btnTouchSize_Click);
            txtTouchSizeOK = AddParam("TouchSizeOK", btnTouchSizeOK_Click);
            txtLFocusRatio = AddParam("LFocusRatio", btnLFocusRatio_Click);
            txtRFocusRatio = AddParam("RFocusRatio", btnRFocusRatio_Click);
            txtLEDFocusEnable = AddParam("LEDFocusEnable", btnLEDFocusEnable_Click);
            txtLEDFocusDistance = AddParam("LEDFocusDistance", btnLEDFocusDistance_Click);
            txt2TouchMode = AddParam("2TouchMode", btn2TouchMode_Click);
            txtLLensPixel = AddParam("LLensPixel", btnLLensPixel_Click);
            txtRLensPixel = AddParam("RLensPixel", btnRLensPixel_Click);
            txtForcedDelay = AddParam("ForcedDelay", btnForcedDelay_Click);
            txtLLensPixelBasis = AddParam("LLensPixelBasis", btnLLensPixelBasis_Click);
            txtRLensPixelBasis = AddParam("RLensPixelBasis", btnRLensPixelBasis_Click);
            txtLShiftAngle = AddParam("LShiftAngle", null);
            txtRShiftAngle = AddParam("RShiftAngle", null);
            txtLShiftPixel = AddParam("LShiftPixel", null);
            txtRShiftPixel = AddParam("RShiftPixel", null);
            txtDeviceMode = AddParam("DeviceMode", null);
            txtDavg = AddParam("Davg", btnDavg_Click);
            txtAxis_K0 = AddParam("Axis_K0", btnAxis_K0_Click);
            txtAxis_K1 = AddParam("Axis_K1", btnAxis_K1_Click);
            txtAxis_K2 = AddParam("Axis_K2", btnAxis_K2_Click);
            txtAxis_K3 = AddParam("Axis_K3", btnAxis_K3_Click);
            txtAxis_P0 = AddParam("Axis_P0", btnAxis_P0_Click);
            txtAxis_P1 = AddParam("Axis_P1", btnAxis_P1_Click);
            txtAxis_P2 = AddParam("Axis_P2", btnAxis_P2_Click);
            txtAxis_P3 = AddParam("Axis_P3", btnAxis_P3_Click);
            txtCalMode = AddParam("CalMode", btnCalMode_Click);
            AddButton("btnRead", "Read", 8, btnRead_Click);
            AddButton("btnTransmit", "Transmit", 116, btnTransmit_Click);
            AddButton("btnSave", "Save", 224, btnSave_Click);
            AddButton("btnSaveNow", "Save Now", 332, btnSaveNow_Click);
            AddButton("btnReset", "Reset", 440, btnReset_Click);
            AddButton("btnClear", "Clear", 548, btnClear_Click);
            AddButton("btnQuit", "Quit", 656, btnQuit_Click);
            AddButton("btnClose", "Close", 764, btnClose_Click);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(960, 680);
            this.Name = "OLDfrmEtcConfig";
            this.Text = "Etc Config";
            this.ResumeLayout(false);
        }
    }
}
