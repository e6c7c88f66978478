/*
 * Drives a calibration screen with a left and a right side. Values typed into text boxes are
 * parsed, kept in fields and sent one parameter id at a time through SendDataSingle or
 * SendDataUInt16, and btnRead_Click requests them back. On each tick the timer recomputes every
 * displayed result from the current box text in three blocks: the left angle chain, the right
 * angle chain, and then a combined block. The combined block reads the two after-shift angles back
 * from the boxes the first two blocks write, so those blocks must run before it. Load requests all
 * values and then calls the pixel-start handler. Close clears and sends the degree-start and
 * pixel-start flags and disables both auto-data sides before the form closes.
 */
using System;
using System.IO.Ports;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Text;

namespace welmeTix
{
    public partial class OLDfrmDistortion2 : OLDfrmV2Screen
    {
        /// <summary>
        /// Handles Ctrl+V in the grid. It pastes clipboard text as a block whose top-left corner is
        /// the current cell. Each line fills one row and each tab-separated piece fills the next
        /// column to the right. Rows are appended when the block runs past the end of the grid, but
        /// columns are not.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Any exception ends the paste silently. Examples are the grid having no current cell,
            // or a line with more pieces than there are columns to the right. Cells written before
            // that point keep their new values.
            try
            {
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
                {
                    int iRow = dataGridView1.CurrentCell.RowIndex;
                    int icolumn = dataGridView1.CurrentCell.ColumnIndex;
                    IDataObject o = Clipboard.GetDataObject();
                    string pastedText = (string)o.GetData(DataFormats.Text);
                    // GetData returns null when the clipboard holds no text format, so a non-text
                    // clipboard leaves the grid unchanged.
                    if (pastedText == "" || pastedText == null || pastedText.Length < 1)
                    {
                        return;
                    }
                    // Normalises Windows line endings first, so that splitting on '\n' leaves no
                    // stray '\r' at the end of the last cell in each row, and ends the text with a
                    // newline when it has none, so its last line is pasted too.
                    pastedText = pastedText.Replace("\r\n", "\n");
                    if (!pastedText.EndsWith("\n")) pastedText += "\n";
                    char[] lineSeparator = "\n".ToCharArray();
                    char[] separator = "\t".ToCharArray();
                    // The count argument is the text's length, and it only limits splitting when
                    // the text is almost all newlines. For example, "\n" alone comes back as one
                    // piece, so the loop below never runs and nothing is pasted.
                    string[] lines = pastedText.Split(lineSeparator, pastedText.Length);
                    // The text ends with a newline, so "1\t2\n" (or "1\t2" as copied) splits into
                    // "1\t2" and "".
                    if (lines.Length > 1)
                    {
                        // The last piece is skipped because it is the empty text after the final
                        // newline.
                        for (int Rows = 0, RowsLength = (lines.Length) - 1; Rows < RowsLength; Rows++)
                        {
                            // Appends a row before writing whenever the target row is the last row
                            // or beyond. With 3 rows, the current row 1 and 3 pasted lines, rows
                            // are added before the second and third lines. RowCount ends at 5, one
                            // row past the last written index 3.
                            if ((Rows + iRow + 1) >= dataGridView1.RowCount)
                            {
                                dataGridView1.Rows.Add();
                            }
                            // Empty pieces are still written, so a line "a\t\tb" clears the middle
                            // cell. Cells to the right of the widest pasted line are left as they
                            // were.
                            string[] columns = lines[Rows].Split(separator, pastedText.Length);
                            for (int Cols = 0; Cols < columns.Length; Cols++)
                            {
                                dataGridView1[Cols + icolumn, Rows + iRow].Value = columns[Cols];
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clicking either of the two MM boxes paints it pink and the other one white, so at most
        /// one of the pair shows as selected at a time.
        /// </summary>
        private void txtMMInc_Click(object sender, EventArgs e)
        {
            txtMMInc.BackColor = Color.Pink;
            txtMM.BackColor = Color.White;
        }

        private void txtMM_Click(object sender, EventArgs e)
        {
            txtMM.BackColor = Color.Pink;
            txtMMInc.BackColor = Color.White;
        }

        /// <summary>
        /// A failed parse inside one of the three try blocks skips the rest of that block only, so
        /// its later output boxes keep their previous text while the next block still runs. The two
        /// auto-data checks at the end run on every tick, whatever happened above.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Inputs are reread from the boxes on every tick, so an edit shows in the results
                // before it is sent. NumberStyles.Number accepts signs, a decimal point and
                // thousands separators in the current culture, but not exponents.
                double mMa = Double.Parse(txtLMa.Text, NumberStyles.Number);
                double mMb = Double.Parse(txtLMb.Text, NumberStyles.Number);
                double mMc = Double.Parse(txtLMc.Text, NumberStyles.Number);
                double mPa = Double.Parse(txtLPa.Text, NumberStyles.Number);
                double mPb = Double.Parse(txtLPb.Text, NumberStyles.Number);
                double mPc = Double.Parse(txtLPc.Text, NumberStyles.Number);
                double mCenter;
                double mMk = Double.Parse(txtLMk.Text, NumberStyles.Number);
                double mPk = Double.Parse(txtLPk.Text, NumberStyles.Number);

                mCenter = Double.Parse(txtLCnPixel.Text, NumberStyles.Number);
                // This mPixelStart is a local double read from the left pixel box. It hides the
                // bool field of the same name that btnClose_Click sets. A reading of zero or below
                // counts as no reading, and every left output then shows 0.
                double mPixelStart = Double.Parse(txtLP1.Text, NumberStyles.Number);
                double mAngle, mX, mComputerAngle;
                // Maps the pixel to a scaled offset. The range from Mk to the centre spans -π/4 to
                // 0, and the range from the centre to Pk spans 0 to +π/4. Example: centre 640, Mk
                // 0, pixel 320 gives mX = -320·(π/4)/640 = -π/8 ≈ -0.3927. A pixel equal to the
                // centre takes the else branch and gives mX = 0.
                if (mPixelStart < mCenter)
                {
                    // Doubles do not throw on a zero divisor. Mk equal to the centre therefore
                    // yields an infinite or NaN angle here instead of an exception that would skip
                    // the block.
                    mX = (mPixelStart - mCenter) * ((Math.PI / 4) / (mCenter - mMk));
                    // The cubic has no constant term, so mX = 0 always gives an angle of 0. Each
                    // side of the centre has its own coefficient set.
                    mAngle = mMa * Math.Pow(mX, 3) + mMb * Math.Pow(mX, 2) + mMc * mX;
                }
                else
                {
                    mX = (mPixelStart - mCenter) * ((Math.PI / 4) / (mPk - mCenter));
                    mAngle = mPa * Math.Pow(mX, 3) + mPb * Math.Pow(mX, 2) + mPc * mX;
                }
                // Converts radians to degrees and offsets by 45. Continuing the example with Mc =
                // 1 and Ma = Mb = 0: -0.3927 rad is -22.5°, which shows as 22.5. The centre pixel
                // shows 45.
                mComputerAngle = (180 / Math.PI) * mAngle + 45;

                // The formula is evaluated even for a non-positive pixel, but the box then shows 0
                // instead.
                if (mPixelStart > 0)
                {
                    SetTextInvoke(txtLComputerAngle, mComputerAngle.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    float f = 0;
                    SetTextInvoke(txtLComputerAngle, f.ToString(), System.Drawing.Color.Green);
                }

                // Sixth-order correction coefficients. The MG set applies to negative angles and
                // the PG set to zero or positive ones; neither polynomial has a constant term.
                double MG6 = Double.Parse(txtLMG6.Text, NumberStyles.Number);
                double MG5 = Double.Parse(txtLMG5.Text, NumberStyles.Number);
                double MG4 = Double.Parse(txtLMG4.Text, NumberStyles.Number);
                double MG3 = Double.Parse(txtLMG3.Text, NumberStyles.Number);
                double MG2 = Double.Parse(txtLMG2.Text, NumberStyles.Number);
                double MG1 = Double.Parse(txtLMG1.Text, NumberStyles.Number);
                double PG6 = Double.Parse(txtLPG6.Text, NumberStyles.Number);
                double PG5 = Double.Parse(txtLPG5.Text, NumberStyles.Number);
                double PG4 = Double.Parse(txtLPG4.Text, NumberStyles.Number);
                double PG3 = Double.Parse(txtLPG3.Text, NumberStyles.Number);
                double PG2 = Double.Parse(txtLPG2.Text, NumberStyles.Number);
                double PG1 = Double.Parse(txtLPG1.Text, NumberStyles.Number);

                double gx, mAngle2, mComputerAngle2;
                // The correction polynomial's input is the cubic's result in radians, not the
                // pixel offset.
                gx = mAngle;
                if (gx < 0)
                {
                    mAngle2 = MG6 * Math.Pow(gx, 6) + MG5 * Math.Pow(gx, 5) + MG4 * Math.Pow(gx, 4) + MG3 * Math.Pow(gx, 3) + MG2 * Math.Pow(gx, 2) + MG1 * Math.Pow(gx, 1);
                }
                else
                {
                    mAngle2 = PG6 * Math.Pow(gx, 6) + PG5 * Math.Pow(gx, 5) + PG4 * Math.Pow(gx, 4) + PG3 * Math.Pow(gx, 3) + PG2 * Math.Pow(gx, 2) + PG1 * Math.Pow(gx, 1);
                }
                // The correction is computed in radians and added in degrees on top of the first
                // angle, so with all MG and PG set to zero the corrected angle equals the first
                // one.
                mComputerAngle2 = mComputerAngle + (180 / Math.PI) * mAngle2;

                if (mPixelStart > 0)
                {
                    SetTextInvoke(txtLComputerAngle6, mComputerAngle2.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    float f = 0;
                    SetTextInvoke(txtLComputerAngle6, f.ToString(),  System.Drawing.Color.Green);
                }

                double EDFocusDistance, Target;
                EDFocusDistance = Double.Parse(txtLEDFocusDistance.Text, NumberStyles.Number);
                Target = Double.Parse(txtTarget.Text, NumberStyles.Number);
                if (mPixelStart > 0)
                {
                    double llx, lly, P5, P6;
                    // Places a point at distance Target along the corrected angle and compares
                    // that angle with the direction from (ED, ED) to the point. The shift is half
                    // their difference. Example: 30°, Target 1000, ED 100 gives llx 866, lly 500
                    // and atan(400/766) ≈ 27.57°, so the shift is ≈ 1.21°. At 45° the shift is 0
                    // for any ED.
                    double deltaX = mComputerAngle2 * Math.PI / 180;
                    llx = Target * Math.Cos(deltaX);
                    lly = Target * Math.Sin(deltaX);
                    // When llx equals the focus distance, the division gives an infinite value and
                    // Atan returns ±π/2 without throwing.
                    P5 = Math.Atan((lly - EDFocusDistance) / (llx - EDFocusDistance));
                    P6 = (deltaX - P5) / 2;
                    double FA_shift;
                    FA_shift = (180 / Math.PI) * P6;
                    // Corrected angles outside 0 to 90 degrees get no focus shift, so the focus
                    // angle equals the corrected angle there.
                    if (mComputerAngle2 < 0 || mComputerAngle2 > 90)
                    {
                        FA_shift = 0;
                    }
                    double FA_Com;
                    FA_Com = mComputerAngle2 + FA_shift;

                    SetTextInvoke(txtLFocusAngleCom, FA_Com.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtLFocusAngleShift, FA_shift.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    float f = 0;
                    SetTextInvoke(txtLFocusAngleCom, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtLFocusAngleShift, f.ToString(), System.Drawing.Color.Green);
                }

                double ShiftAngle;
                double AfterShiftAngle;
                if (mPixelStart > 0)
                {
                    // The shift angle is parsed only when there is a reading. A bad shift-angle
                    // text therefore fails the block only while the pixel is positive, and the
                    // after-shift box then keeps its old text, which the combined block later
                    // reads.
                    ShiftAngle = Double.Parse(txtLShiftAngle.Text, NumberStyles.Number);
                    AfterShiftAngle = mComputerAngle2 + ShiftAngle;

                    SetTextInvoke(txtLAfterShiftAngle, AfterShiftAngle.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    AfterShiftAngle = 0;
                    SetTextInvoke(txtLAfterShiftAngle, AfterShiftAngle.ToString(), System.Drawing.Color.Green);
                }
            }
            catch (System.Exception)
            {
            }

            //////////////==============================================

            try
            {
                // Same chain as the left block, using the R-prefixed input and output boxes. The
                // focus distance and target come from the same boxes the left block reads.
                double mMa = Double.Parse(txtRMa.Text, NumberStyles.Number);
                double mMb = Double.Parse(txtRMb.Text, NumberStyles.Number);
                double mMc = Double.Parse(txtRMc.Text, NumberStyles.Number);
                double mPa = Double.Parse(txtRPa.Text, NumberStyles.Number);
                double mPb = Double.Parse(txtRPb.Text, NumberStyles.Number);
                double mPc = Double.Parse(txtRPc.Text, NumberStyles.Number);
                double mCenter;
                double mMk = Double.Parse(txtRMk.Text, NumberStyles.Number);
                double mPk = Double.Parse(txtRPk.Text, NumberStyles.Number);

                mCenter = Double.Parse(txtRCnPixel.Text, NumberStyles.Number);
                // Local double that hides the bool field, as on the left. A reading of zero or
                // below writes 0 to every right output.
                double mPixelStart = Double.Parse(txtRP1.Text, NumberStyles.Number);
                double mAngle, mX, mComputerAngle;
                // Same mapping as the left: pixels below the right centre use the RMk range and
                // the M coefficients, and others use the RPk range and the P coefficients.
                if (mPixelStart < mCenter)
                {
                    mX = (mPixelStart - mCenter) * ((Math.PI / 4) / (mCenter - mMk));
                    mAngle = mMa * Math.Pow(mX, 3) + mMb * Math.Pow(mX, 2) + mMc * mX;
                }
                else
                {
                    mX = (mPixelStart - mCenter) * ((Math.PI / 4) / (mPk - mCenter));
                    mAngle = mPa * Math.Pow(mX, 3) + mPb * Math.Pow(mX, 2) + mPc * mX;
                }
                mComputerAngle = (180 / Math.PI) * mAngle + 45;

                if (mPixelStart > 0)
                {
                    SetTextInvoke(txtRComputerAngle, mComputerAngle.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    float f = 0;
                    SetTextInvoke(txtRComputerAngle, f.ToString(), System.Drawing.Color.Green);
                }

                double MG6 = Double.Parse(txtRMG6.Text, NumberStyles.Number);
                double MG5 = Double.Parse(txtRMG5.Text, NumberStyles.Number);
                double MG4 = Double.Parse(txtRMG4.Text, NumberStyles.Number);
                double MG3 = Double.Parse(txtRMG3.Text, NumberStyles.Number);
                double MG2 = Double.Parse(txtRMG2.Text, NumberStyles.Number);
                double MG1 = Double.Parse(txtRMG1.Text, NumberStyles.Number);
                double PG6 = Double.Parse(txtRPG6.Text, NumberStyles.Number);
                double PG5 = Double.Parse(txtRPG5.Text, NumberStyles.Number);
                double PG4 = Double.Parse(txtRPG4.Text, NumberStyles.Number);
                double PG3 = Double.Parse(txtRPG3.Text, NumberStyles.Number);
                double PG2 = Double.Parse(txtRPG2.Text, NumberStyles.Number);
                double PG1 = Double.Parse(txtRPG1.Text, NumberStyles.Number);
                double gx, mAngle2, mComputerAngle2;
                gx = mAngle;
                // The sign of the right cubic's result picks the RMG or RPG correction set.
                if (gx < 0)
                {
                    mAngle2 = MG6 * Math.Pow(gx, 6) + MG5 * Math.Pow(gx, 5) + MG4 * Math.Pow(gx, 4) + MG3 * Math.Pow(gx, 3) + MG2 * Math.Pow(gx, 2) + MG1 * Math.Pow(gx, 1);
                }
                else
                {
                    mAngle2 = PG6 * Math.Pow(gx, 6) + PG5 * Math.Pow(gx, 5) + PG4 * Math.Pow(gx, 4) + PG3 * Math.Pow(gx, 3) + PG2 * Math.Pow(gx, 2) + PG1 * Math.Pow(gx, 1);
                }
                mComputerAngle2 = mComputerAngle + (180 / Math.PI) * mAngle2;

                if (mPixelStart > 0)
                {
                    SetTextInvoke(txtRComputerAngle6, mComputerAngle2.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    float f = 0;
                    SetTextInvoke(txtRComputerAngle6, f.ToString(), System.Drawing.Color.Green);
                }

                double EDFocusDistance, Target;
                EDFocusDistance = Double.Parse(txtLEDFocusDistance.Text, NumberStyles.Number);
                Target = Double.Parse(txtTarget.Text, NumberStyles.Number);
                if (mPixelStart > 0)
                {
                    double llx, lly, P5, P6;
                    double deltaX = mComputerAngle2 * Math.PI / 180;
                    llx = Target * Math.Cos(deltaX);
                    lly = Target * Math.Sin(deltaX);
                    P5 = Math.Atan((lly - EDFocusDistance) / (llx - EDFocusDistance));
                    P6 = (deltaX - P5) / 2;
                    double FA_shift;
                    FA_shift = (180 / Math.PI) * P6;
                    // The same 0 to 90 degree limit applies as on the left.
                    if (mComputerAngle2 < 0 || mComputerAngle2 > 90)
                    {
                        FA_shift = 0;
                    }
                    double FA_Com;
                    FA_Com = mComputerAngle2 + FA_shift;

                    SetTextInvoke(txtRFocusAngleCom, FA_Com.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtRFocusAngleShift, FA_shift.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    float f = 0;
                    SetTextInvoke(txtRFocusAngleCom, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtRFocusAngleShift, f.ToString(), System.Drawing.Color.Green);
                }
                double ShiftAngle;
                double AfterShiftAngle;
                if (mPixelStart > 0)
                {
                    ShiftAngle = Double.Parse(txtRShiftAngle.Text, NumberStyles.Number);
                    AfterShiftAngle = mComputerAngle2 + ShiftAngle;

                    SetTextInvoke(txtRAfterShiftAngle, AfterShiftAngle.ToString(), System.Drawing.Color.Green);
                }
                else
                {
                    AfterShiftAngle = 0;

                    SetTextInvoke(txtRAfterShiftAngle, AfterShiftAngle.ToString(), System.Drawing.Color.Green);
                }
            }
            catch (System.Exception)
            {
            }

            //////////////==============================================

            try
            {
                // Combined block. It needs a positive pixel reading on both sides; otherwise all
                // eight position and focus boxes show 0.
                double X1, Y1;
                double mPixelStart = Double.Parse(txtLP1.Text, NumberStyles.Number);
                double rPixelStart = Double.Parse(txtRP1.Text, NumberStyles.Number);

                double EDFocusDistance;
                EDFocusDistance = Double.Parse(txtLEDFocusDistance.Text, NumberStyles.Number);

                if (mPixelStart > 0 && rPixelStart > 0)
                {
                    // These parses store into shared fields, the same mHSize that btnHSize_Click
                    // sends. Each tick therefore overwrites those fields with the current box text
                    // even when nothing is sent. A value outside 0 to 65535 throws and ends the
                    // block.
                    mHSize = UInt16.Parse(txtHSize.Text, NumberStyles.Number);
                    mLSpace = UInt16.Parse(txtLSpace.Text, NumberStyles.Number);
                    mRSpace = UInt16.Parse(txtRSpace.Text, NumberStyles.Number);
                    mTSpace = UInt16.Parse(txtTSpace.Text, NumberStyles.Number);
                    double HL;
                    // The UInt16 subtraction is done in int, so spaces larger than the size give a
                    // negative width instead of wrapping around.
                    HL = mHSize - mLSpace - mRSpace;

                    double mAngle, rAngle;
                    double LFA, RFA;
                    // Uses whatever text the after-shift boxes hold when this runs, so the values
                    // come from the first two blocks rather than from recomputing them.
                    mAngle = Double.Parse(txtLAfterShiftAngle.Text, NumberStyles.Number);
                    rAngle = Double.Parse(txtRAfterShiftAngle.Text, NumberStyles.Number);
                    LFA = mAngle * Math.PI / 180;
                    RFA = rAngle * Math.PI / 180;

                    double L1, L2, Y11, y21;
                    // Solves for a point with y = x·tan(LFA) and HL − x = y·tan(RFA). The left
                    // angle is measured from the width axis and the right angle from the depth
                    // axis. Example: HL 1000 and both angles at 45° give Y11 = 1000/2 = 500 and
                    // y21 = 500.
                    L1 = Math.Tan(LFA);
                    L2 = Math.Tan(RFA);
                    Y11 = HL / (L1 * L2 + 1);
                    y21 = Y11 * L1;
                    // Shifts the solution by the left and top spaces into full-frame coordinates.
                    // In the example with zero spaces, X1 = 500 and Y1 = 500.
                    X1 = Y11 + mLSpace;
                    Y1 = y21 + mTSpace;
                    //================================================
                    SetTextInvoke(txtX_Length_Shift_Computer, X1.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtY_Length_Shift_Computer, Y1.ToString(), System.Drawing.Color.Green);
                    //================================================

                    double lfa1, lfa2, lfa3, lfa4, LFA1_2;
                    double lfa_shift;
                    // Left focus correction: the half difference between the left angle and the
                    // direction from (ED, ED) to the solved point. With ED 0 and the 45/45
                    // example, lfa1 is π/4 and the shift is 0.
                    lfa1 = Math.Atan((y21 - EDFocusDistance) / (Y11 - EDFocusDistance));
                    lfa2 = (LFA - lfa1) / 2;
                    lfa3 = (180 / Math.PI) * lfa2;
                    // Only the displayed left shift is zeroed for angles outside 0 to 90. The
                    // radian angle lfa4 below still adds the unzeroed lfa2.
                    if (mAngle < 0 || mAngle > 90)
                    {
                        lfa3 = 0;
                    }
                    lfa_shift = mAngle + lfa3;
                    // lfa4 stays in radians and feeds the second triangulation below.
                    lfa4 = LFA + lfa2;
                    LFA1_2 = lfa4;
                    //===================================

                    SetTextInvoke(txtLFA, lfa_shift.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtLFA_Shift, lfa3.ToString(), System.Drawing.Color.Green);
                    //===================================
                    double rfa1, rfa2, rfa3, rfa4, rfa_shift;
                    // The right correction measures the remaining width HL − Y11 against the depth
                    // y21, matching how the right angle is defined above.
                    rfa1 = Math.Atan((HL - Y11 - EDFocusDistance) / (y21 - EDFocusDistance));
                    rfa2 = (RFA - rfa1) / 2;
                    rfa3 = (180 / Math.PI) * rfa2;
                    if (rAngle < 0 || rAngle > 90)
                    {
                        rfa3 = 0;
                    }
                    // Mirrors the left: the displayed right shift is zeroed outside 0 to 90, while
                    // rfa4 keeps the unzeroed half difference.
                    rfa_shift = rAngle + rfa3;
                    rfa4 = RFA + rfa2;
                    //===================================
                    SetTextInvoke(txtRFA, rfa_shift.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtRFA_Shift, rfa3.ToString(), System.Drawing.Color.Green);
                    //===================================
                    double XF1, XF2, XF3;
                    // Repeats the triangulation with the focus-corrected angles. With no
                    // correction (the 45/45, ED 0 example), XF and YF equal X1 and Y1.
                    XF1 = HL / (Math.Tan(LFA1_2) * Math.Tan(rfa4) + 1);
                    XF2 = XF1 * Math.Tan(LFA1_2);

                    XF3 = XF1 + mLSpace;
                    double YF3 = XF2 + mTSpace;
                    //===================================
                    SetTextInvoke(txtXF_Length, XF3.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtYF_Length, YF3.ToString(), System.Drawing.Color.Green);
                    //===================================
                }
                else
                {
                    // With either side lacking a reading, every combined output shows 0 and the
                    // shared size and space fields are not reparsed.
                    double f = 0;
                    SetTextInvoke(txtX_Length_Shift_Computer, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtY_Length_Shift_Computer, f.ToString(), System.Drawing.Color.Green);

                    SetTextInvoke(txtLFA, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtLFA_Shift, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtRFA, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtRFA_Shift, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtXF_Length, f.ToString(), System.Drawing.Color.Green);
                    SetTextInvoke(txtYF_Length, f.ToString(), System.Drawing.Color.Green);
                }
            }
            catch (System.Exception)
            {
            }

            // Both auto-data checks run every tick after the three blocks, whether or not those
            // blocks failed.
            Check_LAutoData();
            Check_RAutoData();
        }

        /// <summary>
        /// Fixes the window size on load and closes the installer configuration form if that
        /// reference is set.
        /// </summary>
        private void frmDistortion2_Load(object sender, EventArgs e)
        {
            this.Width = 801;
            this.Height = 914;

            if (pFrmMain.pFrmInstallerConfig != null)
            {
                pFrmMain.pFrmInstallerConfig.Close();
            }
            // Requests every stored value first, so replies can fill the boxes before any send.
            btnRead_Click(null, null);

            // Repeats the request for any side limit whose field is still zero at this point.
            if (mLMin == 0) RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMin);
            if (mLMax == 0) RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMax);
            if (mRMin == 0) RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMin);
            if (mRMax == 0) RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMax);
            // The pixel-start handler runs last, after all requests have been queued.
            btnPixelStart_Click(null, null);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Clears both start flags and sends each new state, then disables auto data on both
            // sides with 0 before the form closes.
            mDegreeStart = false;
            SendDegreeStart(mDegreeStart);
            mPixelStart = false;
            SendPixelStart(mPixelStart);
            Enable_LAutoData(0);
            Enable_RAutoData(0);

            this.Close();
        }

        private void btnDistortionState_Click(object sender, EventArgs e)
        {
            try
            {
                // A value that is not a whole number in 0 to 65535 throws. In that case nothing is
                // sent and the text colour stays unchanged.
                mDistortionState = UInt16.Parse(txtDistortionState.Text, NumberStyles.Number);
                SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDDistortionState, BitConverter.GetBytes(mDistortionState));
                txtDistortionState.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sends every left-camera value: first the centre pixel and the two scale limits, then the
        /// cubic coefficients, the sixth-order coefficients and the lens pixels. Then it asks the
        /// device to save. Each send parses its own field and skips it on failure, leaving its box
        /// not blue, so the save can store a mix of new and old values.
        /// </summary>
        private void btnLSendABC_Click(object sender, EventArgs e)
        {
            btnLCnPixel_Click(null, null);
            btnLMk_Click(null, null);
            btnLPk_Click(null, null);

            btnLMa_Click(null, null);
            btnLMb_Click(null, null);
            btnLMc_Click(null, null);
            btnLPa_Click(null, null);
            btnLPb_Click(null, null);
            btnLPc_Click(null, null);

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

            btnLLensPixelBasis_Click(null, null);

            btnLLensPixel_Click(null, null);
            
            btnSaveNow_Click(null, null);

        }
        /// <summary>
        /// Right-side counterpart of btnLSendABC_Click, with the same order and the same save
        /// request at the end. A field that fails to parse is skipped without stopping the rest.
        /// </summary>
        private void btnRSendABC_Click(object sender, EventArgs e)
        {
            btnRCnPixel_Click(null, null);
            btnRMk_Click(null, null);
            btnRPk_Click(null, null);

            btnRMa_Click(null, null);
            btnRMb_Click(null, null);
            btnRMc_Click(null, null);
            btnRPa_Click(null, null);
            btnRPb_Click(null, null);
            btnRPc_Click(null, null);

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

            btnRLensPixelBasis_Click(null, null);
            
            btnRLensPixel_Click(null, null);
            

            btnSaveNow_Click(null, null);

        }

        /// <summary>
        /// Each coefficient handler parses the text as a 4-byte float, sends those bytes under the
        /// matching parameter id and then marks its field blue. The float loses precision compared
        /// with the double that the timer shows.
        /// </summary>
        private void btnLMG6_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed parse skips both the send and the colour change. The field keeps its
                // last good value, which btnLSendABC_Click does not resend.
                mLMG6 = Single.Parse(txtLMG6.Text, NumberStyles.Number);
                // BitConverter produces the four bytes in the machine's byte order. The left
                // coefficients go out under the unprefixed MG and PG ids.
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG6, BitConverter.GetBytes(mLMG6));
                txtLMG6.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLMG5_Click(object sender, EventArgs e)
        {
            try
            {
                mLMG5 = Single.Parse(txtLMG5.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG5, BitConverter.GetBytes(mLMG5));
                txtLMG5.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLMG4_Click(object sender, EventArgs e)
        {
            try
            {
                mLMG4 = Single.Parse(txtLMG4.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG4, BitConverter.GetBytes(mLMG4));
                txtLMG4.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLMG3_Click(object sender, EventArgs e)
        {
            try
            {
                mLMG3 = Single.Parse(txtLMG3.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG3, BitConverter.GetBytes(mLMG3));
                txtLMG3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLMG2_Click(object sender, EventArgs e)
        {
            try
            {
                mLMG2 = Single.Parse(txtLMG2.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG2, BitConverter.GetBytes(mLMG2));
                txtLMG2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLMG1_Click(object sender, EventArgs e)
        {
            try
            {
                mLMG1 = Single.Parse(txtLMG1.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG1, BitConverter.GetBytes(mLMG1));
                txtLMG1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLPG6_Click(object sender, EventArgs e)
        {
            try
            {
                mLPG6 = Single.Parse(txtLPG6.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG6, BitConverter.GetBytes(mLPG6));
                txtLPG6.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLPG5_Click(object sender, EventArgs e)
        {
            try
            {
                mLPG5 = Single.Parse(txtLPG5.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG5, BitConverter.GetBytes(mLPG5));
                txtLPG5.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLPG4_Click(object sender, EventArgs e)
        {
            try
            {
                mLPG4 = Single.Parse(txtLPG4.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG4, BitConverter.GetBytes(mLPG4));
                txtLPG4.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLPG3_Click(object sender, EventArgs e)
        {
            try
            {
                mLPG3 = Single.Parse(txtLPG3.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG3, BitConverter.GetBytes(mLPG3));
                txtLPG3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLPG2_Click(object sender, EventArgs e)
        {
            try
            {
                mLPG2 = Single.Parse(txtLPG2.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG2, BitConverter.GetBytes(mLPG2));
                txtLPG2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnLPG1_Click(object sender, EventArgs e)
        {
            try
            {
                mLPG1 = Single.Parse(txtLPG1.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG1, BitConverter.GetBytes(mLPG1));
                txtLPG1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        ////////////////////////////////////////////////////

        private void btnRMG6_Click(object sender, EventArgs e)
        {
            try
            {
                // The right-side coefficients use the R-prefixed ids, which are the ones
                // btnRead_Click requests for the right side.
                mRMG6 = Single.Parse(txtRMG6.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG6, BitConverter.GetBytes(mRMG6));
                txtRMG6.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRMG5_Click(object sender, EventArgs e)
        {
            try
            {
                mRMG5 = Single.Parse(txtRMG5.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG5, BitConverter.GetBytes(mRMG5));
                txtRMG5.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRMG4_Click(object sender, EventArgs e)
        {
            try
            {
                mRMG4 = Single.Parse(txtRMG4.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG4, BitConverter.GetBytes(mRMG4));
                txtRMG4.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRMG3_Click(object sender, EventArgs e)
        {
            try
            {
                mRMG3 = Single.Parse(txtRMG3.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG3, BitConverter.GetBytes(mRMG3));
                txtRMG3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRMG2_Click(object sender, EventArgs e)
        {
            try
            {
                mRMG2 = Single.Parse(txtRMG2.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG2, BitConverter.GetBytes(mRMG2));
                txtRMG2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRMG1_Click(object sender, EventArgs e)
        {
            try
            {
                mRMG1 = Single.Parse(txtRMG1.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG1, BitConverter.GetBytes(mRMG1));
                txtRMG1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRPG6_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern for the right positive-side sixth-order coefficient. A blue colour
                // means this send call ran, not that a reply arrived.
                mRPG6 = Single.Parse(txtRPG6.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG6, BitConverter.GetBytes(mRPG6));
                txtRPG6.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRPG5_Click(object sender, EventArgs e)
        {
            try
            {
                mRPG5 = Single.Parse(txtRPG5.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG5, BitConverter.GetBytes(mRPG5));
                txtRPG5.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRPG4_Click(object sender, EventArgs e)
        {
            try
            {
                mRPG4 = Single.Parse(txtRPG4.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG4, BitConverter.GetBytes(mRPG4));
                txtRPG4.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRPG3_Click(object sender, EventArgs e)
        {
            try
            {
                mRPG3 = Single.Parse(txtRPG3.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG3, BitConverter.GetBytes(mRPG3));
                txtRPG3.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRPG2_Click(object sender, EventArgs e)
        {
            try
            {
                mRPG2 = Single.Parse(txtRPG2.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG2, BitConverter.GetBytes(mRPG2));
                txtRPG2.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        private void btnRPG1_Click(object sender, EventArgs e)
        {
            try
            {
                mRPG1 = Single.Parse(txtRPG1.Text, NumberStyles.Number);
                SendDataSingle((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG1, BitConverter.GetBytes(mRPG1));
                txtRPG1.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// Only queues requests, one per parameter id. Nothing here waits for or applies the
        /// replies.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRma);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRmb);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRmc);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRpa);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPb);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPc);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPLens1);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPLens2);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMLens1);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMLens2);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLma);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLmb);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLmc);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpa);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpb);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLpc);

            // Requests the four side limits that frmDistortion2_Load checks against zero.
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMin);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMax);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMin);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMax);

            // Requests the two MM values, the frame size and the lens-limit pixels, the start
            // flags and the centre pixel.
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMMInc);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMM);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopHSize);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopVSize);

            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLPk);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMk);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopDegreeStart2);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopDegreeStart);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPixelStart);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopCnPixel);

            // Left sixth-order coefficients use the unprefixed ids; the right block follows under
            // the R-prefixed ids.
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG6);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG5);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG4);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG3);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG2);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopMG1);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG6);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG5);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG4);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG3);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG2);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPG1);

            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG6);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG5);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG4);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG3);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG2);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMG1);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG6);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG5);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG4);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG3);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG2);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRPG1);
            // Distortion state and the right save value are requested after the coefficients.
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDDistortionState);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRForSave);
            ////////========================================
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot7);
            // Requests the plot values one by one in the listed order.
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot8);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot9);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot10);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot11);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot12);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot13);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot15);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot16);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot20);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot21);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot22);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot23);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot24);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot25);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot26);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot28);
            RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopPlot29);
        }

        /// <summary>
        /// Sends the horizontal size as two bytes. The timer also reparses the same field from this
        /// box whenever both sides have readings.
        /// </summary>
        private void btnHSize_Click(object sender, EventArgs e)
        {
            try
            {
                // Text outside 0 to 65535 or not numeric throws, so nothing is sent and the colour
                // is not set to blue.
                mHSize = UInt16.Parse(txtHSize.Text, NumberStyles.Number);
                SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopHSize, BitConverter.GetBytes(mHSize));
                txtHSize.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Vertical size follows the same parse, send and colour steps. The timer does not use it.
        /// </summary>
        private void btnVSize_Click(object sender, EventArgs e)
        {
            try
            {
                mVSize = UInt16.Parse(txtVSize.Text, NumberStyles.Number);
                SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopVSize, BitConverter.GetBytes(mVSize));
                txtVSize.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }
    }

}
