/*
 * Drives a form that controls four cameras' waveform streams and edits each camera's min and max
 * cut points. Flags bLT, bRT, bLB and bRB choose cameras, and bDf, bCt and bFd choose channels.
 * Click handlers set these flags and then call RequestGraph, which turns them into button colours,
 * start or stop requests on every stream item and, when exactly one camera is selected, a batch of
 * requests to that camera's module. Cut points come from automatic scans of the received DF and CT
 * samples, from dragging over pictureBox1, or from the plus and minus buttons, and MouseDown or
 * Send writes them back. Each camera pairs a stream module with a camera module (LT 229/0xF5, RT
 * 230/0xF6, RB 231/0xF7, LB 232/0xF8). Save writes every channel to a 1430-row tab-separated text
 * file, and Open reads such files into frmCameraViewGraph windows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;

namespace alneMex
{
    public partial class frmDorrovelCameraSetup : Form
    {
        /// <summary>
        /// Every flag-changing handler ends here, so this method alone pushes the current flag
        /// state to the buttons and the device. It runs in three stages: colours first, then
        /// start/stop for all twelve stream items (4 cameras × 3 channels), then the single-camera
        /// request batch or, otherwise, the disabled min/max controls.
        /// </summary>
        public void RequestGraph()
        {
            Color corLT = Color.Red;
            Color corRT = Color.Blue;
            Color corLB = Color.Violet;
            Color corRB = Color.Orange;

            // Min, Max and the three channel buttons use LightBlue when on. The four camera
            // buttons use their own colours, set from corLT to corRB above, so each camera's
            // button keeps a distinct colour.
            if (bMin)
            {
                btnMin.BackColor = Color.LightBlue; 
            }
            else
            {
                btnMin.BackColor = Color.Transparent; 
            }
            if (bMax)
            {
                btnMax.BackColor = Color.LightBlue;
            }
            else
            {
                btnMax.BackColor = Color.Transparent;
            }

            if (bLT)
            {
                btnLeftTop.BackColor = corLT;
            }
            else
            {
                btnLeftTop.BackColor = Color.Transparent;
            }
            if (bRT)
            {
                btnRightTop.BackColor = corRT;
            }
            else
            {
                btnRightTop.BackColor = Color.Transparent;
            }
            if (bLB)
            {
                btnLeftBottom.BackColor = corLB;
            }
            else
            {
                btnLeftBottom.BackColor = Color.Transparent;
            }
            if (bRB)
            {
                btnRightBottom.BackColor = corRB;
            }
            else
            {
                btnRightBottom.BackColor = Color.Transparent;
            }
            if (bDf)
            {
                btnDf.BackColor = Color.LightBlue;
            }
            else
            {
                btnDf.BackColor = Color.Transparent;
            }
            if (bCt)
            {
                btnCt.BackColor = Color.LightBlue;
            }
            else
            {
                btnCt.BackColor = Color.Transparent;
            }
            if (bFd)
            {
                btnFd.BackColor = Color.LightBlue;
            }
            else
            {
                btnFd.BackColor = Color.Transparent;
            }

            // The three items per stream are looked up again for each camera, with the same ids
            // 0x20, 0x21 and 0x22 under a different stream module, and these three locals are
            // reused for each camera.
            hgData hgDataDF;
            hgData hgDataCT;
            hgData hgDataFD;
            hgDataDF = hgUSB.FindData(229, 0x20);
            hgDataCT = hgUSB.FindData(229, 0x21);
            hgDataFD = hgUSB.FindData(229, 0x22);
            // An item is started (1) only when both its camera flag and its channel flag are set.
            // Example: bLT true, bDf true, bCt false gives 1 for DF and 0 for both CT and FD on
            // stream 229.
            if (bLT)
            {
                if (bDf)
                    hgDataDF.SendRequestStartStop(1);
                else
                    hgDataDF.SendRequestStartStop(0);
                if (bCt)
                    hgDataCT.SendRequestStartStop(1);
                else
                    hgDataCT.SendRequestStartStop(0);
                if (bFd)
                    hgDataFD.SendRequestStartStop(1);
                else
                    hgDataFD.SendRequestStartStop(0);
            }
            else
            {
                // A deselected camera gets an explicit stop on all three channels, so turning a
                // camera off also halts any stream started earlier.
                hgDataDF.SendRequestStartStop(0);
                hgDataCT.SendRequestStartStop(0);
                hgDataFD.SendRequestStartStop(0);
            }

            // Stream 230 follows the RT flag.
            hgDataDF = hgUSB.FindData(230, 0x20);
            hgDataCT = hgUSB.FindData(230, 0x21);
            hgDataFD = hgUSB.FindData(230, 0x22);
            if (bRT)
            {
                if (bDf)
                    hgDataDF.SendRequestStartStop(1);
                else
                    hgDataDF.SendRequestStartStop(0);
                if (bCt)
                    hgDataCT.SendRequestStartStop(1);
                else
                    hgDataCT.SendRequestStartStop(0);
                if (bFd)
                    hgDataFD.SendRequestStartStop(1);
                else
                    hgDataFD.SendRequestStartStop(0);
            }
            else
            {
                hgDataDF.SendRequestStartStop(0);
                hgDataCT.SendRequestStartStop(0);
                hgDataFD.SendRequestStartStop(0);
            }

            // Stream 231 follows the RB flag. Note the order: RB is handled before LB, matching
            // 231 before 232.
            hgDataDF = hgUSB.FindData(231, 0x20);
            hgDataCT = hgUSB.FindData(231, 0x21);
            hgDataFD = hgUSB.FindData(231, 0x22);
            if (bRB)
            {
                if (bDf)
                    hgDataDF.SendRequestStartStop(1);
                else
                    hgDataDF.SendRequestStartStop(0);
                if (bCt)
                    hgDataCT.SendRequestStartStop(1);
                else
                    hgDataCT.SendRequestStartStop(0);
                if (bFd)
                    hgDataFD.SendRequestStartStop(1);
                else
                    hgDataFD.SendRequestStartStop(0);
            }
            else
            {
                hgDataDF.SendRequestStartStop(0);
                hgDataCT.SendRequestStartStop(0);
                hgDataFD.SendRequestStartStop(0);
            }

            // Stream 232 follows the LB flag.
            hgDataDF = hgUSB.FindData(232, 0x20);
            hgDataCT = hgUSB.FindData(232, 0x21);
            hgDataFD = hgUSB.FindData(232, 0x22);
            if (bLB)
            {
                if (bDf)
                    hgDataDF.SendRequestStartStop(1);
                else
                    hgDataDF.SendRequestStartStop(0);
                if (bCt)
                    hgDataCT.SendRequestStartStop(1);
                else
                    hgDataCT.SendRequestStartStop(0);
                if (bFd)
                    hgDataFD.SendRequestStartStop(1);
                else
                    hgDataFD.SendRequestStartStop(0);
            }
            else
            {
                hgDataDF.SendRequestStartStop(0);
                hgDataCT.SendRequestStartStop(0);
                hgDataFD.SendRequestStartStop(0);
            }

            // The min/max controls are enabled only with exactly one camera selected, because
            // every value they edit belongs to a single camera module.
            if (CheckOnlyOneCamera())
            {
                btnMin.Enabled = true;
                btnMinMinus.Enabled = true;
                btnMinPlus.Enabled = true;

                btnMax.Enabled = true;
                btnMaxMinus.Enabled = true;
                btnMaxPlus.Enabled = true;
                // Since exactly one camera flag is true here, exactly one assignment runs. LB maps
                // to 0xF8 and RB to 0xF7, the same pairing the per-camera click handlers and
                // btnMaxCut_Click use.
                byte cameraModule = 0;
                if (bLT)
                    cameraModule = 0xF5;
                if (bRT)
                    cameraModule = 0xF6;
                if (bLB)
                    cameraModule = 0xF8;
                if (bRB)
                    cameraModule = 0xF7;
                if (cameraModule != 0x00)
                {
                    // These requests cover items 0xA0 and 0xA1 and the cut-point items 0x50 (min),
                    // 0x51 (max) and 0x52 on the selected camera module. The 0x50 and 0x51 items
                    // are the ones that MouseDown, Send and the auto scans later write.
                    hgData hgDataMin = hgUSB.FindData(cameraModule, 0xA0);
                    hgDataMin.SendRequest();
                    hgData hgDataMax = hgUSB.FindData(cameraModule, 0xA1);
                    hgDataMax.SendRequest();

                    hgData hgDataOrgMin = hgUSB.FindData(cameraModule, 0x50);
                    hgDataOrgMin.SendRequest();
                    hgData hgDataOrgMax = hgUSB.FindData(cameraModule, 0x51);
                    hgDataOrgMax.SendRequest();
                    hgData hgDataOrgCenter = hgUSB.FindData(cameraModule, 0x52);
                    hgDataOrgCenter.SendRequest();

                    // The 0x92 to 0x9d ids are requested in the order written, with 0x9b before
                    // 0x9a. The code names only 0x92 (exposure) and 0x93 (gain) elsewhere, in the
                    // save columns.
                    hgUSB.SendRequest(cameraModule, 0x92);
                    hgUSB.SendRequest(cameraModule, 0x93);

                    hgUSB.SendRequest(cameraModule, 0x94);
                    hgUSB.SendRequest(cameraModule, 0x95);
                    hgUSB.SendRequest(cameraModule, 0x96);
                    hgUSB.SendRequest(cameraModule, 0x97);
                    hgUSB.SendRequest(cameraModule, 0x98);
                    hgUSB.SendRequest(cameraModule, 0x99);

                    hgUSB.SendRequest(cameraModule, 0x9b);
                    hgUSB.SendRequest(cameraModule, 0x9a);
                    hgUSB.SendRequest(cameraModule, 0x9d);

                    // The labels take whatever Data holds when these lines run. Nothing in this
                    // method waits for the requests above to be answered.
                    SetLabelInvoke(lblMin, hgDataOrgMin.Data.ToString());
                    SetLabelInvoke(lblMax, hgDataOrgMax.Data.ToString());

                }
            }
            else
            {
                // With zero or several cameras the labels reset to "0" and all six min/max buttons
                // are disabled, so the plus/minus handlers cannot run on them.
                SetLabelInvoke(lblMin, "0");
                SetLabelInvoke(lblMax, "0");

                btnMin.Enabled = false;
                btnMinMinus.Enabled = false;
                btnMinPlus.Enabled = false;

                btnMax.Enabled = false;
                btnMaxMinus.Enabled = false;
                btnMaxPlus.Enabled = false;
            }
        }

        /// <summary>
        /// Clearing all four camera flags makes RequestGraph send a stop to all twelve stream items
        /// and disable the min/max controls. The channel flags are left as they were.
        /// </summary>
        public void btnStopAll_Click(object sender, EventArgs e)
        {
            bLT = false;
            bRT = false;
            bLB = false;
            bRB = false;

            RequestGraph();
            RequestCameraImage();
        }
        /// <summary>
        /// Finds the lowest DF sample, among samples where DF is below CT, scanning from the middle
        /// of the line toward index 1. The position is written to tmpMin only if both streams
        /// report Received.
        /// </summary>
        private void LRTB_GetMinAuto(hgData tmpDF, hgData tmpCT, hgData tmpMin, ushort tmpTotalPixel)
        {
            bool bMinDetected = false;
            byte nMinTmp = 255;
            ushort nMinPosTmp = 0;
            if ((tmpDF.Status == DataStatusType.Received) && (tmpCT.Status == DataStatusType.Received))
            {
                // The scan runs downward from index tmpTotalPixel / 2. With 1430 it covers 715
                // down to 1, and index 0 is never examined.
                for (ushort i = (ushort)((tmpTotalPixel / 2)); i >= 1; i--)
                {
                    // Samples where DF is not below CT are skipped without ending the scan.
                    if ((tmpDF.LongData[i] < tmpCT.LongData[i]))
                    {
                        // The comparison is strict, so a sample must be lower than the best so far
                        // (starting at 255) to be taken. A sample equal to 255 is never recorded.
                        if (nMinTmp > tmpDF.LongData[i])
                        {
                            nMinTmp = tmpDF.LongData[i];
                            nMinPosTmp = i;
                            bMinDetected = true;
                        }
                        else if (bMinDetected)
                        {
                            // Once a minimum is held, the first qualifying sample that is not
                            // lower ends the walk. Example: DF 40, 35, 30, 32 at 715, 714, 713,
                            // 712 (CT higher) stops at 712 and records 713.
                            break;
                        }
                    }
                }
                // Position 0 means nothing qualified, because the scan never reaches index 0. In
                // that case tmpMin keeps its old value.
                if (nMinPosTmp != 0)
                {
                    tmpMin.SetDataUser(nMinPosTmp);
                }
             }
        }
        /// <summary>
        /// Same walk and stop rule as LRTB_GetMinAuto, but moving upward from tmpTotalPixel / 2.
        /// With 1430 it covers 715 up to 1428. It also keeps the lowest qualifying DF value,
        /// starting from 255, and writes that position to tmpMax.
        /// </summary>
        private void LRTB_GetMaxAuto(hgData tmpDF, hgData tmpCT, hgData tmpMax, ushort tmpTotalPixel)
        {
            bool bMaxDetected = false;
            byte nMaxTmp = 255;
            ushort nMaxPosTmp = 0;
            if ((tmpDF.Status == DataStatusType.Received) && (tmpCT.Status == DataStatusType.Received))
            {
                for (ushort i = (ushort)((tmpTotalPixel / 2)); i <= (ushort)((tmpTotalPixel - 2)); i++)
                {
                    if ((tmpDF.LongData[i] < tmpCT.LongData[i]))
                    {
                        if (nMaxTmp > tmpDF.LongData[i])
                        {
                            nMaxTmp = tmpDF.LongData[i];
                            nMaxPosTmp = i;
                            bMaxDetected = true;
                        }
                        else if (bMaxDetected)
                        {
                            break;
                        }
                    }
                }
                if (nMaxPosTmp != 0)
                {

                    tmpMax.SetDataUser(nMaxPosTmp);
                }
            }
        }
        /// <summary>
        /// Moves the max cut point just inside the upper end of the region where DF is below CT. It
        /// searches downward within the current min..max range and writes the result back into
        /// tmpMax.
        /// </summary>
        private void LRTB_GetMaxAuto_Cut(hgData tmpDF, hgData tmpCT, hgData tmpMin, hgData tmpMax)
        {
            bool bMaxDetected = false;
            ushort nMaxPosTmp = 0;
            try
            {
                // The range comes from the current Data of the 0x50 and 0x51 items. Any exception
                // here or in the scan, including an index past LongData, is caught below and
                // leaves tmpMax unchanged.
                ushort nOutLine_Min = (ushort)tmpMin.Data;
                ushort nOutLine_Max = (ushort)tmpMax.Data;
                if ((tmpDF.Status == DataStatusType.Received) && (tmpCT.Status == DataStatusType.Received))
                {
                    // Samples at the top where DF is not below CT are passed over until the first
                    // sample with DF below CT is found.
                    for (ushort i = nOutLine_Max; i >= nOutLine_Min; i--)
                    {
                        if ((tmpDF.LongData[i] < tmpCT.LongData[i]))
                        {
                            if (!bMaxDetected)
                            {
                                bMaxDetected = true;
                            }
                        }
                        else if (bMaxDetected)
                        {
                            nMaxPosTmp = i;
                            break;
                        }
                    }
                    // The written value is two below the stop position. Example: max 900, min 100,
                    // DF below CT from 900 down to 850, DF not below at 849: 849 − 2 = 847 is
                    // written. If the run never ends inside the range, nMaxPosTmp stays 0 and
                    // nothing is written.
                    if (bMaxDetected && (nMaxPosTmp != 0))
                    {
                        nMaxPosTmp--;
                        nMaxPosTmp--;
                        tmpMax.SetDataUser(nMaxPosTmp);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// The eight per-camera Min/Max handlers share one pattern. They pass that camera's stream
        /// DF/CT items (0x20, 0x21) and its camera module's 0x50 or 0x51 item to the scan, with
        /// 1430 samples: the same count the save loop writes and the mouse scale uses.
        /// </summary>
        private void btnLTMin_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(229, 0x20);
            hgData tmpCT = hgUSB.FindData(229, 0x21);
            hgData tmpMin = hgUSB.FindData(0xF5, 0x50);
            LRTB_GetMinAuto(tmpDF, tmpCT, tmpMin, nTotalPixel);
        }

        private void btnLTMax_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(229, 0x20);
            hgData tmpCT = hgUSB.FindData(229, 0x21);
            hgData tmpMax = hgUSB.FindData(0xF5, 0x51);
            LRTB_GetMaxAuto(tmpDF, tmpCT, tmpMax, nTotalPixel);
        }

        private void btnRTMin_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(230, 0x20);
            hgData tmpCT = hgUSB.FindData(230, 0x21);
            hgData tmpMin = hgUSB.FindData(0xF6, 0x50);
            LRTB_GetMinAuto(tmpDF, tmpCT, tmpMin, nTotalPixel);
        }

        private void btnRTMax_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(230, 0x20);
            hgData tmpCT = hgUSB.FindData(230, 0x21);
            hgData tmpMax = hgUSB.FindData(0xF6, 0x51);
            LRTB_GetMaxAuto(tmpDF, tmpCT, tmpMax, nTotalPixel);
        }

        private void btnRBMin_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(231, 0x20);
            hgData tmpCT = hgUSB.FindData(231, 0x21);
            hgData tmpMin = hgUSB.FindData(0xF7, 0x50);
            LRTB_GetMinAuto(tmpDF, tmpCT, tmpMin, nTotalPixel);
        }

        private void btnRBMax_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(231, 0x20);
            hgData tmpCT = hgUSB.FindData(231, 0x21);
            hgData tmpMax = hgUSB.FindData(0xF7, 0x51);
            LRTB_GetMaxAuto(tmpDF, tmpCT, tmpMax, nTotalPixel);
        }

        private void btnLBMin_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(232, 0x20);
            hgData tmpCT = hgUSB.FindData(232, 0x21);
            hgData tmpMin = hgUSB.FindData(0xF8, 0x50);
            LRTB_GetMinAuto(tmpDF, tmpCT, tmpMin, nTotalPixel);
        }

        private void btnLBMax_Click(object sender, EventArgs e)
        {
            ushort nTotalPixel = 1430;
            hgData tmpDF = hgUSB.FindData(232, 0x20);
            hgData tmpCT = hgUSB.FindData(232, 0x21);
            hgData tmpMax = hgUSB.FindData(0xF8, 0x51);
            LRTB_GetMaxAuto(tmpDF, tmpCT, tmpMax, nTotalPixel);
        }

        /// <summary>
        /// All four cameras are selected with DF and CT on and FD off. With four cameras
        /// CheckOnlyOneCamera fails, so RequestGraph starts eight streams but disables the min/max
        /// controls and zeroes the labels.
        /// </summary>
        private void btnMinMaxAuto_Click(object sender, EventArgs e)
        {
            bLT = true;
            bRT = true;
            bLB = true;
            bRB = true;
            bDf = true;
            bCt = true;
            bFd = false;
            RequestGraph();
        }

        /// <summary>
        /// Each per-camera MinMax handler selects exactly one camera with DF and CT on. This is the
        /// state in which RequestGraph enables the min/max controls and fetches that module's
        /// values.
        /// </summary>
        private void btnLTMinMax_Click(object sender, EventArgs e)
        {
            bLT = true;
            bRT = false;
            bLB = false;
            bRB = false;
            bDf = true;
            bCt = true;
            bFd = false;
            RequestGraph();
        }
        private void btnRTMinMax_Click(object sender, EventArgs e)
        {
            bLT = false;
            bRT = true;
            bLB = false;
            bRB = false;
            bDf = true;
            bCt = true;
            bFd = false;
            RequestGraph();
        }
        private void btnLBMinMax_Click(object sender, EventArgs e)
        {
            bLT = false;
            bRT = false;
            bLB = true;
            bRB = false;
            bDf = true;
            bCt = true;
            bFd = false;
            RequestGraph();
        }
        private void btnRBMinMax_Click(object sender, EventArgs e)
        {
            bLT = false;
            bRT = false;
            bLB = false;
            bRB = true;
            bDf = true;
            bCt = true;
            bFd = false;
            RequestGraph();
        }

        /// <summary>
        /// bMin switches on pointer tracking in pictureBox1_MouseMove. It can only turn on with
        /// exactly one camera; otherwise it is forced off.
        /// </summary>
        private void btnMin_Click(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                bMin = !bMin;
            }
            else
            {
                bMin = false;
            }
            if (bMin)
            {
                btnMin.BackColor = Color.LightBlue;
            }
            else
                btnMin.BackColor = Color.Transparent;
            RequestGraph();
        }

        private void btnMax_Click(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                bMax = !bMax;
            }
            else
            {
                bMax = false;
            }
            if (bMax)
            {
                btnMax.BackColor = Color.LightBlue;
            }
            else
                btnMax.BackColor = Color.Transparent;
            RequestGraph();
        }

        /// <summary>
        /// Counts the four camera flags and returns true only when the count is exactly 1. Zero
        /// cameras and two or more both give false.
        /// </summary>
        private bool CheckOnlyOneCamera()
        {
            bool bOnlyone = false;
            byte nTmp=0;
            if (bLT)
                nTmp++;
            if (bRT)
                nTmp++;
            if (bLB)
                nTmp++;
            if (bRB)
                nTmp++;
            if (nTmp == 1)
                bOnlyone = true;
            return bOnlyone;
        }

        /// <summary>
        /// While Min or Max tracking is on, the pointer's x position is scaled to a sample index
        /// over 1430 samples and shown in the label. If the camera selection no longer holds
        /// exactly one camera, both tracking flags are dropped.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                if (bMin)
                {                    
                    // Example: with a 715-pixel-wide picture box, e.X = 100 gives 1430.0 × 100 /
                    // 715 = 200, which is then truncated to int.
                    SetLabelInvoke(lblMin, ((int)(1430.0 * e.X / pictureBox1.Width)).ToString());
                }
                if (bMax)
                {
                    SetLabelInvoke(lblMax, ((int)(1430.0 * e.X / pictureBox1.Width)).ToString());
                }
            }
            else
            {
                bMin = false;
                bMax = false;
            }
        }

        /// <summary>
        /// A click ends both tracking modes and commits both labels to the selected camera's 0x50
        /// and 0x51 items. Because bMin and bMax are cleared first, the colour code below always
        /// sets both buttons Transparent.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            bMin = false;
            bMax = false;
            if (CheckOnlyOneCamera())
            {
                byte cameraModule = 0;
                if (bLT)
                    cameraModule = 0xF5;
                if (bRT)
                    cameraModule = 0xF6;
                if (bLB)
                    cameraModule = 0xF8;
                if (bRB)
                    cameraModule = 0xF7;
                if (cameraModule != 0x00)
                {
                    hgData hgDataMin = hgUSB.FindData(cameraModule, 0x50);
                    hgData hgDataMax = hgUSB.FindData(cameraModule, 0x51);
                    // Both labels are written, not only the one being tracked. Each is parsed with
                    // NumberStyles.Number under the current culture.
                    hgDataMin.SetDataUser(double.Parse(lblMin.Text, NumberStyles.Number));
                    hgDataMax.SetDataUser(double.Parse(lblMax.Text, NumberStyles.Number));
                }
            }
            if (bMin)
            {
                btnMin.BackColor = Color.LightBlue;
            }
            else
                btnMin.BackColor = Color.Transparent;
            if (bMax)
            {
                btnMax.BackColor = Color.LightBlue;
            }
            else
                btnMax.BackColor = Color.Transparent;

        }

        private void btnMinMinus_Click(object sender, EventArgs e)
        {
            try
            {
                // At 0 the value stays 0. Parse failures are swallowed, as in the other three.
                ushort nTmp = ushort.Parse(lblMin.Text, NumberStyles.Number);
                if (nTmp > 0) nTmp--;
                SetLabelInvoke(lblMin, nTmp.ToString());
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// There is no upper guard here, unlike the minus buttons. A label that ushort.Parse
        /// rejects leaves the text unchanged, because the exception is swallowed.
        /// </summary>
        private void btnMinPlus_Click(object sender, EventArgs e)
        {
            try
            {
                ushort nTmp = ushort.Parse(lblMin.Text, NumberStyles.Number);
                nTmp++;
                SetLabelInvoke(lblMin, nTmp.ToString());

            }
            catch (System.Exception)
            {
            }
        }

        private void btnMaxMinus_Click(object sender, EventArgs e)
        {
            try
            {
                ushort nTmp = ushort.Parse(lblMax.Text, NumberStyles.Number);
                // At 0 the value stays 0. Parse failures are swallowed.
                if (nTmp > 0) nTmp--;
                SetLabelInvoke(lblMax, nTmp.ToString());

            }
            catch (System.Exception)
            {
            }
        }

        private void btnMaxPlus_Click(object sender, EventArgs e)
        {
            try
            {
                ushort nTmp = ushort.Parse(lblMax.Text, NumberStyles.Number);
                nTmp++;
                SetLabelInvoke(lblMax, nTmp.ToString());
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Writes both label values to the selected camera's 0x50 and 0x51 items without changing
        /// bMin or bMax. With zero or several cameras nothing is sent.
        /// </summary>
        public void btnSend_Click(object sender, EventArgs e)
        {
            if (CheckOnlyOneCamera())
            {
                byte cameraModule = 0;
                if (bLT)
                    cameraModule = 0xF5;
                if (bRT)
                    cameraModule = 0xF6;
                if (bLB)
                    cameraModule = 0xF8;
                if (bRB)
                    cameraModule = 0xF7;
                if (cameraModule != 0x00)
                {
                    hgData hgDataMin = hgUSB.FindData(cameraModule, 0x50);
                    hgData hgDataMax = hgUSB.FindData(cameraModule, 0x51);
                    hgDataMin.SetDataUser(double.Parse(lblMin.Text, NumberStyles.Number));
                    hgDataMax.SetDataUser(double.Parse(lblMax.Text, NumberStyles.Number));
                }
            }
        }
        /// <summary>
        /// Returns the smallest byte value (not its position) in buff over the inclusive range
        /// outline_Min..outLine_Max. An index outside buff is caught and returns 0.
        /// </summary>
        public ushort Detect_Min(byte[] buff, ushort outline_Min, ushort outLine_Max)
        {
            try
            {
                ushort nMinPos = 0;
                // 9999 is above any byte, so any non-empty range replaces it. If outline_Min
                // exceeds outLine_Max the loop does not run and 9999 is returned.
                ushort nMinVal = 9999;
                for (nMinPos = outline_Min; nMinPos <= outLine_Max; nMinPos++)
                {
                    if (buff[nMinPos] < nMinVal)
                    {
                        nMinVal = buff[nMinPos];
                    }
                }
                return nMinVal;
            }
            catch (System.Exception)
            {
            }
            return 0;

        }
        /// <summary>
        /// Returns the largest byte value (not its position) over the inclusive range, or 0 if the
        /// range is empty or an index is out of bounds.
        /// </summary>
        public ushort Detect_Max(byte[] buff, ushort outline_Min, ushort outLine_Max)
        {
            try
            {
                ushort nMaxPos = 0;
                ushort nMaxVal = 0;
                for (nMaxPos = outline_Min; nMaxPos <= outLine_Max; nMaxPos++)
                {
                    if (buff[nMaxPos] > nMaxVal)
                    {
                        nMaxVal = buff[nMaxPos];
                    }
                }
                return nMaxVal;
            }
            catch (System.Exception)
            {
            }
            return 0;

        }
        /// <summary>
        /// Returns the integer mean of buff over the inclusive range. The sum is kept in a uint so
        /// that adding many byte samples cannot overflow a ushort.
        /// </summary>
        public ushort Detect_Avg(byte[] buff, ushort outline_Min, ushort outLine_Max)
        {
            try
            {
                ushort nPos = 0;
                ushort nAvg = 0;
                uint nTotal = 0;
                // The count is computed as max − min + 1. Example: 10..19 gives 10 samples, and a
                // total of 1234 gives 1234 / 10 = 123, since the integer division truncates.
                ushort nCnt = outLine_Max;
                nCnt -= outline_Min;
                nCnt++;
                for (nPos = outline_Min; nPos <= outLine_Max; nPos++)
                {
                    nTotal += buff[nPos];
                }
                if (nCnt != 0)
                    nAvg = (ushort)(nTotal / nCnt);
                else
                    nAvg = 0;
                return nAvg;
            }
            catch (System.Exception)
            {
            }
            return 0;

        }

        /// <summary>
        /// Refreshes streams and module requests first, then runs the cut scan for the single
        /// selected camera, using its stream's DF/CT items and its module's 0x50/0x51 items.
        /// </summary>
        public void btnMaxCut_Click(object sender, EventArgs e)
        {
            try
            {
                if (CheckOnlyOneCamera())
                {
                    RequestGraph();
                    byte cameraModule = 0x00;
                    byte streamModule = 0x00;
                    // The stream module and camera module are chosen together so the samples and
                    // the cut points belong to the same camera: LB pairs 0xF8 with 232, and RB
                    // pairs 0xF7 with 231.
                    if (bLT)
                    {
                        cameraModule = 0xF5;
                        streamModule = 229;
                    }
                    if (bRT)
                    {
                        cameraModule = 0xF6;
                        streamModule = 230;
                    }
                    if (bLB)
                    {
                        cameraModule = 0xF8;
                        streamModule = 232;
                    }
                    if (bRB)
                    {
                        cameraModule = 0xF7;
                        streamModule = 231;
                    }
                    if (cameraModule != 0x00)
                    {
                        hgData hgDataDF = hgUSB.FindData(streamModule, 0x20);
                        hgData hgDataCT = hgUSB.FindData(streamModule, 0x21);
                        hgData hgDataMin = hgUSB.FindData(cameraModule, 0x50);
                        hgData hgDataMax = hgUSB.FindData(cameraModule, 0x51);
                        LRTB_GetMaxAuto_Cut(hgDataDF, hgDataCT, hgDataMin, hgDataMax);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void frmDorrovelCameraSetup_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// LB and RB toggle as a pair. If both are on, both go off; otherwise both go on and DF is
        /// turned on. LT and RT are untouched, so turning the pair on always leaves at least two
        /// cameras and disables the min/max controls.
        /// </summary>
        private void btnAllBottom_Click(object sender, EventArgs e)
        {
            if (bLB && bRB)
            {
                bLB = false;
                bRB = false;
            }
            else
            {
                bLB = true;
                bRB = true;
                bDf = true;
            }
            RequestGraph();
        }

        /// <summary>
        /// Each selected file opens in its own frmCameraViewGraph. A failure while reading a file
        /// shows a message and moves on to the next file.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
            openFileDialog1.Filter = "텍스트 파일 (*.txt)|*.txt";
            openFileDialog1.Multiselect = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in openFileDialog1.FileNames)
                {
                    try
                    {
                        frmCameraViewGraph frmGraph = new frmCameraViewGraph();
                        frmGraph.Text = fileName.Substring(fileName.LastIndexOf("\\") + 1);
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
                        {
                            // The first line is skipped as a header, matching the header row that
                            // btnSave_Click writes.
                            sr.ReadLine();
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                // A row that fails to parse is dropped silently, but any fields
                                // already assigned before the failing one stay set.
                                try
                                {
                                    string[] tmp = line.Split('\t');
                                    // Field 0 is the sample index. Fields 1 to 12 are DF, CT and
                                    // FD for Cam0 to Cam3, in that order.
                                    int i = int.Parse(tmp[0]);                                    
                                    frmGraph.tmpCam0_DF[i] = byte.Parse(tmp[1]);
                                    frmGraph.tmpCam0_CT[i] = byte.Parse(tmp[2]);
                                    frmGraph.tmpCam0_FD[i] = byte.Parse(tmp[3]);
                                    frmGraph.tmpCam1_DF[i] = byte.Parse(tmp[4]);
                                    frmGraph.tmpCam1_CT[i] = byte.Parse(tmp[5]);
                                    frmGraph.tmpCam1_FD[i] = byte.Parse(tmp[6]);
                                    frmGraph.tmpCam2_DF[i] = byte.Parse(tmp[7]);
                                    frmGraph.tmpCam2_CT[i] = byte.Parse(tmp[8]);
                                    frmGraph.tmpCam2_FD[i] = byte.Parse(tmp[9]);
                                    frmGraph.tmpCam3_DF[i] = byte.Parse(tmp[10]);
                                    frmGraph.tmpCam3_CT[i] = byte.Parse(tmp[11]);
                                    frmGraph.tmpCam3_FD[i] = byte.Parse(tmp[12]);
                                    // On-time, gain and exposure are read only from row 0, even
                                    // though btnSave_Click repeats them on every row.
                                    if (i == 0)
                                    {
                                        frmGraph.tmpCam0_OnTime = byte.Parse(tmp[13]);
                                        frmGraph.tmpCam1_OnTime = byte.Parse(tmp[14]);
                                        frmGraph.tmpCam2_OnTime = byte.Parse(tmp[15]);
                                        frmGraph.tmpCam3_OnTime = byte.Parse(tmp[16]);

                                        frmGraph.isDorrovel = false;
                                        // Files with at least 25 columns also carry gain and
                                        // exposure and are flagged isDorrovel. Shorter files show the
                                        // waveforms only.
                                        if (tmp.GetLength(0) >= 25)
                                        {
                                            frmGraph.isDorrovel = true;
                                            frmGraph.tmpCam0_Gain = double.Parse(tmp[17]);
                                            frmGraph.tmpCam1_Gain = double.Parse(tmp[18]);
                                            frmGraph.tmpCam2_Gain = double.Parse(tmp[19]);
                                            frmGraph.tmpCam3_Gain = double.Parse(tmp[20]);
                                            frmGraph.tmpCam0_Exposure = double.Parse(tmp[21]);
                                            frmGraph.tmpCam1_Exposure = double.Parse(tmp[22]);
                                            frmGraph.tmpCam2_Exposure = double.Parse(tmp[23]);
                                            frmGraph.tmpCam3_Exposure = double.Parse(tmp[24]);
                                        }
                                    }

                                }
                                catch (System.Exception)
                                {
                                }
                            }
                            // Drawing and showing happen after the whole file has been read, still
                            // inside the using block.
                            frmGraph.DrawGraph();
                            frmGraph.Show();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Cannot display the image: " + fileName.Substring(fileName.LastIndexOf('\\')) + ". You may not have permission to read the file, or it may be corrupt.\n\nReported error: " + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true, after showing a FAIL box, when some file in the process's current
        /// directory starts with kind and contains sn. btnSave_Click then skips writing.
        /// </summary>
        private bool CompareSN(string kind, string sn)
        {
            bool bRetVal = false;
            try
            {
                string sSource;
                // The scan covers Directory.GetCurrentDirectory(), which need not be the folder
                // picked in the save dialog.
                string appPath = System.IO.Directory.GetCurrentDirectory();
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(appPath);
                foreach (System.IO.FileInfo fi in di.GetFiles())
                {
                    sSource = fi.Name;
                    if (sSource.StartsWith(kind))
                    {
                        // sn is the text "SN(" followed by the serial, without the closing
                        // parenthesis. If the serial was not received, it is "SN(Not_Found", so
                        // any earlier file saved that way matches too.
                        int nCntComp = sSource.IndexOf(sn);
                        if (nCntComp >= 0)
                        {
                            string matched = sSource.Substring(nCntComp, sn.Length);
                            if (matched.Equals(sn))
                            {
                                string separator = "\n--------------------------- ---------------------------";
                                MessageBox.Show(separator + "\n This is Same Serial Number \n" + sn + separator, "FAIL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                bRetVal = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return bRetVal;
        }
        /// <summary>
        /// Builds a default name of the form
        /// Waveform_Model(..)_Inch(..)_SN(..)_Date(yyMMdd)_Time(HHmm) from three 0xF0 items, then
        /// selects all cameras, asks for a path, checks for a duplicate serial, and writes 1430
        /// tab-separated rows.
        /// </summary>
        public void btnSave_Click(object sender, EventArgs e)
        {
            string sSaveFileName;
            hgData tmpData;
            string sModelName_Waveform = "Waveform_";
            string sModelName;
            sModelName = sModelName_Waveform;
            sModelName += "Model(";
            // A field whose item has not reached Received status is written as Not_Found instead
            // of its value.
            tmpData = hgUSB.FindData(0xF0, 66);
            if (tmpData.Status == DataStatusType.Received)
                sModelName += tmpData.Data.ToString();
            else
                sModelName += "Not_Found";
            sModelName += ")";
            sModelName += "_";
            sModelName += "Inch(";
            tmpData = hgUSB.FindData(0xF0, 158);
            if (tmpData.Status == DataStatusType.Received)
                sModelName += tmpData.Data.ToString();
            else
                sModelName += "Not_Found";
            sModelName += ")";
            sModelName += "_";
            tmpData = hgUSB.FindData(0xF0, 65);
            string sNum;
            sNum = "SN(";
            if (tmpData.Status == DataStatusType.Received)
                sNum += tmpData.Data.ToString();
            else
                sNum += "Not_Found";
            sModelName += sNum;
            sModelName += ")";
            sModelName += "_";
            sModelName += "Date(";
            sModelName += DateTime.Now.ToString("yyMMdd");
            sModelName += ")";
            sModelName += "_";
            sModelName += "Time(";
            sModelName += DateTime.Now.ToString("HHmm");
            sModelName += ")";
            // All four cameras are selected with DF and CT on before saving. bFd keeps its current
            // value, so FD items are started only if FD was already on.
            bLT = true;
            bRT = true;
            bLB = true;
            bRB = true;
            bDf = true;
            bCt = true;
            RequestGraph();
            saveFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
            saveFileDialog1.FileName = sModelName;
            saveFileDialog1.Filter = "텍스트 파일 (*.txt)|*.txt";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                        sSaveFileName = saveFileDialog1.FileName;
                        // The duplicate check runs after the user has confirmed a path. On a match
                        // the method returns without creating the file.
                        if (CompareSN(sModelName_Waveform, sNum))
                            return;
                        hgData tmpCam0_DF = hgUSB.FindData(229, 0x20);
                        hgData tmpCam0_CT = hgUSB.FindData(229, 0x21);
                        hgData tmpCam0_FD = hgUSB.FindData(229, 0x22);

                        hgData tmpCam1_DF = hgUSB.FindData(230, 0x20);
                        hgData tmpCam1_CT = hgUSB.FindData(230, 0x21);
                        hgData tmpCam1_FD = hgUSB.FindData(230, 0x22);

                        hgData tmpCam2_DF = hgUSB.FindData(231, 0x20);
                        hgData tmpCam2_CT = hgUSB.FindData(231, 0x21);
                        hgData tmpCam2_FD = hgUSB.FindData(231, 0x22);

                        hgData tmpCam3_DF = hgUSB.FindData(232, 0x20);
                        hgData tmpCam3_CT = hgUSB.FindData(232, 0x21);
                        hgData tmpCam3_FD = hgUSB.FindData(232, 0x22);

                        // 245 to 248 are the same modules as 0xF5 to 0xF8, so Cam0 to Cam3 here
                        // pair with streams 229 to 232 in the same order as above.
                        hgData tmpCam0_OnTime = hgUSB.FindData(245, 160);
                        hgData tmpCam1_OnTime = hgUSB.FindData(246, 160);
                        hgData tmpCam2_OnTime = hgUSB.FindData(247, 160);
                        hgData tmpCam3_OnTime = hgUSB.FindData(248, 160);

                        hgData tmpCam0_Exposure = hgUSB.FindData(245, 0x92);
                        hgData tmpCam1_Exposure = hgUSB.FindData(246, 0x92);
                        hgData tmpCam2_Exposure = hgUSB.FindData(247, 0x92);
                        hgData tmpCam3_Exposure = hgUSB.FindData(248, 0x92);

                        hgData tmpCam0_Gain = hgUSB.FindData(245, 0x93);
                        hgData tmpCam1_Gain = hgUSB.FindData(246, 0x93);
                        hgData tmpCam2_Gain = hgUSB.FindData(247, 0x93);
                        hgData tmpCam3_Gain = hgUSB.FindData(248, 0x93);

                        // The header's column order is the order btnOpen_Click reads back: index,
                        // twelve channel columns, then on-time, gain and exposure for Cam0 to
                        // Cam3.
                        using (System.IO.StreamWriter outputFile = new System.IO.StreamWriter(sSaveFileName))
                        {
                            outputFile.WriteLine("Index" + "\t" +
                                "tmpCam0_DF" + "\t" +
                                "tmpCam0_CT" + "\t" +
                                "tmpCam0_FD" + "\t" +
                                "tmpCam1_DF" + "\t" +
                                "tmpCam1_CT" + "\t" +
                                "tmpCam1_FD" + "\t" +
                                "tmpCam2_DF" + "\t" +
                                "tmpCam2_CT" + "\t" +
                                "tmpCam2_FD" + "\t" +
                                "tmpCam3_DF" + "\t" +
                                "tmpCam3_CT" + "\t" +
                                "tmpCam3_FD" + "\t" +
                                "tmpCam0_OnTime" + "\t" +
                                "tmpCam1_OnTime" + "\t" +
                                "tmpCam2_OnTime" + "\t" +
                                "tmpCam3_OnTime" + "\t" +
                                "tmpCam0_Gain" + "\t" +
                                "tmpCam1_Gain" + "\t" +
                                "tmpCam2_Gain" + "\t" +
                                "tmpCam3_Gain" + "\t" +
                                "tmpCam0_Exposure" + "\t" +
                                "tmpCam1_Exposure" + "\t" +
                                "tmpCam2_Exposure" + "\t" +
                                "tmpCam3_Exposure"
                                );
                            int j;
                            // Rows 0 to 1429 give the 1430 samples that the auto scans and the
                            // mouse scale also assume.
                            for (j = 0; j <= 1429; j++)
                            {
                                string Val_0_0;
                                string Val_0_1;
                                string Val_0_2;
                                string Val_1_0;
                                string Val_1_1;
                                string Val_1_2;
                                string Val_2_0;
                                string Val_2_1;
                                string Val_2_2;
                                string Val_3_0;
                                string Val_3_1;
                                string Val_3_2;
                                Val_0_0 = "0"; Val_0_1 = "0"; Val_0_2 = "0";
                                Val_1_0 = "0"; Val_1_1 = "0"; Val_1_2 = "0";
                                Val_2_0 = "0"; Val_2_1 = "0"; Val_2_2 = "0";
                                Val_3_0 = "0"; Val_3_1 = "0"; Val_3_2 = "0";

                                // A channel whose LongDataUsed is false is written as "0" rather
                                // than read from LongData.
                                if (tmpCam0_DF.LongDataUsed)
                                    Val_0_0 = tmpCam0_DF.LongData[j].ToString();
                                if (tmpCam0_CT.LongDataUsed)
                                    Val_0_1 = tmpCam0_CT.LongData[j].ToString();
                                if (tmpCam0_FD.LongDataUsed)
                                    Val_0_2 = tmpCam0_FD.LongData[j].ToString();
                                if (tmpCam1_DF.LongDataUsed)
                                    Val_1_0 = tmpCam1_DF.LongData[j].ToString();
                                if (tmpCam1_CT.LongDataUsed)
                                    Val_1_1 = tmpCam1_CT.LongData[j].ToString();
                                if (tmpCam1_FD.LongDataUsed)
                                    Val_1_2 = tmpCam1_FD.LongData[j].ToString();
                                if (tmpCam2_DF.LongDataUsed)
                                    Val_2_0 = tmpCam2_DF.LongData[j].ToString();
                                if (tmpCam2_CT.LongDataUsed)
                                    Val_2_1 = tmpCam2_CT.LongData[j].ToString();
                                if (tmpCam2_FD.LongDataUsed)
                                    Val_2_2 = tmpCam2_FD.LongData[j].ToString();
                                if (tmpCam3_DF.LongDataUsed)
                                    Val_3_0 = tmpCam3_DF.LongData[j].ToString();
                                if (tmpCam3_CT.LongDataUsed)
                                    Val_3_1 = tmpCam3_CT.LongData[j].ToString();
                                if (tmpCam3_FD.LongDataUsed)
                                    Val_3_2 = tmpCam3_FD.LongData[j].ToString();
                                // On-time, gain and exposure are repeated on every row, and each
                                // row ends with a tab.
                                outputFile.WriteLine(
                                    j.ToString() + "\t" +
                                    Val_0_0 + "\t" + Val_0_1 + "\t" + Val_0_2 + "\t" +
                                    Val_1_0 + "\t" + Val_1_1 + "\t" + Val_1_2 + "\t" +
                                    Val_2_0 + "\t" + Val_2_1 + "\t" + Val_2_2 + "\t" +
                                    Val_3_0 + "\t" + Val_3_1 + "\t" + Val_3_2 + "\t" +
                                    tmpCam0_OnTime.Data.ToString() + "\t" + tmpCam1_OnTime.Data.ToString() + "\t" + tmpCam2_OnTime.Data.ToString() + "\t" + tmpCam3_OnTime.Data.ToString() + "\t" +
                                    tmpCam0_Gain.Data.ToString() + "\t" + tmpCam1_Gain.Data.ToString() + "\t" + tmpCam2_Gain.Data.ToString() + "\t" + tmpCam3_Gain.Data.ToString() + "\t" +
                                    tmpCam0_Exposure.Data.ToString() + "\t" + tmpCam1_Exposure.Data.ToString() + "\t" + tmpCam2_Exposure.Data.ToString() + "\t" + tmpCam3_Exposure.Data.ToString() + "\t"
                                    );
                            }
                            MessageBox.Show(sModelName_Waveform + " Save Complete ", "PASS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
            }
        }

        /// <summary>
        /// Writes 75.0 to item 0x52 and 30.0 to item 0x92 on all four camera modules, regardless of
        /// which cameras are selected.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            hgData tmpData;
            tmpData = hgUSB.FindData(0xF5, 0x52);
            tmpData.SetDataUser(75.0);
            tmpData = hgUSB.FindData(0xF6, 0x52);
            tmpData.SetDataUser(75.0);
            tmpData = hgUSB.FindData(0xF7, 0x52);
            tmpData.SetDataUser(75.0);
            tmpData = hgUSB.FindData(0xF8, 0x52);
            tmpData.SetDataUser(75.0);

            tmpData = hgUSB.FindData(0xF5, 0x92);
            tmpData.SetDataUser(30.0);
            tmpData = hgUSB.FindData(0xF6, 0x92);
            tmpData.SetDataUser(30.0);
            tmpData = hgUSB.FindData(0xF7, 0x92);
            tmpData.SetDataUser(30.0);
            tmpData = hgUSB.FindData(0xF8, 0x92);
            tmpData.SetDataUser(30.0);
        }
    }
}
