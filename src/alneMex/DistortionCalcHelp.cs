/*
 * Fits polynomial models that turn pixel positions into angles in radians, using calibration
 * samples held in four lists, LP, LM, RP and RM. Samples arrive through AddValue or AddValueAngle.
 * AddValue converts a millimetre position into a target angle using the frame geometry that
 * InitValue sets. AddValueAngle takes a degree offset directly. DoCalc, DoCalcLeft and DoCalcRight
 * fit each list to a cubic without a constant term, and DoCalcLeft6 and DoCalcRight6 then fit a
 * sixth-degree correction to that cubic's residuals. A second path runs initBasicTable, then
 * BasicTableAddValueAngle, then a BasicTable*Calc method, which rescales a built-in reference
 * table through the measured points, runs the left-side fits and clears the lists, leaving every
 * result in public fields.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Drawing.Imaging;

namespace alneMex
{
    /// <summary>
    /// Fields come in four parallel families with the prefixes LP, LM, RP and RM. Each branch of a
    /// fit method reads and writes only the list, sums, scale factor and coefficients that carry
    /// its own prefix.
    /// </summary>
    public class DistortionCalcHelp
    {
        /// <summary>
        /// One calibration sample. AddValue or AddValueAngle fills pixel, mm and rad_y. Every later
        /// fit over the sample's list overwrites pixel_img and rad_x in place, so these two fields
        /// always reflect the most recent fit that touched the list.
        /// </summary>
        public class AngleDataStruct
        {
            /// <summary>
            /// After AddValue this holds the input re-measured from the relevant margin. After
            /// AddValueAngle it holds the degree value itself. DoCalcLeft and DoCalcRight compare
            /// it with == against 0, 45 and -45.
            /// </summary>
            public double mm;
            public double pixel;

            /// <summary>
            /// The target angle in radians that the cubic fit is asked to reproduce from rad_x.
            /// </summary>
            public double rad_y;
            /// <summary>
            /// The pixel minus the side's reference pixel. That reference is the mask pixel in
            /// DoCalc and the pixel of the mm == 0 sample in DoCalcLeft and DoCalcRight. A value of
            /// zero here always gives rad_x of zero.
            /// </summary>
            public double pixel_img;
            /// <summary>
            /// pixel_img multiplied by the side's radians-per-pixel factor. It is the independent
            /// variable x of the cubic fit.
            /// </summary>
            public double rad_x;
        }

        /// <summary>
        /// An angle/pixel pair, used for the reference table, the user inputs and the derived
        /// corner tables. It does not override Equals, so List.IndexOf in the corner methods
        /// matches by reference.
        /// </summary>
        public class BasicTableDataStruct
        {
            public BasicTableDataStruct(double Angle, double Pixel)
            {
                angle = Angle;
                pixel = Pixel;
            }
            public double angle;
            public double pixel;
        }

        /// <summary>
        /// The sample lists, one per side. The constructor creates them once. initBasicTable and
        /// the corner methods only clear them and never replace them, so a reference taken earlier
        /// stays attached to the live list.
        /// </summary>
        public List<AngleDataStruct> LP, LM, RP, RM;

        /// <summary>
        /// L and H are the outer extents given to InitValue. LL and HH are those extents minus both
        /// matching margins.
        /// </summary>
        public double L, H;
        public double LL, HH;
        /// <summary>
        /// Each basis is an outer extent minus one margin and HalfPuck. AddValue divides the
        /// converted mm by one of these inside an arctangent, so each must be nonzero before
        /// samples are added.
        /// </summary>
        public double Puck23Basis_Left, Puck34Basis_Left, Puck21Basis_Right, Puck23Basis_Right;
        /// <summary>
        /// The converted mm at which AddValue's rad_y comes out as zero. Each value equals one of
        /// the Puck*Basis values. DoCalc takes the sample within 0.1 of this length as the side's
        /// reference pixel.
        /// </summary>
        public double PuckCornerLength_LP, PuckCornerLength_LM, PuckCornerLength_RP, PuckCornerLength_RM;
        /// <summary>
        /// Angles in radians that AddValue subtracts, shifting each side's target angle so it is
        /// zero at the corner length.
        /// </summary>
        public double DL0, DR0;
        /// <summary>
        /// Radians-per-pixel scale factors, one per side, set by DoCalc or by
        /// DoCalcLeft/DoCalcRight.
        /// </summary>
        public double D_DPP_LM, D_DPP_LP, D_DPP_RM, D_DPP_RP;
        public double HalfPuck;
        public double FrameMargin_L, FrameMargin_R, FrameMargin_B, FrameMargin_T;

        /// <summary>
        /// The normal-equation sums of the cubic fit. Indices 0 to 4 hold the sums of rad_x^6 down
        /// to rad_x^2. Indices 5 to 7 hold the sums of rad_y times rad_x^3, rad_x^2 and rad_x.
        /// </summary>
        public double[] LPcm, LMcm, RPcm, RMcm;
        /// <summary>
        /// The pixel of the sample that DoCalc found at the corner length. Every other pixel of
        /// that side is measured from it.
        /// </summary>
        public double LP_Mask, LM_Mask, RP_Mask, RM_Mask;

        /// <summary>
        /// The coefficients of rad_y ≈ a·x³ + b·x² + c·x, where x is rad_x. There is no constant
        /// term, so every fitted curve gives angle zero at the reference pixel.
        /// </summary>
        public double LPa, LMa, RPa, RMa;
        public double LPb, LMb, RPb, RMb;
        public double LPc, LMc, RPc, RMc;
        /// <summary>
        /// The power sums for the sixth-degree fit. Index k holds the sum of YY^k for k from 2 to
        /// 12. Indices 0 and 1 stay zero because the 6×6 system never reads them.
        /// </summary>
        public double[] LP6cm, LM6cm, RP6cm, RM6cm;
        /// <summary>
        /// The right-hand sums for the sixth-degree fit. Index k holds the sum of residual·YY^k for
        /// k from 1 to 6. Index 0 stays zero.
        /// </summary>
        public double[] LP6cmy, LM6cmy, RP6cmy, RM6cmy;
        /// <summary>
        /// The correction coefficients fitted to the cubic's residual. Letter a goes with YY^6, b
        /// with YY^5 and so on down to f with YY^1.
        /// </summary>
        public double LP6a, LM6a, RP6a, RM6a;
        public double LP6b, LM6b, RP6b, RM6b;
        public double LP6c, LM6c, RP6c, RM6c;
        public double LP6d, LM6d, RP6d, RM6d;
        public double LP6e, LM6e, RP6e, RM6e;
        public double LP6f, LM6f, RP6f, RM6f;

        /// <summary>
        /// The last 6×6 system matrix and right-hand vector of each sixth-degree fit, kept after
        /// the fit returns. DataX[i,j] holds the sum of YY^(12−i−j), and DataY[i,0] holds the
        /// residual sum for YY^(6−i).
        /// </summary>
        public double[,] LPDataX, LPDataY;
        public double[,] LMDataX, LMDataY;
        public double[,] RPDataX, RPDataY;
        public double[,] RMDataX, RMDataY;

        /// <summary>
        /// BasicTable is the fixed reference that initBasicTable fills. The *UserInput lists
        /// collect measured points per corner. The *Table lists hold the reference after it has
        /// been rescaled through those points.
        /// </summary>
        public List<BasicTableDataStruct> BasicTable;
        public List<BasicTableDataStruct> LtUserInput, RtUserInput, LbUserInput, RbUserInput;
        public List<BasicTableDataStruct> LtTable, RtTable, RbTable, LbTable;

        /// <summary>
        /// Orders entries by ascending angle for List.Sort. Equal angles return 0, and List.Sort is
        /// not stable, so duplicate angles can end up in either order.
        /// </summary>
        static int BasicTableDataCompare(BasicTableDataStruct x, BasicTableDataStruct y)
        {
            if (x.angle == y.angle) return 0;
            else if (x.angle < y.angle) return -1;
            else return 1;
        }

        /// <summary>
        /// Looks up an entry with an exact double comparison. If no entry has exactly this angle,
        /// Find returns null and reading pixel throws a NullReferenceException.
        /// </summary>
        public double BasicTableFindPixel(List<BasicTableDataStruct> Table, double Angle)
        {
            BasicTableDataStruct Data = Table.Find(d => d.angle == Angle);
            return Data.pixel;
        }

        /// <summary>
        /// Looks up an exact match in BasicTable. It returns null for any angle that is not one of
        /// the table's steps, such as 0.5.
        /// </summary>
        public BasicTableDataStruct BasicTableFindAngle(double Angle)
        {
            return BasicTable.Find(d => d.angle == Angle);
        }

        /// <summary>
        /// Returns true only when the angle is exactly one of the table's 1.25-degree steps from 0
        /// to 90.
        /// </summary>
        public bool BasicTableIsAngle(double Angle)
        {
            BasicTableDataStruct Data = BasicTableFindAngle(Angle);
            if (Data != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the stored pixel when the angle is exactly in the table. Otherwise it
        /// interpolates linearly between the nearest lower and nearest higher table angles, found
        /// by a full scan that does not assume the table is sorted. For example, 0.625 lies between
        /// 0 (134.6879883) and 1.25 (162.8091648), which gives 148.7485766. Below 0 or above 90 one
        /// neighbour stays null, and the return line throws a NullReferenceException. BasicTable
        /// must already be filled by initBasicTable.
        /// </summary>
        public double BasicTableGetPixel(double Angle)
        {
            BasicTableDataStruct Data = BasicTableFindAngle(Angle);
            if (Data != null)
            {
                return Data.pixel;
            }

            BasicTableDataStruct LowData = null;
            BasicTableDataStruct HightData = null;
            // Keeps the closest angle strictly below the request and the closest angle strictly
            // above it. Entries equal to the request were already handled by the Find above.
            foreach (BasicTableDataStruct basicData in BasicTable)
            {
                if (basicData.angle < Angle)
                {
                    if (LowData == null)
                    {
                        LowData = basicData;
                    }
                    else if (LowData.angle < basicData.angle)
                    {
                        LowData = basicData;
                    }
                }
                else if (basicData.angle > Angle)
                {
                    if (HightData == null)
                    {
                        HightData = basicData;
                    }
                    else if (HightData.angle > basicData.angle)
                    {
                        HightData = basicData;
                    }
                }
                else if (basicData.angle == Angle)
                {
                    return basicData.pixel;
                }
            }
            // Adds to the lower pixel the distance from the lower angle times the segment's slope
            // in pixels per degree. Here the slope is 28.1211765 / 1.25 = 22.4969412, and 0.625 ·
            // 22.4969412 = 14.0605883 is added to 134.6879883.
            return ((Angle - LowData.angle) * (((HightData.pixel - LowData.pixel) / (HightData.angle - LowData.angle))) + LowData.pixel);
        }

        /// <summary>
        /// Resets the table path. Each list is cleared if it exists and created if it is null, then
        /// BasicTable is refilled. BasicTableAddValueAngle and the BasicTable*Calc methods use
        /// these lists without any null check, so this method must run first.
        /// </summary>
        public void initBasicTable()
        {
            // Clearing keeps the same list object, so any reference to it held elsewhere also sees
            // the reset.
            if (LtUserInput != null)
            {
                LtUserInput.Clear();
            }
            else
            {
                LtUserInput = new List<BasicTableDataStruct>();
            }
            if (RtUserInput != null)
            {
                RtUserInput.Clear();
            }
            else
            {
                RtUserInput = new List<BasicTableDataStruct>();
            }
            if (LbUserInput != null)
            {
                LbUserInput.Clear();
            }
            else
            {
                LbUserInput = new List<BasicTableDataStruct>();
            }
            if (RbUserInput != null)
            {
                RbUserInput.Clear();
            }
            else
            {
                RbUserInput = new List<BasicTableDataStruct>();
            }

            if (LtTable != null)
            {
                LtTable.Clear();
            }
            else
            {
                LtTable = new List<BasicTableDataStruct>();
            }
            if (RtTable != null)
            {
                RtTable.Clear();
            }
            else
            {
                RtTable = new List<BasicTableDataStruct>();
            }
            if (LbTable != null)
            {
                LbTable.Clear();
            }
            else
            {
                LbTable = new List<BasicTableDataStruct>();
            }
            if (RbTable != null)
            {
                RbTable.Clear();
            }
            else
            {
                RbTable = new List<BasicTableDataStruct>();
            }
             
            // BasicTable is cleared before it is refilled, so calling this method again does not
            // duplicate entries.
            if(BasicTable!=null)
            {
                BasicTable.Clear();
            }
            else
            {
                BasicTable = new List<BasicTableDataStruct>();
            }
            // Loads 73 reference points at angles 0 to 90 in 1.25-degree steps. Multiples of 1.25
            // are exact in double, so the == lookups find these entries, and subtracting 45 later
            // yields exactly -45, 0 and 45 for DoCalcLeft's presence checks.
            BasicTable.Add(new BasicTableDataStruct(0, 134.6879883));
            BasicTable.Add(new BasicTableDataStruct(1.25, 162.8091648));
            BasicTable.Add(new BasicTableDataStruct(2.5, 190.2732284));
            BasicTable.Add(new BasicTableDataStruct(3.75, 216.8120744));
            BasicTable.Add(new BasicTableDataStruct(5, 242.5358111));
            BasicTable.Add(new BasicTableDataStruct(6.25, 267.9890043));
            BasicTable.Add(new BasicTableDataStruct(7.5, 292.7854881));
            BasicTable.Add(new BasicTableDataStruct(8.75, 316.2943395));
            BasicTable.Add(new BasicTableDataStruct(10, 339.7166628));
            BasicTable.Add(new BasicTableDataStruct(11.25, 362.1423174));
            BasicTable.Add(new BasicTableDataStruct(12.5, 384.3931403));
            BasicTable.Add(new BasicTableDataStruct(13.75, 405.6155064));
            BasicTable.Add(new BasicTableDataStruct(15, 426.5325731));
            BasicTable.Add(new BasicTableDataStruct(16.25, 446.8931651));
            BasicTable.Add(new BasicTableDataStruct(17.5, 466.8201645));
            BasicTable.Add(new BasicTableDataStruct(18.75, 486.0132346));
            BasicTable.Add(new BasicTableDataStruct(20, 504.8887646));
            BasicTable.Add(new BasicTableDataStruct(21.25, 523.3159475));
            BasicTable.Add(new BasicTableDataStruct(22.5, 541.5864984));
            BasicTable.Add(new BasicTableDataStruct(23.75, 559.3767033));
            BasicTable.Add(new BasicTableDataStruct(25, 576.8425362));
            BasicTable.Add(new BasicTableDataStruct(26.25, 593.9847653));
            BasicTable.Add(new BasicTableDataStruct(27.5, 610.8837494));
            BasicTable.Add(new BasicTableDataStruct(28.75, 627.5518252));
            BasicTable.Add(new BasicTableDataStruct(30, 644.0098647));
            BasicTable.Add(new BasicTableDataStruct(31.25, 660.1567171));
            BasicTable.Add(new BasicTableDataStruct(32.5, 676.1165155));
            BasicTable.Add(new BasicTableDataStruct(33.75, 692.1449233));
            BasicTable.Add(new BasicTableDataStruct(35, 707.8594177));
            BasicTable.Add(new BasicTableDataStruct(36.25, 723.5407321));
            BasicTable.Add(new BasicTableDataStruct(37.5, 738.9757922));
            BasicTable.Add(new BasicTableDataStruct(38.75, 754.3918346));
            BasicTable.Add(new BasicTableDataStruct(40, 769.844378));
            BasicTable.Add(new BasicTableDataStruct(41.25, 785.0330161));
            BasicTable.Add(new BasicTableDataStruct(42.5, 800.3599476));
            BasicTable.Add(new BasicTableDataStruct(43.75, 815.638123));
            BasicTable.Add(new BasicTableDataStruct(45, 830.6790269));
            BasicTable.Add(new BasicTableDataStruct(46.25, 846.0851028));
            BasicTable.Add(new BasicTableDataStruct(47.5, 861.3292741));
            BasicTable.Add(new BasicTableDataStruct(48.75, 876.4223777));
            BasicTable.Add(new BasicTableDataStruct(50, 891.8905149));
            BasicTable.Add(new BasicTableDataStruct(51.25, 907.1012302));
            BasicTable.Add(new BasicTableDataStruct(52.5, 922.4114605));
            BasicTable.Add(new BasicTableDataStruct(53.75, 938.0778162));
            BasicTable.Add(new BasicTableDataStruct(55, 953.4754972));
            BasicTable.Add(new BasicTableDataStruct(56.25, 969.3513346));
            BasicTable.Add(new BasicTableDataStruct(57.5, 985.2297384));
            BasicTable.Add(new BasicTableDataStruct(58.75, 1001.210779));
            BasicTable.Add(new BasicTableDataStruct(60, 1017.320073));
            BasicTable.Add(new BasicTableDataStruct(61.25, 1033.78151));
            BasicTable.Add(new BasicTableDataStruct(62.5, 1050.554165));
            BasicTable.Add(new BasicTableDataStruct(63.75, 1067.163572));
            BasicTable.Add(new BasicTableDataStruct(65, 1084.399955));
            BasicTable.Add(new BasicTableDataStruct(66.25, 1101.747205));
            BasicTable.Add(new BasicTableDataStruct(67.5, 1119.575017));
            BasicTable.Add(new BasicTableDataStruct(68.75, 1137.536631));
            BasicTable.Add(new BasicTableDataStruct(70, 1155.919461));
            BasicTable.Add(new BasicTableDataStruct(71.25, 1174.925195));
            BasicTable.Add(new BasicTableDataStruct(72.5, 1193.998319));
            BasicTable.Add(new BasicTableDataStruct(73.75, 1213.631106));
            BasicTable.Add(new BasicTableDataStruct(75, 1233.928904));
            BasicTable.Add(new BasicTableDataStruct(76.25, 1254.657242));
            BasicTable.Add(new BasicTableDataStruct(77.5, 1275.697632));
            BasicTable.Add(new BasicTableDataStruct(78.75, 1297.80718));
            BasicTable.Add(new BasicTableDataStruct(80, 1320.05305));
            BasicTable.Add(new BasicTableDataStruct(81.25, 1343.095338));
            BasicTable.Add(new BasicTableDataStruct(82.5, 1366.945812));
            BasicTable.Add(new BasicTableDataStruct(83.75, 1391.414707));
            BasicTable.Add(new BasicTableDataStruct(85, 1416.406685));
            BasicTable.Add(new BasicTableDataStruct(86.25, 1442.164013));
            BasicTable.Add(new BasicTableDataStruct(87.5, 1468.512708));
            BasicTable.Add(new BasicTableDataStruct(88.75, 1495.933304));
            BasicTable.Add(new BasicTableDataStruct(90, 1524.080862));

            // Empties the sample lists so points from an earlier run cannot mix into the next fit.
            LP.Clear();
            LM.Clear();
            RP.Clear();
            RM.Clear();
        }
        /// <summary>
        /// Adds one measured angle/pixel pair per corner. A negative angle skips that corner, so a
        /// call can supply points for only some corners. Duplicates are not checked, and two points
        /// with the same angle later give a zero denominator in the corner method.
        /// </summary>
        public void BasicTableAddValueAngle(double LtAngle, double LtPixel, double RtAngle, double RtPixel, double RbAngle, double RbPixel, double LbAngle, double LbPixel)
        {
            if (LtAngle >= 0)
            {
                LtUserInput.Add(new BasicTableDataStruct(LtAngle, LtPixel));
            }
            if (RtAngle >= 0)
            {
                RtUserInput.Add(new BasicTableDataStruct(RtAngle, RtPixel));
            }
            if (RbAngle >= 0)
            {
                RbUserInput.Add(new BasicTableDataStruct(RbAngle, RbPixel));
            }
            if (LbAngle >= 0)
            {
                LbUserInput.Add(new BasicTableDataStruct(LbAngle, LbPixel));
            }
        }

        /// <summary>
        /// Builds LtTable by rescaling BasicTable piecewise. Each consecutive pair of sorted user
        /// points defines pixel ≈ reference·A + B over its span. The first span is extended below
        /// the lowest point and the last span above the highest. The result is shifted to offsets
        /// from 45 degrees, fitted by DoCalcLeft and DoCalcLeft6, and the sample lists are then
        /// cleared. With fewer than two user points no span forms, LtTable stays empty, both fits
        /// return -1 and the earlier coefficients remain.
        /// </summary>
        public void BasicTableLtCalc()
        {
            // Sorting is needed because the pairing of each point with the previous one, and the
            // coverage flags, assume ascending angles.
            LtUserInput.Sort(BasicTableDataCompare);

            LtTable.Clear();
            bool Flag1 = false;
            bool Flag2 = false;
            BasicTableDataStruct LastStruct = null;
            BasicTableDataStruct NewStruct;
            double A, B;
            foreach (BasicTableDataStruct basicData in LtUserInput)
            {
                // The first point only opens the first span. Flag1 marks the next span as the
                // first one, so it also covers table angles below its start.
                if (LastStruct == null)
                {
                    Flag1 = true;
                    LastStruct = basicData;
                    continue;
                }
                // A is the scale: the measured pixel difference divided by the reference pixel
                // difference between the same two angles. Two user points with the same angle make
                // this denominator zero, which gives NaN or infinity.
                A = (basicData.pixel - LastStruct.pixel) / (BasicTableGetPixel(basicData.angle) - BasicTableGetPixel(LastStruct.angle));
                // The line is anchored at whichever endpoint lies closer to 45 degrees, so that
                // point is reproduced exactly, and a tie goes to the current point. For example,
                // points (40, 800) and (50, 920) tie. A = 120 / (891.8905149 − 769.844378) ≈
                // 0.98323, and B = 920 − 891.8905149·A ≈ 43.06.
                if (Math.Abs(LastStruct.angle - 45) < Math.Abs(basicData.angle - 45))
                {
                    B = LastStruct.pixel - BasicTableGetPixel(LastStruct.angle) * A;
                }
                else
                {
                    B = basicData.pixel - BasicTableGetPixel(basicData.angle) * A;
                }

                // IndexOf matches by reference here, so this test is true only for the last sorted
                // element. Flag2 lets the final span also cover table angles above its end.
                if (LtUserInput.IndexOf(basicData) == (LtUserInput.Count - 1))
                {
                    Flag2 = true;
                }

                // Each reference entry inside the span, or beyond it for the first and last spans,
                // is mapped through the span's line. An angle already in the table is skipped, so
                // an angle shared by two spans keeps the earlier span's value.
                foreach (BasicTableDataStruct basicData2 in BasicTable)
                {
                    if (Flag1 || LastStruct.angle <= basicData2.angle)
                    {
                        if (basicData2.angle <= basicData.angle || Flag2)
                        {
                            NewStruct = LtTable.Find(d => d.angle == basicData2.angle);
                            if (NewStruct == null)
                            {
                                LtTable.Add(new BasicTableDataStruct(basicData2.angle, basicData2.pixel * A + B));
                            }
                        }
                    }
                }

                // The flags are reset so that only the first span extends downward and only the
                // last span extends upward.
                Flag1 = false;
                Flag2 = false;
                LastStruct = basicData;
            }
            // Converts each angle to an offset from 45 degrees. Angles 0 to 45 go to LM as -45 to
            // 0, and angles 45 to 90 go to LP as 0 to 45. The angle 45 lands in both lists as 0,
            // which each side needs as its centre sample.
            foreach (BasicTableDataStruct basicData2 in LtTable)
            {
                if (basicData2.angle - 45 <= 0)
                {
                    AddValueAngle("LM", basicData2.angle - 45, basicData2.pixel);
                }
                if (basicData2.angle - 45 >= 0)
                {
                    AddValueAngle("LP", basicData2.angle - 45, basicData2.pixel);
                }
            }
            // DoCalcLeft must run first, because DoCalcLeft6 reads the rad_x values and the LP and
            // LM cubic coefficients that DoCalcLeft has just set. The return codes of both calls
            // are ignored.
            DoCalcLeft();
            DoCalcLeft6();

            // Empties the sample lists so the next corner run starts with none. The fitted fields
            // keep their values.
            LP.Clear();
            LM.Clear();
            RP.Clear();
            RM.Clear();
        }

        public void BasicTableRtCalc()
        {
            RtUserInput.Sort(BasicTableDataCompare);

            RtTable.Clear();
            bool Flag1 = false;
            bool Flag2 = false;
            BasicTableDataStruct LastStruct = null;
            BasicTableDataStruct NewStruct;
            double A, B;
            foreach (BasicTableDataStruct basicData in RtUserInput)
            {
                if (LastStruct == null)
                {
                    Flag1 = true;
                    LastStruct = basicData;
                    continue;
                }
                // The same scale as in BasicTableLtCalc, here computed between consecutive sorted
                // Rt points.
                A = (basicData.pixel - LastStruct.pixel) / (BasicTableGetPixel(basicData.angle) - BasicTableGetPixel(LastStruct.angle));
                if (Math.Abs(LastStruct.angle - 45) < Math.Abs(basicData.angle - 45))
                {
                    B = LastStruct.pixel - BasicTableGetPixel(LastStruct.angle) * A;
                }
                else
                {
                    B = basicData.pixel - BasicTableGetPixel(basicData.angle) * A;
                }

                if (RtUserInput.IndexOf(basicData) == (RtUserInput.Count - 1))
                {
                    Flag2 = true;
                }

                foreach (BasicTableDataStruct basicData2 in BasicTable)
                {
                    if (Flag1 || LastStruct.angle <= basicData2.angle)
                    {
                        if (basicData2.angle <= basicData.angle || Flag2)
                        {
                            NewStruct = RtTable.Find(d => d.angle == basicData2.angle);
                            if (NewStruct == null)
                            {
                                RtTable.Add(new BasicTableDataStruct(basicData2.angle, basicData2.pixel * A + B));
                            }
                        }
                    }
                }

                Flag1 = false;
                Flag2 = false;
                LastStruct = basicData;
            }
            // The Rt table goes into the LM and LP lists, the same lists and split at 45 that
            // BasicTableLtCalc uses.
            foreach (BasicTableDataStruct basicData2 in RtTable)
            {
                if (basicData2.angle - 45 <= 0)
                {
                    AddValueAngle("LM", basicData2.angle - 45, basicData2.pixel);
                }
                if (basicData2.angle - 45 >= 0)
                {
                    AddValueAngle("LP", basicData2.angle - 45, basicData2.pixel);
                }
            }
            DoCalcLeft();
            DoCalcLeft6();

            LP.Clear();
            LM.Clear();
            RP.Clear();
            RM.Clear();
        }

        public void BasicTableLbCalc()
        {
            LbUserInput.Sort(BasicTableDataCompare);

            LbTable.Clear();
            bool Flag1 = false;
            bool Flag2 = false;
            BasicTableDataStruct LastStruct = null;
            BasicTableDataStruct NewStruct;
            double A, B;
            foreach (BasicTableDataStruct basicData in LbUserInput)
            {
                if (LastStruct == null)
                {
                    Flag1 = true;
                    LastStruct = basicData;
                    continue;
                }
                A = (basicData.pixel - LastStruct.pixel) / (BasicTableGetPixel(basicData.angle) - BasicTableGetPixel(LastStruct.angle));
                if (Math.Abs(LastStruct.angle - 45) < Math.Abs(basicData.angle - 45))
                {
                    B = LastStruct.pixel - BasicTableGetPixel(LastStruct.angle) * A;
                }
                else
                {
                    B = basicData.pixel - BasicTableGetPixel(basicData.angle) * A;
                }

                if (LbUserInput.IndexOf(basicData) == (LbUserInput.Count - 1))
                {
                    Flag2 = true;
                }

                foreach (BasicTableDataStruct basicData2 in BasicTable)
                {
                    if (Flag1 || LastStruct.angle <= basicData2.angle)
                    {
                        if (basicData2.angle <= basicData.angle || Flag2)
                        {
                            NewStruct = LbTable.Find(d => d.angle == basicData2.angle);
                            if (NewStruct == null)
                            {
                                LbTable.Add(new BasicTableDataStruct(basicData2.angle, basicData2.pixel * A + B));
                            }
                        }
                    }
                }

                Flag1 = false;
                Flag2 = false;
                LastStruct = basicData;
            }
            // The Lb table is split at 45 degrees into LM and LP exactly as in the other corner
            // methods.
            foreach (BasicTableDataStruct basicData2 in LbTable)
            {
                if (basicData2.angle - 45 <= 0)
                {
                    AddValueAngle("LM", basicData2.angle - 45, basicData2.pixel);
                }
                if (basicData2.angle - 45 >= 0)
                {
                    AddValueAngle("LP", basicData2.angle - 45, basicData2.pixel);
                }
            }
            DoCalcLeft();
            DoCalcLeft6();

            LP.Clear();
            LM.Clear();
            RP.Clear();
            RM.Clear();
        }

        public void BasicTableRbCalc()
        {
            RbUserInput.Sort(BasicTableDataCompare);

            RbTable.Clear();
            bool Flag1 = false;
            bool Flag2 = false;
            BasicTableDataStruct LastStruct = null;
            BasicTableDataStruct NewStruct;
            double A, B;
            foreach (BasicTableDataStruct basicData in RbUserInput)
            {
                if (LastStruct == null)
                {
                    Flag1 = true;
                    LastStruct = basicData;
                    continue;
                }
                A = (basicData.pixel - LastStruct.pixel) / (BasicTableGetPixel(basicData.angle) - BasicTableGetPixel(LastStruct.angle));
                if (Math.Abs(LastStruct.angle - 45) < Math.Abs(basicData.angle - 45))
                {
                    B = LastStruct.pixel - BasicTableGetPixel(LastStruct.angle) * A;
                }
                else
                {
                    B = basicData.pixel - BasicTableGetPixel(basicData.angle) * A;
                }

                if (RbUserInput.IndexOf(basicData) == (RbUserInput.Count - 1))
                {
                    Flag2 = true;
                }

                foreach (BasicTableDataStruct basicData2 in BasicTable)
                {
                    // A table angle is included when the span is the first one or the angle is at
                    // or beyond the span start, and also at or below the span end unless the span
                    // is the last one.
                    if (Flag1||LastStruct.angle <= basicData2.angle)
                    {
                        if (basicData2.angle <= basicData.angle || Flag2)
                        {
                            NewStruct = RbTable.Find(d => d.angle == basicData2.angle);
                            if (NewStruct == null)
                            {
                                RbTable.Add(new BasicTableDataStruct(basicData2.angle, basicData2.pixel * A + B));
                            }
                        }
                    }
                }

                Flag1 = false;
                Flag2 = false;
                LastStruct = basicData;
            }
            // The Rb table is split at 45 degrees into LM and LP, the same as in the other corner
            // methods.
            foreach (BasicTableDataStruct basicData2 in RbTable)
            {
                if (basicData2.angle - 45 <= 0)
                {
                    AddValueAngle("LM", basicData2.angle - 45, basicData2.pixel);
                }
                if (basicData2.angle - 45 >= 0)
                {
                    AddValueAngle("LP", basicData2.angle - 45, basicData2.pixel);
                }
            }
            DoCalcLeft();
            DoCalcLeft6();

            LP.Clear();
            LM.Clear();
            RP.Clear();
            RM.Clear();
        }

        /// <summary>
        /// Creates only the sample lists and the fixed-size work arrays. The user lists, the corner
        /// tables and BasicTable stay null until initBasicTable runs, and the geometry stays zero
        /// until InitValue runs.
        /// </summary>
        public DistortionCalcHelp()
        {
            LP = new List<AngleDataStruct>();
            LM = new List<AngleDataStruct>();
            RP = new List<AngleDataStruct>();
            RM = new List<AngleDataStruct>();

            LPcm = new double[8];
            LMcm = new double[8];
            RPcm = new double[8];
            RMcm = new double[8];

            LP6cm = new double[13];
            LM6cm = new double[13];
            RP6cm = new double[13];
            RM6cm = new double[13];
            LP6cmy = new double[7];
            LM6cmy = new double[7];
            RP6cmy = new double[7];
            RM6cmy = new double[7];

            LPDataX = new double[6, 6];
            LPDataY = new double[6, 1];
            LMDataX = new double[6, 6];
            LMDataY = new double[6, 1];
            RPDataX = new double[6, 6];
            RPDataY = new double[6, 1];
            RMDataX = new double[6, 6];
            RMDataY = new double[6, 1];
        }
        /// <summary>
        /// Derives the geometry that AddValue and DoCalc use. For example, L=100, H=60, all margins
        /// 5 and half-puck 2 give LL=90, HH=50, Puck34Basis_Left=93, Puck23Basis_Left=53 and DL0 =
        /// atan(53/93) ≈ 0.518 rad. It must run before AddValue, which divides by these bases.
        /// </summary>
        public void InitValue(double iL, double iH, double iFrameMargin_L, double iFrameMargin_R, double iFrameMargin_B, double iFrameMargin_T, double iFrameMargin_HalfPuck)
        {
            L = iL;
            H = iH;
            FrameMargin_L = iFrameMargin_L;
            FrameMargin_R = iFrameMargin_R;
            FrameMargin_B = iFrameMargin_B;
            FrameMargin_T = iFrameMargin_T;
            LL = L - FrameMargin_L - FrameMargin_R;
            HH = H - FrameMargin_B - FrameMargin_T;
            HalfPuck = iFrameMargin_HalfPuck;

            // Each corner length below repeats one of these bases. That equality is what makes
            // AddValue's rad_y zero exactly at the corner length.
            Puck34Basis_Left = L - FrameMargin_L - HalfPuck;
            Puck23Basis_Left = H - FrameMargin_T - HalfPuck;

            Puck21Basis_Right = L - FrameMargin_R - HalfPuck;
            Puck23Basis_Right = H - FrameMargin_T - HalfPuck;

            PuckCornerLength_LP = L - FrameMargin_L - HalfPuck;
            PuckCornerLength_LM = H - FrameMargin_T - HalfPuck;
            PuckCornerLength_RP = H - FrameMargin_T - HalfPuck;
            PuckCornerLength_RM = L - FrameMargin_R - HalfPuck;
            // DL0 is atan(Puck23Basis_Left / Puck34Basis_Left), and DR0 is atan(Puck21Basis_Right
            // / Puck23Basis_Right). AddValue subtracts each to shift its angle to zero.
            DL0 = Math.Atan((H - HalfPuck - FrameMargin_T) / (L - HalfPuck - FrameMargin_L));
            DR0 = Math.Atan((L - HalfPuck - FrameMargin_R) / (H - HalfPuck - FrameMargin_T));
        }
        /// <summary>
        /// Re-measures the input from the side's margin, computes the target angle rad_y and
        /// appends the sample to the named list. An unknown mode returns -1 and adds nothing. With
        /// the InitValue example, an LP input of 98 gives mm 93. That equals Puck34Basis_Left, so
        /// rad_y = π/2 − atan(93/53) − atan(53/93) = 0.
        /// </summary>
        public int AddValue(string mode, double mm, double pixel)
        {
            AngleDataStruct NewAngle = new AngleDataStruct();
            NewAngle.pixel = pixel;
            switch (mode)
            {
                case "LP":
                    NewAngle.mm = mm - FrameMargin_L;
                    // This falls as mm grows. It is zero at mm = Puck34Basis_Left, positive for
                    // smaller mm and negative for larger mm.
                    NewAngle.rad_y = Math.PI / 2 - Math.Atan(NewAngle.mm / Puck23Basis_Left) - DL0;
                    LP.Add(NewAngle);
                    break;
                case "LM":
                    // The input is measured down from the top margin. The result is zero at mm =
                    // Puck23Basis_Left and negative for smaller mm.
                    NewAngle.mm = H - mm - FrameMargin_T;
                    NewAngle.rad_y = Math.Atan(NewAngle.mm / Puck34Basis_Left) - DL0;
                    LM.Add(NewAngle);
                    break;
                case "RP":
                    NewAngle.mm = H - mm - FrameMargin_T;
                    // This mirrors LP on the right side and is zero when the converted mm equals
                    // Puck23Basis_Right.
                    NewAngle.rad_y = Math.PI / 2 - Math.Atan(NewAngle.mm / Puck21Basis_Right) - DR0;
                    RP.Add(NewAngle);
                    break;
                case "RM":
                    NewAngle.mm = L - mm - FrameMargin_R;
                    // This mirrors LM on the right side and is zero when the converted mm equals
                    // Puck21Basis_Right.
                    NewAngle.rad_y = Math.Atan(NewAngle.mm / Puck23Basis_Right) - DR0;
                    RM.Add(NewAngle);
                    break;
                default:
                    return -1;
            }
            return 0;
        }
        /// <summary>
        /// Fits the four cubics to AddValue samples. For each side, the reference pixel is the
        /// sample within 0.1 of the corner length, and the last such sample wins. The scale comes
        /// from the sample with the largest rad_y (LP, RP) or the smallest (LM, RM). The method
        /// returns -1 at the first side without a reference sample, and no a/b/c is recomputed
        /// unless all four sides succeed.
        /// </summary>
        public int DoCalc()
        {
            int i;
            double Y, Y_Mask;
            double X, X_Top;
            bool MaskF = false;

            i = 0;
            // These sentinels are replaced by the first sample's values.
            Y = -999;
            X = 1000;
            for (i = 0; i < LP.Count; i++)
            {
                Y_Mask = LP[i].mm - PuckCornerLength_LP;
                if (Y_Mask > -0.1 && Y_Mask < 0.1)
                {
                    LP_Mask = LP[i].pixel;
                    MaskF = true;
                }
                if (LP[i].rad_y > Y)
                {
                    Y = LP[i].rad_y;
                    X = LP[i].pixel;
                }
            }
            if (MaskF)
            {
                // Radians per pixel: the extreme angle divided by its pixel distance from the
                // reference, so the extreme sample maps to a rad_x equal to its own rad_y. For
                // example, Y=0.5 at pixel 600 with mask pixel 400 gives 0.0025.
                D_DPP_LP = Y / (X - LP_Mask);
                for (i = 0; i < 8; i++)
                {
                    LPcm[i] = 0;
                }
                // Accumulates the 3×3 normal equations for rad_y ≈ a·x³ + b·x² + c·x over every
                // sample of the side, including the reference sample, whose x is zero.
                for (i = 0; i < LP.Count; i++)
                {
                    LP[i].pixel_img = LP[i].pixel - LP_Mask;
                    LP[i].rad_x = LP[i].pixel_img * D_DPP_LP;
                    LPcm[0] = LPcm[0] + Math.Pow(LP[i].rad_x, 6);
                    LPcm[1] = LPcm[1] + Math.Pow(LP[i].rad_x, 5);
                    LPcm[2] = LPcm[2] + Math.Pow(LP[i].rad_x, 4);
                    LPcm[3] = LPcm[3] + Math.Pow(LP[i].rad_x, 3);
                    LPcm[4] = LPcm[4] + Math.Pow(LP[i].rad_x, 2);
                    LPcm[5] = LPcm[5] + LP[i].rad_y * Math.Pow(LP[i].rad_x, 3);
                    LPcm[6] = LPcm[6] + LP[i].rad_y * Math.Pow(LP[i].rad_x, 2);
                    LPcm[7] = LPcm[7] + LP[i].rad_y * LP[i].rad_x;
                }
            }
            else
            {
                return -1;
            }

            Y = 999;
            X_Top = 100;
            MaskF = false;
            i = 0;
            // LM tracks the smallest, most negative rad_y instead of the largest.
            for (i = 0; i < LM.Count; i++)
            {
                Y_Mask = LM[i].mm - PuckCornerLength_LM;
                if (Y_Mask > -0.1 && Y_Mask < 0.1)
                {
                    LM_Mask = LM[i].pixel;
                    MaskF = true;
                }
                if (LM[i].rad_y < Y)
                {
                    Y = LM[i].rad_y;
                    X_Top = LM[i].pixel;
                }
            }
            if (MaskF)
            {
                // LM's extreme angle is negative, so the expression is negated over (mask −
                // pixel). Then (X_Top − LM_Mask)·D_DPP_LM gives back Y, the same convention as LP.
                D_DPP_LM = (-Y / (LM_Mask - X_Top));

                for (i = 0; i < 8; i++)
                {
                    LMcm[i] = 0;
                }
                for (i = 0; i < LM.Count; i++)
                {
                    LM[i].pixel_img = LM[i].pixel - LM_Mask;
                    LM[i].rad_x = LM[i].pixel_img * D_DPP_LM;
                    LMcm[0] = LMcm[0] + Math.Pow(LM[i].rad_x, 6);
                    LMcm[1] = LMcm[1] + Math.Pow(LM[i].rad_x, 5);
                    LMcm[2] = LMcm[2] + Math.Pow(LM[i].rad_x, 4);
                    LMcm[3] = LMcm[3] + Math.Pow(LM[i].rad_x, 3);
                    LMcm[4] = LMcm[4] + Math.Pow(LM[i].rad_x, 2);
                    LMcm[5] = LMcm[5] + LM[i].rad_y * Math.Pow(LM[i].rad_x, 3);
                    LMcm[6] = LMcm[6] + LM[i].rad_y * Math.Pow(LM[i].rad_x, 2);
                    LMcm[7] = LMcm[7] + LM[i].rad_y * LM[i].rad_x;
                }
            }
            else
            {
                return -1;
            }

            // The RP branch repeats the LP steps with the right-side corner length and the RP
            // fields.
            Y = -999;
            X = 1000;
            MaskF = false;
            i = 0;
            for (i = 0; i < RP.Count; i++)
            {
                Y_Mask = RP[i].mm - PuckCornerLength_RP;
                if (Y_Mask > -0.1 && Y_Mask < 0.1)
                {
                    RP_Mask = RP[i].pixel;
                    MaskF = true;
                }
                if (RP[i].rad_y > Y)
                {
                    Y = RP[i].rad_y;
                    X = RP[i].pixel;
                }
            }
            if (MaskF)
            {
                D_DPP_RP = Y / (X - RP_Mask);
                for (i = 0; i < 8; i++)
                {
                    RPcm[i] = 0;
                }
                for (i = 0; i < RP.Count; i++)
                {
                    RP[i].pixel_img = RP[i].pixel - RP_Mask;
                    RP[i].rad_x = RP[i].pixel_img * D_DPP_RP;
                    RPcm[0] = RPcm[0] + Math.Pow(RP[i].rad_x, 6);
                    RPcm[1] = RPcm[1] + Math.Pow(RP[i].rad_x, 5);
                    RPcm[2] = RPcm[2] + Math.Pow(RP[i].rad_x, 4);
                    RPcm[3] = RPcm[3] + Math.Pow(RP[i].rad_x, 3);
                    RPcm[4] = RPcm[4] + Math.Pow(RP[i].rad_x, 2);
                    RPcm[5] = RPcm[5] + RP[i].rad_y * Math.Pow(RP[i].rad_x, 3);
                    RPcm[6] = RPcm[6] + RP[i].rad_y * Math.Pow(RP[i].rad_x, 2);
                    RPcm[7] = RPcm[7] + RP[i].rad_y * RP[i].rad_x;
                }
            }
            else
            {
                return -1;
            }

            // The RM branch repeats the LM steps, tracking the smallest rad_y, with the RM fields.
            Y = 999;
            X_Top = 100;
            MaskF = false;
            i = 0;
            for (i = 0; i < RM.Count; i++)
            {
                Y_Mask = RM[i].mm - PuckCornerLength_RM;
                if (Y_Mask > -0.1 && Y_Mask < 0.1)
                {
                    RM_Mask = RM[i].pixel;
                    MaskF = true;
                }
                if (RM[i].rad_y < Y)
                {
                    Y = RM[i].rad_y;
                    X_Top = RM[i].pixel;
                }
            }
            if (MaskF)
            {
                // The extreme sample again maps to a rad_x equal to its own rad_y.
                D_DPP_RM = (-Y / (RM_Mask - X_Top));

                for (i = 0; i < 8; i++)
                {
                    RMcm[i] = 0;
                }
                for (i = 0; i < RM.Count; i++)
                {
                    RM[i].pixel_img = RM[i].pixel - RM_Mask;
                    RM[i].rad_x = RM[i].pixel_img * D_DPP_RM;
                    RMcm[0] = RMcm[0] + Math.Pow(RM[i].rad_x, 6);
                    RMcm[1] = RMcm[1] + Math.Pow(RM[i].rad_x, 5);
                    RMcm[2] = RMcm[2] + Math.Pow(RM[i].rad_x, 4);
                    RMcm[3] = RMcm[3] + Math.Pow(RM[i].rad_x, 3);
                    RMcm[4] = RMcm[4] + Math.Pow(RM[i].rad_x, 2);
                    RMcm[5] = RMcm[5] + RM[i].rad_y * Math.Pow(RM[i].rad_x, 3);
                    RMcm[6] = RMcm[6] + RM[i].rad_y * Math.Pow(RM[i].rad_x, 2);
                    RMcm[7] = RMcm[7] + RM[i].rad_y * RM[i].rad_x;
                }
            }
            else
            {
                return -1;
            }


            // Cramer's rule on [S6 S5 S4; S5 S4 S3; S4 S3 S2]·[a b c] = [Y3 Y2 Y1], where S is
            // cm[0..4] and Y is cm[5..7]. For a, the first column is replaced by Y. The shared
            // denominator is the system determinant, which is zero, giving NaN or infinity, when
            // fewer than three distinct nonzero rad_x values exist.
            LPa = (LPcm[5] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[6] * LPcm[4] + LPcm[3] * LPcm[7]) + LPcm[2] * (LPcm[6] * LPcm[3] - LPcm[2] * LPcm[7])) / (LPcm[0] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2]));
            LMa = (LMcm[5] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[6] * LMcm[4] + LMcm[3] * LMcm[7]) + LMcm[2] * (LMcm[6] * LMcm[3] - LMcm[2] * LMcm[7])) / (LMcm[0] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2]));
            RPa = (RPcm[5] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[6] * RPcm[4] + RPcm[3] * RPcm[7]) + RPcm[2] * (RPcm[6] * RPcm[3] - RPcm[2] * RPcm[7])) / (RPcm[0] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2]));
            RMa = (RMcm[5] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[6] * RMcm[4] + RMcm[3] * RMcm[7]) + RMcm[2] * (RMcm[6] * RMcm[3] - RMcm[2] * RMcm[7])) / (RMcm[0] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2]));

            // For b, the middle column is replaced by the right-hand side, over the same
            // denominator.
            LPb = (LPcm[0] * (LPcm[6] * LPcm[4] - LPcm[3] * LPcm[7]) + LPcm[5] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[7] - LPcm[6] * LPcm[2])) / (LPcm[0] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2]));
            LMb = (LMcm[0] * (LMcm[6] * LMcm[4] - LMcm[3] * LMcm[7]) + LMcm[5] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[7] - LMcm[6] * LMcm[2])) / (LMcm[0] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2]));
            RPb = (RPcm[0] * (RPcm[6] * RPcm[4] - RPcm[3] * RPcm[7]) + RPcm[5] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[7] - RPcm[6] * RPcm[2])) / (RPcm[0] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2]));
            RMb = (RMcm[0] * (RMcm[6] * RMcm[4] - RMcm[3] * RMcm[7]) + RMcm[5] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[7] - RMcm[6] * RMcm[2])) / (RMcm[0] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2]));

            // For c, the last column is replaced by the right-hand side, over the same
            // denominator.
            LPc = (LPcm[0] * (LPcm[2] * LPcm[7] - LPcm[6] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[7] + LPcm[6] * LPcm[2]) + LPcm[5] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2])) / (LPcm[0] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2]));
            LMc = (LMcm[0] * (LMcm[2] * LMcm[7] - LMcm[6] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[7] + LMcm[6] * LMcm[2]) + LMcm[5] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2])) / (LMcm[0] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2]));
            RPc = (RPcm[0] * (RPcm[2] * RPcm[7] - RPcm[6] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[7] + RPcm[6] * RPcm[2]) + RPcm[5] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2])) / (RPcm[0] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2]));
            RMc = (RMcm[0] * (RMcm[2] * RMcm[7] - RMcm[6] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[7] + RMcm[6] * RMcm[2]) + RMcm[5] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2])) / (RMcm[0] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2]));

            return 0;
        }
        /// <summary>
        /// Stores an angle sample directly. mm keeps the degree value and rad_y holds it in
        /// radians, so -45 gives about -0.7854. An unknown mode returns -1 and adds nothing.
        /// </summary>
        public int AddValueAngle(string mode, double mm, double pixel)
        {
            AngleDataStruct NewAngle = new AngleDataStruct();
            NewAngle.pixel = pixel;
            NewAngle.mm = mm;
            NewAngle.rad_y = DegreeToRadian(mm);
            
            switch (mode)
            {
                case "LP":
                    LP.Add(NewAngle);
                    break;
                case "LM":
                    LM.Add(NewAngle);
                    break;
                case "RP":
                    RP.Add(NewAngle);
                    break;
                case "RM":
                    RM.Add(NewAngle);
                    break;
                default:
                    return -1;
            }
            return 0;
        }
        /// <summary>
        /// Fits the LP and LM cubics to angle samples. The reference pixel is that of the mm == 0
        /// sample. The scale makes the +45 sample (LP) map to π/4 and the −45 sample (LM) map to
        /// −π/4. Returns -1 if LP lacks either sample, and then LM is not touched, or if LM does.
        /// Coefficients are updated only when both sides succeed.
        /// </summary>
        public int DoCalcLeft()
        {
            int i;
            double X, X_Center, X_Top;
            bool SuccessFlag = false;

            X_Center = 0;
            X_Top = 0;
            X = 0;
            for (i = 0; i < LP.Count; i++)
            {
                // The comparisons use exact ==, so only exact degree values count. If a value
                // appears twice, the later sample wins.
                if (LP[i].mm == 0)
                {
                    X_Center = LP[i].pixel;
                }
                if (LP[i].mm == -45)
                {
                    X = LP[i].pixel;
                }
                if (LP[i].mm == 45)
                {
                    X_Top = LP[i].pixel;
                }
                // A found pixel of exactly 0 is treated as missing. Once both values are found the
                // flag stays set, even if later samples replace them.
                if (X_Center != 0 && X_Top != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                // For example, a centre pixel of 830.6790269 and a +45 pixel of 1524.080862 give
                // 0.7853982 / 693.4018351 ≈ 0.0011327 rad per pixel.
                D_DPP_LP = DegreeToRadian(45) / (X_Top - X_Center);
                for (i = 0; i < 8; i++)
                {
                    LPcm[i] = 0;
                }
                // Every LP sample is re-based on the centre and re-scaled, so its rad_x from any
                // earlier fit is overwritten.
                for (i = 0; i < LP.Count; i++)
                {
                    LP[i].pixel_img = LP[i].pixel - X_Center;
                    LP[i].rad_x = LP[i].pixel_img * D_DPP_LP;
                    LPcm[0] = LPcm[0] + Math.Pow(LP[i].rad_x, 6);
                    LPcm[1] = LPcm[1] + Math.Pow(LP[i].rad_x, 5);
                    LPcm[2] = LPcm[2] + Math.Pow(LP[i].rad_x, 4);
                    LPcm[3] = LPcm[3] + Math.Pow(LP[i].rad_x, 3);
                    LPcm[4] = LPcm[4] + Math.Pow(LP[i].rad_x, 2);
                    LPcm[5] = LPcm[5] + LP[i].rad_y * Math.Pow(LP[i].rad_x, 3);
                    LPcm[6] = LPcm[6] + LP[i].rad_y * Math.Pow(LP[i].rad_x, 2);
                    LPcm[7] = LPcm[7] + LP[i].rad_y * LP[i].rad_x;
                }
            }
            else
            {
                return -1;
            }
            SuccessFlag = false;
            X_Center = 0;
            X_Top = 0;
            X = 0;
            for (i = 0; i < LM.Count; i++)
            {
                if (LM[i].mm == 0)
                {
                    X_Center = LM[i].pixel;
                }
                if (LM[i].mm == -45)
                {
                    X = LM[i].pixel;
                }
                if (LM[i].mm == 45)
                {
                    X_Top = LM[i].pixel;
                }
                // LM needs the centre and the −45 sample rather than the +45 sample.
                if (X_Center != 0 && X != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                // Chosen so that (X − X_Center)·D_DPP_LM equals −π/4 for the −45 sample, matching
                // that sample's rad_y.
                D_DPP_LM = DegreeToRadian(45) / (X_Center - X);
                for (i = 0; i < 8; i++)
                {
                    LMcm[i] = 0;
                }
                for (i = 0; i < LM.Count; i++)
                {
                    LM[i].pixel_img = LM[i].pixel - X_Center;
                    LM[i].rad_x = LM[i].pixel_img * D_DPP_LM;
                    LMcm[0] = LMcm[0] + Math.Pow(LM[i].rad_x, 6);
                    LMcm[1] = LMcm[1] + Math.Pow(LM[i].rad_x, 5);
                    LMcm[2] = LMcm[2] + Math.Pow(LM[i].rad_x, 4);
                    LMcm[3] = LMcm[3] + Math.Pow(LM[i].rad_x, 3);
                    LMcm[4] = LMcm[4] + Math.Pow(LM[i].rad_x, 2);
                    LMcm[5] = LMcm[5] + LM[i].rad_y * Math.Pow(LM[i].rad_x, 3);
                    LMcm[6] = LMcm[6] + LM[i].rad_y * Math.Pow(LM[i].rad_x, 2);
                    LMcm[7] = LMcm[7] + LM[i].rad_y * LM[i].rad_x;
                }
            }
            else
            {
                return -1;
            }


            // The same closed-form Cramer solution as DoCalc, applied to the left side only. The
            // RP and RM coefficients are not touched.
            LPa = (LPcm[5] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[6] * LPcm[4] + LPcm[3] * LPcm[7]) + LPcm[2] * (LPcm[6] * LPcm[3] - LPcm[2] * LPcm[7])) / (LPcm[0] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2]));
            LMa = (LMcm[5] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[6] * LMcm[4] + LMcm[3] * LMcm[7]) + LMcm[2] * (LMcm[6] * LMcm[3] - LMcm[2] * LMcm[7])) / (LMcm[0] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2]));

            LPb = (LPcm[0] * (LPcm[6] * LPcm[4] - LPcm[3] * LPcm[7]) + LPcm[5] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[7] - LPcm[6] * LPcm[2])) / (LPcm[0] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2]));
            LMb = (LMcm[0] * (LMcm[6] * LMcm[4] - LMcm[3] * LMcm[7]) + LMcm[5] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[7] - LMcm[6] * LMcm[2])) / (LMcm[0] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2]));

            LPc = (LPcm[0] * (LPcm[2] * LPcm[7] - LPcm[6] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[7] + LPcm[6] * LPcm[2]) + LPcm[5] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2])) / (LPcm[0] * (LPcm[2] * LPcm[4] - LPcm[3] * LPcm[3]) + LPcm[1] * (-LPcm[1] * LPcm[4] + LPcm[3] * LPcm[2]) + LPcm[2] * (LPcm[1] * LPcm[3] - LPcm[2] * LPcm[2]));
            LMc = (LMcm[0] * (LMcm[2] * LMcm[7] - LMcm[6] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[7] + LMcm[6] * LMcm[2]) + LMcm[5] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2])) / (LMcm[0] * (LMcm[2] * LMcm[4] - LMcm[3] * LMcm[3]) + LMcm[1] * (-LMcm[1] * LMcm[4] + LMcm[3] * LMcm[2]) + LMcm[2] * (LMcm[1] * LMcm[3] - LMcm[2] * LMcm[2]));
            return 0;
        }
        /// <summary>
        /// Fits a correction to each left cubic. It evaluates YY = a·x³ + b·x² + c·x per sample and
        /// fits the residual rad_y − YY as f·YY + e·YY² + … + a·YY⁶ with no constant, so YY plus
        /// that polynomial approximates rad_y. It must follow a successful DoCalcLeft on the same
        /// samples, because it reuses that method's rad_x and coefficients without recomputing
        /// them.
        /// </summary>
        public int DoCalcLeft6()
        {
            int i;
            double X, X_Center, X_Top;
            bool SuccessFlag = false;

            X_Center = 0;
            X_Top = 0;
            X = 0;
            // Uses the same presence test as DoCalcLeft, so the two methods accept and reject the
            // same sample sets.
            for (i = 0; i < LP.Count; i++)
            {
                if (LP[i].mm == 0)
                {
                    X_Center = LP[i].pixel;
                }
                if (LP[i].mm == -45)
                {
                    X = LP[i].pixel;
                }
                if (LP[i].mm == 45)
                {
                    X_Top = LP[i].pixel;
                }
                if (X_Center != 0 && X_Top != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                for (i = 0; i < 13; i++)
                {
                    LP6cm[i] = 0;
                }
                for (i = 0; i < 7; i++)
                {
                    LP6cmy[i] = 0;
                }

                for (i = 0; i < LP.Count; i++)
                {
                    double YY, pYY;
                    // YY is the cubic's estimate for this sample, and pYY is what the correction
                    // must still account for.
                    YY = LPa * Math.Pow(LP[i].rad_x, 3) + LPb * Math.Pow(LP[i].rad_x, 2) + LPc * Math.Pow(LP[i].rad_x, 1);
                    pYY = LP[i].rad_y - YY;

                    // Only the power sums for indices 2 to 12 are formed, because the 6×6 system
                    // reads only those.
                    LP6cm[12] = LP6cm[12] + Math.Pow(YY, 12);
                    LP6cm[11] = LP6cm[11] + Math.Pow(YY, 11);
                    LP6cm[10] = LP6cm[10] + Math.Pow(YY, 10);
                    LP6cm[9] = LP6cm[9] + Math.Pow(YY, 9);
                    LP6cm[8] = LP6cm[8] + Math.Pow(YY, 8);
                    LP6cm[7] = LP6cm[7] + Math.Pow(YY, 7);
                    LP6cm[6] = LP6cm[6] + Math.Pow(YY, 6);
                    LP6cm[5] = LP6cm[5] + Math.Pow(YY, 5);
                    LP6cm[4] = LP6cm[4] + Math.Pow(YY, 4);
                    LP6cm[3] = LP6cm[3] + Math.Pow(YY, 3);
                    LP6cm[2] = LP6cm[2] + Math.Pow(YY, 2);

                    // Index k holds the sum of the residual times YY^k, the right-hand side of the
                    // equation for YY^k.
                    LP6cmy[6] = LP6cmy[6] + pYY * Math.Pow(YY, 6);
                    LP6cmy[5] = LP6cmy[5] + pYY * Math.Pow(YY, 5);
                    LP6cmy[4] = LP6cmy[4] + pYY * Math.Pow(YY, 4);
                    LP6cmy[3] = LP6cmy[3] + pYY * Math.Pow(YY, 3);
                    LP6cmy[2] = LP6cmy[2] + pYY * Math.Pow(YY, 2);
                    LP6cmy[1] = LP6cmy[1] + pYY * Math.Pow(YY, 1);
                }

                double[,] DataX;
                double[,] DataAX, DataBX, DataCX, DataDX, DataEX;
                DataX = new double[6, 6];
                DataAX = new double[6, 6];
                DataBX = new double[6, 6];
                DataCX = new double[6, 6];
                DataDX = new double[6, 6];
                DataEX = new double[6, 6];

                // The system has constant anti-diagonals (a Hankel matrix): row i, column j holds
                // the sum of YY^(12−i−j). So row i is the normal equation for YY^(6−i), and column
                // j holds the unknown for YY^(6−j). For example, [0,0] is the sum of YY^12 and
                // [5,5] is the sum of YY^2.
                for (i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        LPDataX[i, j] = LP6cm[12 - i - j];

                        DataX[i, j] = LP6cm[12 - i - j];
                        DataAX[i, j] = LP6cm[12 - i - j];
                        DataBX[i, j] = LP6cm[12 - i - j];
                        DataCX[i, j] = LP6cm[12 - i - j];
                        DataDX[i, j] = LP6cm[12 - i - j];
                        DataEX[i, j] = LP6cm[12 - i - j];
                    }
                }
                // Sets up Cramer's rule. Each copy receives the right-hand side in one column:
                // column 0 for the YY^6 coefficient, and so on to column 5 for YY^1. LPDataY keeps
                // the vector.
                for (i = 0; i < 6; i++)
                {
                    LPDataY[i, 0] = LP6cmy[6 - i];

                    DataX[i, 0] = LPDataY[i, 0];
                    DataAX[i, 1] = LPDataY[i, 0];
                    DataBX[i, 2] = LPDataY[i, 0];
                    DataCX[i, 3] = LPDataY[i, 0];
                    DataDX[i, 4] = LPDataY[i, 0];
                    DataEX[i, 5] = LPDataY[i, 0];
                }

                // Each coefficient is the Det of a column-replaced copy divided by the Det of the
                // system matrix. If the system Det is zero, these double divisions give NaN or
                // infinity.
                LinearAlgebra.Matrix ma, ma1, ma2, ma3, ma4, ma5, ma6;
                ma = new LinearAlgebra.Matrix(LPDataX);
                ma1 = new LinearAlgebra.Matrix(DataX);
                ma2 = new LinearAlgebra.Matrix(DataAX);
                ma3 = new LinearAlgebra.Matrix(DataBX);
                ma4 = new LinearAlgebra.Matrix(DataCX);
                ma5 = new LinearAlgebra.Matrix(DataDX);
                ma6 = new LinearAlgebra.Matrix(DataEX);

                double det;
                det = ma.Det();

                // LP6a belongs to YY^6 because DataX had column 0 replaced, and LP6f belongs to
                // YY^1.
                LP6a = (ma1.Det() / det);
                LP6b = (ma2.Det() / det);
                LP6c = (ma3.Det() / det);
                LP6d = (ma4.Det() / det);
                LP6e = (ma5.Det() / det);
                LP6f = (ma6.Det() / det);

            }
            else
            {
                return -1;
            }


            // Repeats the correction fit for LM, with the same gate DoCalcLeft uses: the centre
            // sample and the −45 sample.
            SuccessFlag = false;
            X_Center = 0;
            X = 0;
            X_Top = 0;
            for (i = 0; i < LM.Count; i++)
            {
                if (LM[i].mm == 0)
                {
                    X_Center = LM[i].pixel;
                }
                if (LM[i].mm == -45)
                {
                    X = LM[i].pixel;
                }
                if (LM[i].mm == 45)
                {
                    X_Top = LM[i].pixel;
                }
                if (X_Center != 0 && X != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                for (i = 0; i < 13; i++)
                {
                    LM6cm[i] = 0;
                }
                for (i = 0; i < 7; i++)
                {
                    LM6cmy[i] = 0;
                }

                for (i = 0; i < LM.Count; i++)
                {
                    double YY, pYY;
                    // Uses the LM cubic coefficients and the rad_x values that DoCalcLeft left on
                    // these samples.
                    YY = LMa * Math.Pow(LM[i].rad_x, 3) + LMb * Math.Pow(LM[i].rad_x, 2) + LMc * Math.Pow(LM[i].rad_x, 1);
                    pYY = LM[i].rad_y - YY;

                    LM6cm[12] = LM6cm[12] + Math.Pow(YY, 12);
                    LM6cm[11] = LM6cm[11] + Math.Pow(YY, 11);
                    LM6cm[10] = LM6cm[10] + Math.Pow(YY, 10);
                    LM6cm[9] = LM6cm[9] + Math.Pow(YY, 9);
                    LM6cm[8] = LM6cm[8] + Math.Pow(YY, 8);
                    LM6cm[7] = LM6cm[7] + Math.Pow(YY, 7);
                    LM6cm[6] = LM6cm[6] + Math.Pow(YY, 6);
                    LM6cm[5] = LM6cm[5] + Math.Pow(YY, 5);
                    LM6cm[4] = LM6cm[4] + Math.Pow(YY, 4);
                    LM6cm[3] = LM6cm[3] + Math.Pow(YY, 3);
                    LM6cm[2] = LM6cm[2] + Math.Pow(YY, 2);

                    LM6cmy[6] = LM6cmy[6] + pYY * Math.Pow(YY, 6);
                    LM6cmy[5] = LM6cmy[5] + pYY * Math.Pow(YY, 5);
                    LM6cmy[4] = LM6cmy[4] + pYY * Math.Pow(YY, 4);
                    LM6cmy[3] = LM6cmy[3] + pYY * Math.Pow(YY, 3);
                    LM6cmy[2] = LM6cmy[2] + pYY * Math.Pow(YY, 2);
                    LM6cmy[1] = LM6cmy[1] + pYY * Math.Pow(YY, 1);
                }

                double[,] DataX;
                double[,] DataAX, DataBX, DataCX, DataDX, DataEX;
                DataX = new double[6, 6];
                DataAX = new double[6, 6];
                DataBX = new double[6, 6];
                DataCX = new double[6, 6];
                DataDX = new double[6, 6];
                DataEX = new double[6, 6];

                for (i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        // LMDataX keeps the LM system matrix after the method returns, in the same
                        // Hankel layout as the LP matrix.
                        LMDataX[i, j] = LM6cm[12 - i - j];

                        DataX[i, j] = LM6cm[12 - i - j];
                        DataAX[i, j] = LM6cm[12 - i - j];
                        DataBX[i, j] = LM6cm[12 - i - j];
                        DataCX[i, j] = LM6cm[12 - i - j];
                        DataDX[i, j] = LM6cm[12 - i - j];
                        DataEX[i, j] = LM6cm[12 - i - j];

                    }
                }
                for (i = 0; i < 6; i++)
                {
                    LMDataY[i, 0] = LM6cmy[6 - i];

                    DataX[i, 0] = LMDataY[i, 0];
                    DataAX[i, 1] = LMDataY[i, 0];
                    DataBX[i, 2] = LMDataY[i, 0];
                    DataCX[i, 3] = LMDataY[i, 0];
                    DataDX[i, 4] = LMDataY[i, 0];
                    DataEX[i, 5] = LMDataY[i, 0];
                }

                LinearAlgebra.Matrix ma, ma1, ma2, ma3, ma4, ma5, ma6;
                ma = new LinearAlgebra.Matrix(LMDataX);
                ma1 = new LinearAlgebra.Matrix(DataX);
                ma2 = new LinearAlgebra.Matrix(DataAX);
                ma3 = new LinearAlgebra.Matrix(DataBX);
                ma4 = new LinearAlgebra.Matrix(DataCX);
                ma5 = new LinearAlgebra.Matrix(DataDX);
                ma6 = new LinearAlgebra.Matrix(DataEX);

                double det;
                det = ma.Det();

                // Same column-to-power mapping as LP: LM6a goes with YY^6 and LM6f with YY^1.
                LM6a = (ma1.Det() / det);
                LM6b = (ma2.Det() / det);
                LM6c = (ma3.Det() / det);
                LM6d = (ma4.Det() / det);
                LM6e = (ma5.Det() / det);
                LM6f = (ma6.Det() / det);
            }
            else
            {
                return -1;
            }


            return 0;
        }

        /// <summary>
        /// The right-side counterpart of DoCalcLeft. RP is gated on its centre and +45 samples, and
        /// RM on its centre and −45 samples. It writes D_DPP_RP/RM, RPcm/RMcm and RPa through RMc,
        /// and updates the coefficients only when both sides succeed.
        /// </summary>
        public int DoCalcRight()
        {
            int i;
            double X, X_Center, X_Top;
            bool SuccessFlag = false;

            X_Center = 0;
            X_Top = 0;
            X = 0;
            for (i = 0; i < RP.Count; i++)
            {
                if (RP[i].mm == 0)
                {
                    X_Center = RP[i].pixel;
                }
                if (RP[i].mm == -45)
                {
                    X = RP[i].pixel;
                }
                if (RP[i].mm == 45)
                {
                    X_Top = RP[i].pixel;
                }
                if (X_Center != 0 && X_Top != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                // Makes the +45 RP sample map to rad_x = π/4.
                D_DPP_RP = DegreeToRadian(45) / (X_Top - X_Center);
                for (i = 0; i < 8; i++)
                {
                    RPcm[i] = 0;
                }
                for (i = 0; i < RP.Count; i++)
                {
                    RP[i].pixel_img = RP[i].pixel - X_Center;
                    RP[i].rad_x = RP[i].pixel_img * D_DPP_RP;
                    RPcm[0] = RPcm[0] + Math.Pow(RP[i].rad_x, 6);
                    RPcm[1] = RPcm[1] + Math.Pow(RP[i].rad_x, 5);
                    RPcm[2] = RPcm[2] + Math.Pow(RP[i].rad_x, 4);
                    RPcm[3] = RPcm[3] + Math.Pow(RP[i].rad_x, 3);
                    RPcm[4] = RPcm[4] + Math.Pow(RP[i].rad_x, 2);
                    RPcm[5] = RPcm[5] + RP[i].rad_y * Math.Pow(RP[i].rad_x, 3);
                    RPcm[6] = RPcm[6] + RP[i].rad_y * Math.Pow(RP[i].rad_x, 2);
                    RPcm[7] = RPcm[7] + RP[i].rad_y * RP[i].rad_x;
                }
            }
            else
            {
                return -1;
            }
            SuccessFlag = false;
            X_Center = 0;
            X_Top = 0;
            X = 0;
            for (i = 0; i < RM.Count; i++)
            {
                if (RM[i].mm == 0)
                {
                    X_Center = RM[i].pixel;
                }
                if (RM[i].mm == -45)
                {
                    X = RM[i].pixel;
                }
                if (RM[i].mm == 45)
                {
                    X_Top = RM[i].pixel;
                }
                if (X_Center != 0 && X != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                // Makes the −45 RM sample map to rad_x = −π/4.
                D_DPP_RM = DegreeToRadian(45) / (X_Center - X);
                for (i = 0; i < 8; i++)
                {
                    RMcm[i] = 0;
                }
                for (i = 0; i < RM.Count; i++)
                {
                    RM[i].pixel_img = RM[i].pixel - X_Center;
                    RM[i].rad_x = RM[i].pixel_img * D_DPP_RM;
                    RMcm[0] = RMcm[0] + Math.Pow(RM[i].rad_x, 6);
                    RMcm[1] = RMcm[1] + Math.Pow(RM[i].rad_x, 5);
                    RMcm[2] = RMcm[2] + Math.Pow(RM[i].rad_x, 4);
                    RMcm[3] = RMcm[3] + Math.Pow(RM[i].rad_x, 3);
                    RMcm[4] = RMcm[4] + Math.Pow(RM[i].rad_x, 2);
                    RMcm[5] = RMcm[5] + RM[i].rad_y * Math.Pow(RM[i].rad_x, 3);
                    RMcm[6] = RMcm[6] + RM[i].rad_y * Math.Pow(RM[i].rad_x, 2);
                    RMcm[7] = RMcm[7] + RM[i].rad_y * RM[i].rad_x;
                }
            }
            else
            {
                return -1;
            }

            // The same closed-form Cramer solution for the right side only. The left coefficients
            // are untouched.
            RPa = (RPcm[5] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[6] * RPcm[4] + RPcm[3] * RPcm[7]) + RPcm[2] * (RPcm[6] * RPcm[3] - RPcm[2] * RPcm[7])) / (RPcm[0] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2]));
            RMa = (RMcm[5] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[6] * RMcm[4] + RMcm[3] * RMcm[7]) + RMcm[2] * (RMcm[6] * RMcm[3] - RMcm[2] * RMcm[7])) / (RMcm[0] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2]));

            RPb = (RPcm[0] * (RPcm[6] * RPcm[4] - RPcm[3] * RPcm[7]) + RPcm[5] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[7] - RPcm[6] * RPcm[2])) / (RPcm[0] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2]));
            RMb = (RMcm[0] * (RMcm[6] * RMcm[4] - RMcm[3] * RMcm[7]) + RMcm[5] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[7] - RMcm[6] * RMcm[2])) / (RMcm[0] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2]));

            RPc = (RPcm[0] * (RPcm[2] * RPcm[7] - RPcm[6] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[7] + RPcm[6] * RPcm[2]) + RPcm[5] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2])) / (RPcm[0] * (RPcm[2] * RPcm[4] - RPcm[3] * RPcm[3]) + RPcm[1] * (-RPcm[1] * RPcm[4] + RPcm[3] * RPcm[2]) + RPcm[2] * (RPcm[1] * RPcm[3] - RPcm[2] * RPcm[2]));
            RMc = (RMcm[0] * (RMcm[2] * RMcm[7] - RMcm[6] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[7] + RMcm[6] * RMcm[2]) + RMcm[5] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2])) / (RMcm[0] * (RMcm[2] * RMcm[4] - RMcm[3] * RMcm[3]) + RMcm[1] * (-RMcm[1] * RMcm[4] + RMcm[3] * RMcm[2]) + RMcm[2] * (RMcm[1] * RMcm[3] - RMcm[2] * RMcm[2]));
            return 0;
        }
        /// <summary>
        /// The right-side counterpart of DoCalcLeft6. It must follow a successful DoCalcRight,
        /// because it uses that method's rad_x values and RPa through RMc. It returns -1 at the
        /// first side that lacks its gating samples.
        /// </summary>
        public int DoCalcRight6()
        {
            int i;
            double X, X_Center, X_Top;
            bool SuccessFlag = false;

            X_Center = 0;
            X_Top = 0;
            X = 0;
            for (i = 0; i < RP.Count; i++)
            {
                if (RP[i].mm == 0)
                {
                    X_Center = RP[i].pixel;
                }
                if (RP[i].mm == -45)
                {
                    X = RP[i].pixel;
                }
                if (RP[i].mm == 45)
                {
                    X_Top = RP[i].pixel;
                }
                if (X_Center != 0 && X_Top != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                for (i = 0; i < 13; i++)
                {
                    RP6cm[i] = 0;
                }
                for (i = 0; i < 7; i++)
                {
                    RP6cmy[i] = 0;
                }

                for (i = 0; i < RP.Count; i++)
                {
                    double YY, pYY;
                    // Cubic estimate and residual for this RP sample, built from the right-side
                    // coefficients.
                    YY = RPa * Math.Pow(RP[i].rad_x, 3) + RPb * Math.Pow(RP[i].rad_x, 2) + RPc * Math.Pow(RP[i].rad_x, 1);
                    pYY = RP[i].rad_y - YY;

                    RP6cm[12] = RP6cm[12] + Math.Pow(YY, 12);
                    RP6cm[11] = RP6cm[11] + Math.Pow(YY, 11);
                    RP6cm[10] = RP6cm[10] + Math.Pow(YY, 10);
                    RP6cm[9] = RP6cm[9] + Math.Pow(YY, 9);
                    RP6cm[8] = RP6cm[8] + Math.Pow(YY, 8);
                    RP6cm[7] = RP6cm[7] + Math.Pow(YY, 7);
                    RP6cm[6] = RP6cm[6] + Math.Pow(YY, 6);
                    RP6cm[5] = RP6cm[5] + Math.Pow(YY, 5);
                    RP6cm[4] = RP6cm[4] + Math.Pow(YY, 4);
                    RP6cm[3] = RP6cm[3] + Math.Pow(YY, 3);
                    RP6cm[2] = RP6cm[2] + Math.Pow(YY, 2);

                    RP6cmy[6] = RP6cmy[6] + pYY * Math.Pow(YY, 6);
                    RP6cmy[5] = RP6cmy[5] + pYY * Math.Pow(YY, 5);
                    RP6cmy[4] = RP6cmy[4] + pYY * Math.Pow(YY, 4);
                    RP6cmy[3] = RP6cmy[3] + pYY * Math.Pow(YY, 3);
                    RP6cmy[2] = RP6cmy[2] + pYY * Math.Pow(YY, 2);
                    RP6cmy[1] = RP6cmy[1] + pYY * Math.Pow(YY, 1);
                }


                double[,] DataX;
                double[,] DataAX, DataBX, DataCX, DataDX, DataEX;
                DataX = new double[6, 6];
                DataAX = new double[6, 6];
                DataBX = new double[6, 6];
                DataCX = new double[6, 6];
                DataDX = new double[6, 6];
                DataEX = new double[6, 6];

                for (i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        // RPDataX keeps the right-side system matrix in the same Hankel layout as
                        // the left side.
                        RPDataX[i, j] = RP6cm[12 - i - j];

                        DataX[i, j] = RP6cm[12 - i - j];
                        DataAX[i, j] = RP6cm[12 - i - j];
                        DataBX[i, j] = RP6cm[12 - i - j];
                        DataCX[i, j] = RP6cm[12 - i - j];
                        DataDX[i, j] = RP6cm[12 - i - j];
                        DataEX[i, j] = RP6cm[12 - i - j];
                    }
                }
                for (i = 0; i < 6; i++)
                {
                    RPDataY[i, 0] = RP6cmy[6 - i];

                    DataX[i, 0] = RPDataY[i, 0];
                    DataAX[i, 1] = RPDataY[i, 0];
                    DataBX[i, 2] = RPDataY[i, 0];
                    DataCX[i, 3] = RPDataY[i, 0];
                    DataDX[i, 4] = RPDataY[i, 0];
                    DataEX[i, 5] = RPDataY[i, 0];
                }

                LinearAlgebra.Matrix ma, ma1, ma2, ma3, ma4, ma5, ma6;
                ma = new LinearAlgebra.Matrix(RPDataX);
                ma1 = new LinearAlgebra.Matrix(DataX);
                ma2 = new LinearAlgebra.Matrix(DataAX);
                ma3 = new LinearAlgebra.Matrix(DataBX);
                ma4 = new LinearAlgebra.Matrix(DataCX);
                ma5 = new LinearAlgebra.Matrix(DataDX);
                ma6 = new LinearAlgebra.Matrix(DataEX);

                double det;
                det = ma.Det();

                // RP6a goes with YY^6 and RP6f with YY^1.
                RP6a = (ma1.Det() / det);
                RP6b = (ma2.Det() / det);
                RP6c = (ma3.Det() / det);
                RP6d = (ma4.Det() / det);
                RP6e = (ma5.Det() / det);
                RP6f = (ma6.Det() / det);
            }
            else
            {
                return -1;
            }
            SuccessFlag = false;
            X_Center = 0;
            X = 0;
            X_Top = 0;
            // Repeats the correction fit for RM, gated on its centre and −45 samples.
            for (i = 0; i < RM.Count; i++)
            {
                if (RM[i].mm == 0)
                {
                    X_Center = RM[i].pixel;
                }
                if (RM[i].mm == -45)
                {
                    X = RM[i].pixel;
                }
                if (RM[i].mm == 45)
                {
                    X_Top = RM[i].pixel;
                }
                if (X_Center != 0 && X != 0)
                {
                    SuccessFlag = true;
                }
            }
            if (SuccessFlag)
            {
                for (i = 0; i < 13; i++)
                {
                    RM6cm[i] = 0;
                }
                for (i = 0; i < 7; i++)
                {
                    RM6cmy[i] = 0;
                }

                for (i = 0; i < RM.Count; i++)
                {
                    double YY, pYY;
                    // Uses the RM cubic coefficients and the rad_x values that DoCalcRight set.
                    YY = RMa * Math.Pow(RM[i].rad_x, 3) + RMb * Math.Pow(RM[i].rad_x, 2) + RMc * Math.Pow(RM[i].rad_x, 1);
                    pYY = RM[i].rad_y - YY;

                    RM6cm[12] = RM6cm[12] + Math.Pow(YY, 12);
                    RM6cm[11] = RM6cm[11] + Math.Pow(YY, 11);
                    RM6cm[10] = RM6cm[10] + Math.Pow(YY, 10);
                    RM6cm[9] = RM6cm[9] + Math.Pow(YY, 9);
                    RM6cm[8] = RM6cm[8] + Math.Pow(YY, 8);
                    RM6cm[7] = RM6cm[7] + Math.Pow(YY, 7);
                    RM6cm[6] = RM6cm[6] + Math.Pow(YY, 6);
                    RM6cm[5] = RM6cm[5] + Math.Pow(YY, 5);
                    RM6cm[4] = RM6cm[4] + Math.Pow(YY, 4);
                    RM6cm[3] = RM6cm[3] + Math.Pow(YY, 3);
                    RM6cm[2] = RM6cm[2] + Math.Pow(YY, 2);

                    RM6cmy[6] = RM6cmy[6] + pYY * Math.Pow(YY, 6);
                    RM6cmy[5] = RM6cmy[5] + pYY * Math.Pow(YY, 5);
                    RM6cmy[4] = RM6cmy[4] + pYY * Math.Pow(YY, 4);
                    RM6cmy[3] = RM6cmy[3] + pYY * Math.Pow(YY, 3);
                    RM6cmy[2] = RM6cmy[2] + pYY * Math.Pow(YY, 2);
                    RM6cmy[1] = RM6cmy[1] + pYY * Math.Pow(YY, 1);
                }

                double[,] DataX;
                double[,] DataAX, DataBX, DataCX, DataDX, DataEX;
                DataX = new double[6, 6];
                DataAX = new double[6, 6];
                DataBX = new double[6, 6];
                DataCX = new double[6, 6];
                DataDX = new double[6, 6];
                DataEX = new double[6, 6];

                for (i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        RMDataX[i, j] = RM6cm[12 - i - j];

                        DataX[i, j] = RM6cm[12 - i - j];
                        DataAX[i, j] = RM6cm[12 - i - j];
                        DataBX[i, j] = RM6cm[12 - i - j];
                        DataCX[i, j] = RM6cm[12 - i - j];
                        DataDX[i, j] = RM6cm[12 - i - j];
                        DataEX[i, j] = RM6cm[12 - i - j];
                    }
                }
                for (i = 0; i < 6; i++)
                {
                    RMDataY[i, 0] = RM6cmy[6 - i];

                    DataX[i, 0] = RMDataY[i, 0];
                    DataAX[i, 1] = RMDataY[i, 0];
                    DataBX[i, 2] = RMDataY[i, 0];
                    DataCX[i, 3] = RMDataY[i, 0];
                    DataDX[i, 4] = RMDataY[i, 0];
                    DataEX[i, 5] = RMDataY[i, 0];
                }

                LinearAlgebra.Matrix ma, ma1, ma2, ma3, ma4, ma5, ma6;
                ma = new LinearAlgebra.Matrix(RMDataX);
                ma1 = new LinearAlgebra.Matrix(DataX);
                ma2 = new LinearAlgebra.Matrix(DataAX);
                ma3 = new LinearAlgebra.Matrix(DataBX);
                ma4 = new LinearAlgebra.Matrix(DataCX);
                ma5 = new LinearAlgebra.Matrix(DataDX);
                ma6 = new LinearAlgebra.Matrix(DataEX);

                double det;
                det = ma.Det();

                // RM6a goes with YY^6 and RM6f with YY^1, from the same Det ratios.
                RM6a = (ma1.Det() / det);
                RM6b = (ma2.Det() / det);
                RM6c = (ma3.Det() / det);
                RM6d = (ma4.Det() / det);
                RM6e = (ma5.Det() / det);
                RM6f = (ma6.Det() / det);
            }
            else
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns π·angle/180, so 45 gives about 0.7854 and -45 about -0.7854.
        /// </summary>
        public double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }
    }

}
