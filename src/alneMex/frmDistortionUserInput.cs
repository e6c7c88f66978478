/*
 * Guides a full-screen capture. It shows a red target at computed points, waits for corner
 * readings at each point, and turns them into per-corner angle-to-pixel tables that are saved as
 * CSV files and sent back through hgComm. The constructor subscribes IncommingDataHandler and
 * requests six size values. Load runs a modal info dialog, draws the target bitmaps, sends start
 * requests and calls DoProcess, which fixes the geometry and starts timer1. The handler only
 * stores values and raises flags; timer1_Tick reads those flags, moves the target, feeds
 * DistortionCalcHelp and advances state. FormClosing sets bClosing and unsubscribes, which ends
 * the tick loop.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace alneMex
{
    public partial class frmDistortionUserInput : Form
    {

        /// <summary>
        /// The constructor sets at most one of these two parent references, chosen by the parent's
        /// runtime type, and reads only the link and the camera-count flag from it.
        /// </summary>
        frmMain hgFrmMain = null;
        frmMainEasy hgFrmMainEasy = null;

        /// <summary>
        /// Link taken from the parent. Every request, reply and table upload in this form goes
        /// through it.
        /// </summary>
        hgComm hgUSB = null;

        /// <summary>
        /// Replaced in DoProcess with a new instance after initBasicTable. Tick adds rows to it,
        /// then in step 17 runs its table calculations and reads LtTable through LbTable.
        /// </summary>
        DistortionCalcHelp CalcHelp;

        /// <summary>
        /// Both boards are built once in Load at the size of pictureBox1. The draw helpers only
        /// swap which bitmap the picture box shows.
        /// </summary>
        Bitmap RedTargetBoard;
        Bitmap GrayTargetBoard;

        /// <summary>
        /// The handler sets a flag when a positive reading arrives for that corner. Tick clears all
        /// four in state 0 and after each accepted capture, so a step only uses readings that
        /// arrived after the previous capture finished.
        /// </summary>
        bool ReceivedLT;
        bool ReceivedRT;
        bool ReceivedRB;
        bool ReceivedLB;

        /// <summary>
        /// Lets each capture state draw its target on its first tick only. It is cleared when a
        /// step completes or Tab skips ahead, so the next position gets drawn.
        /// </summary>
        bool TargetDrawn;

        /// <summary>
        /// Set first thing in FormClosing. Tick checks it on entry and again before re-arming, so
        /// the timer is not restarted on a closing form.
        /// </summary>
        bool bClosing;

        /// <summary>
        /// True once six size replies have been counted. It is one of the conditions Tick needs
        /// before it seeds the table.
        /// </summary>
        bool BasicSizeInfoReceived;
        bool bIsHiding;
        /// <summary>
        /// Counts Received replies to module 240, not distinct modes. Two TouchWidth replies count
        /// twice, so six replies in any mix set BasicSizeInfoReceived. Only the constructor resets
        /// it, so the flag stays true for the rest of the form's life.
        /// </summary>
        int BasicSizeInfoReceivedCnt;

        /// <summary>
        /// Step index of the Tick state machine. It is -1 until DoProcess sets it to 0. Tab adds
        /// one, and each finished capture sets the next step.
        /// </summary>
        int state = -1;

        /// <summary>
        /// Latest reading for each corner, decoded from the first eight bytes of that corner's
        /// long-data reply. Tick writes it into the table together with the angle of the current
        /// target.
        /// </summary>
        double PixelLT;
        double PixelRT;
        double PixelRB;
        double PixelLB;

        /// <summary>
        /// Raised when modules 245 to 248 send Received replies for modes 177, 178 and 179. Tick
        /// needs all twelve in four-camera mode, or the six for Cam0 and Cam1 otherwise, before it
        /// seeds the table. It then clears all twelve.
        /// </summary>
        bool Cam0_0;
        bool Cam0_45;
        bool Cam0_90;

        bool Cam1_0;
        bool Cam1_45;
        bool Cam1_90;

        bool Cam2_0;
        bool Cam2_45;
        bool Cam2_90;

        bool Cam3_0;
        bool Cam3_45;
        bool Cam3_90;

        /// <summary>
        /// Values that came with those replies. They survive when the flags are cleared, so a later
        /// seed reuses whatever was stored last for a camera that did not reply again.
        /// </summary>
        double Cam0_0_value;
        double Cam0_45_value;
        double Cam0_90_value;

        double Cam1_0_value;
        double Cam1_45_value;
        double Cam1_90_value;

        double Cam2_0_value;
        double Cam2_45_value;
        double Cam2_90_value;

        double Cam3_0_value;
        double Cam3_45_value;
        double Cam3_90_value;

        //sizes
        public double LMargin;
        /// <summary>
        /// Margins, LMargin included, in the same units as TouchWidth. DoProcess subtracts them to
        /// get ScreenWidth and ScreenHeight. Each target position is shifted by a margin minus the
        /// matching touch space before it is scaled to form pixels.
        /// </summary>
        public double RMargin;
        public double TMargin;
        public double BMargin;

        /// <summary>
        /// These start as the primary screen size with zero spaces, so the geometry can still be
        /// computed if no reply arrives. Replies to module 240 overwrite them.
        /// </summary>
        double TouchWidth;
        double TouchHeight;
        double TouchLSpace;
        double TouchRSpace;
        double TouchTSpace;
        double TouchBSpace;

        /// <summary>
        /// Derived once in DoProcess. AreaWidth and AreaHeight are the touch extent minus the
        /// spaces. PixelRatioX and PixelRatioY are touch units per form pixel. Example: TouchWidth
        /// 4000 with both side margins 100 and a form 1900 wide gives ScreenWidth 3800 and
        /// PixelRatioX 2.
        /// </summary>
        double AreaWidth;
        double AreaHeight;
        double PixelRatioX;
        double PixelRatioY;
        double ScreenWidth;
        double ScreenHeight;

        /// <summary>
        /// Set in Load from the form width. Each target bitmap is twelve pen widths square.
        /// </summary>
        int redGrayPenWidth;
        int blackPenWidth;

        /// <summary>
        /// Chooses the four-camera flow, copied from the parent. When false, every completion test
        /// waits only for the left-top and right-top corners.
        /// </summary>
        Boolean bIs4Cams = false;

        /// <summary>
        /// pParent must be a frmMainEasy or a frmMain. Otherwise hgUSB stays null and the
        /// subscription below throws before InitializeComponent runs.
        /// </summary>
        public frmDistortionUserInput(Form pParent)
        {
            if (pParent is frmMainEasy)
            {
                hgFrmMainEasy = (frmMainEasy)pParent;
                hgUSB = hgFrmMainEasy.hgUSB;
                bIs4Cams = hgFrmMainEasy.bIs4Cams;

            }

            if (pParent is frmMain)
            {
                hgFrmMain = (frmMain)pParent;
                hgUSB = hgFrmMain.hgUSB;
                bIs4Cams = hgFrmMain.bIs4Cams;
            }

            // Attached before the requests go out, so replies raised through OnDataReceived after
            // them already reach this form. FormClosing detaches it.
            hgUSB.OnDataReceived += this.IncommingDataHandler;

            BasicSizeInfoReceived = false;
            BasicSizeInfoReceivedCnt = 0;

            // Defaults used until the replies arrive. Without replies, the area equals the whole
            // primary screen.
            TouchWidth = Screen.PrimaryScreen.Bounds.Width;
            TouchHeight = Screen.PrimaryScreen.Bounds.Height;
            TouchLSpace = 0;
            TouchRSpace = 0;
            TouchTSpace = 0;
            TouchBSpace = 0;

            // Asks for the six values handled under module 240. Each Received reply raises the
            // counter in the handler.
            hgUSB.SendRequest(240, 148);
            hgUSB.SendRequest(240, 149);
            hgUSB.SendRequest(240, 152);
            hgUSB.SendRequest(240, 153);
            hgUSB.SendRequest(240, 154);
            hgUSB.SendRequest(240, 155);

            // The controls, timer1 included, exist only after this call, which is why nothing
            // above touches them.
            InitializeComponent();
        }

        /// <summary>
        /// Runs for every item the link reports. It only records values and sets flags; the timer
        /// acts on them later, so nothing here draws or changes state. Every branch ignores replies
        /// whose Status is not Received.
        /// </summary>
        private void IncommingDataHandler(System.Object sender, hgData e)
        {
            switch (e.Module)
            {
                case 240:
                    switch (e.Mode)
                    {
                        case 148:  //TouchWidth
                            if (e.Status == DataStatusType.Received)
                            {
                                TouchWidth = e.Data;
                                BasicSizeInfoReceivedCnt += 1;
                            }
                            break;

                        case 149:  //TouchHeight
                            if (e.Status == DataStatusType.Received)
                            {
                                TouchHeight = e.Data;
                                BasicSizeInfoReceivedCnt += 1;
                            }
                            break;

                        case 152:  //TouchLSpace
                            if (e.Status == DataStatusType.Received)
                            {
                                TouchLSpace = e.Data;
                                BasicSizeInfoReceivedCnt += 1;
                            }
                            break;

                        case 153:  //TouchRSpace
                            if (e.Status == DataStatusType.Received)
                            {
                                TouchRSpace = e.Data;
                                BasicSizeInfoReceivedCnt += 1;
                            }
                            break;

                        case 154:  //TouchBSpace
                            if (e.Status == DataStatusType.Received)
                            {
                                TouchBSpace = e.Data;
                                BasicSizeInfoReceivedCnt += 1;
                            }
                            break;

                        case 155:  //TouchTSpace
                            if (e.Status == DataStatusType.Received)
                            {
                                TouchTSpace = e.Data;
                                BasicSizeInfoReceivedCnt += 1;
                            }
                            break;
                    }

                    // Checked after every module 240 reply, even one that was not Received, but
                    // only Received replies raise the count.
                    if (BasicSizeInfoReceivedCnt >= 6)
                    {
                        BasicSizeInfoReceived = true;
                    }
                    break;

                // Angle replies for the first camera. Modes 177, 178 and 179 fill its 0, 45 and 90
                // slots. Tick passes those slots with the angles 0, the diagonal and 90.
                case 245:   //Stage12CAngleFlag
                    switch (e.Mode)
                    {
                        case 177:   //0
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam0_0 = true;
                                Cam0_0_value = e.Data;
                            }
                            break;

                        case 178:   //45
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam0_45 = true;
                                Cam0_45_value = e.Data;
                            }
                            break;

                        case 179:   //90
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam0_90 = true;
                                Cam0_90_value = e.Data;
                            }
                            break;
                    }

                    break;

                // Same layout for the second camera, which seeding needs in both modes.
                case 246:   //Stage22CAngleFlag
                    switch (e.Mode)
                    {
                        case 177:   //0
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam1_0 = true;
                                Cam1_0_value = e.Data;
                            }
                            break;

                        case 178:   //45
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam1_45 = true;
                                Cam1_45_value = e.Data;
                            }
                            break;

                        case 179:   //90
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam1_90 = true;
                                Cam1_90_value = e.Data;
                            }
                            break;
                    }

                    break;

                // Third camera. Seeding waits for it only in four-camera mode.
                case 247:   //Stage32CAngleFlag
                    switch (e.Mode)
                    {
                        case 177:   //0
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam2_0 = true;
                                Cam2_0_value = e.Data;
                            }
                            break;

                        case 178:   //45
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam2_45 = true;
                                Cam2_45_value = e.Data;
                            }
                            break;

                        case 179:   //90
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam2_90 = true;
                                Cam2_90_value = e.Data;
                            }
                            break;
                    }

                    break;

                // Fourth camera, handled like the third.
                case 248:   //Stage42CAngleFlag
                    switch (e.Mode)
                    {
                        case 177:   //0
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam3_0 = true;
                                Cam3_0_value = e.Data;
                            }
                            break;

                        case 178:   //45
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam3_45 = true;
                                Cam3_45_value = e.Data;
                            }
                            break;

                        case 179:   //90
                            if (e.Status == DataStatusType.Received)
                            {
                                Cam3_90 = true;
                                Cam3_90_value = e.Data;
                            }
                            break;
                    }

                    break;

                // Corner readings. Modules 229 to 232 fill PixelLT, PixelRT, PixelRB and PixelLB
                // in that order, each from the long data of mode 48.
                case 229:   //Img_0_Cam_Targeting_Correction
                    switch (e.Mode)
                    {
                        case 48:
                            // The length check keeps BitConverter from throwing on a short
                            // payload. It reads eight bytes from offset 0 in the machine's byte
                            // order and ignores any extra bytes.
                            if (e.Status == DataStatusType.Received && e.LongDataLen >= 8)
                            {
                                PixelLT = System.BitConverter.ToDouble(e.LongData, 0);
                                // The field is stored before the flag, so the timer never finds the flag
                                // set with the previous reading. It is overwritten whatever the reading;
                                // only a positive one marks the camera as received, so a later
                                // non-positive reading replaces the value while the flag stays as it was.
                                if (PixelLT > 0)
                                {
                                    ReceivedLT = true;
                                }
                            }
                            break;
                    }

                    break;

                case 230:   //Img_1_Cam_Targeting_Correction
                    switch (e.Mode)
                    {
                        case 48:
                            if (e.Status == DataStatusType.Received && e.LongDataLen >= 8)
                            {
                                PixelRT = System.BitConverter.ToDouble(e.LongData, 0);
                                if (PixelRT > 0)
                                {
                                    ReceivedRT = true;
                                }
                            }
                            break;
                    }

                    break;

                case 231:   //Img_2_Cam_Targeting_Correction
                    switch (e.Mode)
                    {
                        case 48:
                            if (e.Status == DataStatusType.Received && e.LongDataLen >= 8)
                            {
                                PixelRB = System.BitConverter.ToDouble(e.LongData, 0);
                                if (PixelRB > 0)
                                {
                                    ReceivedRB = true;
                                }
                            }
                            break;
                    }

                    break;

                case 232:   //Img_3_Cam_Targeting_Correction
                    switch (e.Mode)
                    {
                        case 48:
                            if (e.Status == DataStatusType.Received && e.LongDataLen >= 8)
                            {
                                PixelLB = System.BitConverter.ToDouble(e.LongData, 0);
                                if (PixelLB > 0)
                                {
                                    ReceivedLB = true;
                                }
                            }
                            break;
                    }

                    break;
            }
        }

        /// <summary>
        /// Fixes the geometry and starts the capture. It must run after the info dialog because it
        /// reads the margins. Area and the ratios are computed only here, so size replies that
        /// arrive later change the Touch fields but not the target positions. An exception before
        /// timer1 is enabled leaves the capture stopped, with only a message shown.
        /// </summary>
        private void DoProcess()
        {
            try
            {
                AreaWidth = TouchWidth - TouchLSpace - TouchRSpace;
                AreaHeight = TouchHeight - TouchTSpace - TouchBSpace;

                ScreenWidth = TouchWidth - LMargin - RMargin;
                ScreenHeight = TouchHeight - TMargin - BMargin;
                // Width and Height are the form's current size, read after Show. Example:
                // ScreenHeight 2160 over a form 1080 high gives PixelRatioY 2.
                PixelRatioX = ScreenWidth / Width;
                PixelRatioY = ScreenHeight / Height;

                // With the flags cleared, only angle replies that arrive from now on can trigger
                // the seeding block in Tick.
                Cam0_0 = false;
                Cam0_45 = false;
                Cam0_90 = false;

                Cam1_0 = false;
                Cam1_45 = false;
                Cam1_90 = false;

                Cam2_0 = false;
                Cam2_45 = false;
                Cam2_90 = false;

                Cam3_0 = false;
                Cam3_45 = false;
                Cam3_90 = false;

                // Each run gets a new helper, and its basic table is initialised before any row is
                // added.
                CalcHelp = new DistortionCalcHelp();
                CalcHelp.initBasicTable();

                // State 0 clears the corner flags on the first tick and then chooses the first
                // target.
                state = 0;

                TargetDrawn = false;

                bClosing = false;

                // Started only after every field the tick reads has been set.
                timer1.Enabled = true;

                hgData item = hgUSB.FindData(224, 150);
                //"Stage2_Lense_Correction_capture"
                item.SetDataUser(1);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Hides the form while the modal dialog runs, so the top-most maximized form is not on
        /// screen meanwhile. Cancel closes the form before any bitmap exists and before the timer
        /// starts.
        /// </summary>
        private void frmDistortionUserInput_Load(object sender, EventArgs e)
        {
            // Kept off until DoProcess, so no tick can run while state is -1 or before the bitmaps
            // exist.
            timer1.Enabled = false;

            Hide();

            frmDistortionUserInputBasicInfo pInfo = new frmDistortionUserInputBasicInfo(this);
            // The dialog gets this form, so it can reach the public margins before DoProcess reads
            // them.
            DialogResult dlgResult = pInfo.ShowDialog();
            if (dlgResult == DialogResult.Cancel)
            {
                this.Close();
                return;
            }


            Show();

            
            redGrayPenWidth = 10;

            // Integer division of the form width. A 1920-pixel form gives 12, so the picture box
            // becomes 144 square. A form narrower than 150 gives 0, and the zero-sized Bitmap
            // below then throws ArgumentException.
            redGrayPenWidth = Width / 150;
            blackPenWidth = 1;

            pictureBox1.Width = redGrayPenWidth * 12;
            pictureBox1.Height = redGrayPenWidth * 12;

            // Cleared to transparent, then every shape is centred on the box. With a pen width of
            // 12 and a 144-pixel box, the dot is 24 across starting at 60, the inner ring starts
            // at 42 and spans 60, and the outer ring starts at 18 and spans 108. Both lines run
            // from 0 to 144, so all shapes centre on 72.
            RedTargetBoard = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            Graphics graphics = Graphics.FromImage(RedTargetBoard);

            graphics.Clear(Color.Transparent);


            SolidBrush redBrush = new SolidBrush(Color.Red);
            Pen redPen = new Pen(redBrush, redGrayPenWidth);
            Pen blackPen = new Pen(Color.Black, blackPenWidth);

            graphics.FillEllipse(redBrush, (pictureBox1.Width - redGrayPenWidth * 2) / 2, (pictureBox1.Height - redGrayPenWidth * 2) / 2, redGrayPenWidth * 2, redGrayPenWidth * 2);
            // Rings are stroked with a pen as wide as redGrayPenWidth, so half the stroke falls
            // outside each ellipse. For the outer ring at 18 with span 108, the stroke reaches
            // from 12 to 132, which stays inside the 144-pixel box.
            graphics.DrawEllipse(redPen, (pictureBox1.Width - redGrayPenWidth) / 2 - redGrayPenWidth * 2, (pictureBox1.Height - redGrayPenWidth) / 2 - redGrayPenWidth * 2, redGrayPenWidth * 5, redGrayPenWidth * 5);
            graphics.DrawEllipse(redPen, (pictureBox1.Width - redGrayPenWidth) / 2 - redGrayPenWidth * 4, (pictureBox1.Height - redGrayPenWidth) / 2 - redGrayPenWidth * 4, redGrayPenWidth * 9, redGrayPenWidth * 9);
            graphics.DrawLine(blackPen, pictureBox1.Width / 2 - redGrayPenWidth * 6, pictureBox1.Height / 2, pictureBox1.Width / 2 + redGrayPenWidth * 6, pictureBox1.Height / 2);
            graphics.DrawLine(blackPen, pictureBox1.Width / 2, pictureBox1.Height / 2 - redGrayPenWidth * 6, pictureBox1.Width / 2, pictureBox1.Height / 2 + redGrayPenWidth * 6);

            graphics.Dispose();
            redBrush.Dispose();
            // blackPen is kept because the gray board uses it too. It is disposed after that board
            // is drawn.
            redPen.Dispose();

            // Same shapes in gray; only the fill and ring colour differ from the red board.
            GrayTargetBoard = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            graphics = Graphics.FromImage(GrayTargetBoard);

            graphics.Clear(Color.Transparent);


            SolidBrush grayBrush = new SolidBrush(Color.Gray);
            Pen grayPen = new Pen(grayBrush, redGrayPenWidth);

            graphics.FillEllipse(grayBrush, (pictureBox1.Width - redGrayPenWidth * 2) / 2, (pictureBox1.Height - redGrayPenWidth * 2) / 2, redGrayPenWidth * 2, redGrayPenWidth * 2);
            graphics.DrawEllipse(grayPen, (pictureBox1.Width - redGrayPenWidth) / 2 - redGrayPenWidth * 2, (pictureBox1.Height - redGrayPenWidth) / 2 - redGrayPenWidth * 2, redGrayPenWidth * 5, redGrayPenWidth * 5);
            graphics.DrawEllipse(grayPen, (pictureBox1.Width - redGrayPenWidth) / 2 - redGrayPenWidth * 4, (pictureBox1.Height - redGrayPenWidth) / 2 - redGrayPenWidth * 4, redGrayPenWidth * 9, redGrayPenWidth * 9);
            graphics.DrawLine(blackPen, pictureBox1.Width / 2 - redGrayPenWidth * 6, pictureBox1.Height / 2, pictureBox1.Width / 2 + redGrayPenWidth * 6, pictureBox1.Height / 2);
            graphics.DrawLine(blackPen, pictureBox1.Width / 2, pictureBox1.Height / 2 - redGrayPenWidth * 6, pictureBox1.Width / 2, pictureBox1.Height / 2 + redGrayPenWidth * 6);

            graphics.Dispose();
            grayBrush.Dispose();
            grayPen.Dispose();
            blackPen.Dispose();

            // Sends the same start-stop request, with 0, to the four modules whose replies fill
            // PixelLT to PixelLB.
            hgData item = hgUSB.FindData(229, 48);
             item.SendRequestStartStop(0);
            item = hgUSB.FindData(230, 48);
            item.SendRequestStartStop(0);
            item = hgUSB.FindData(231, 48);
            item.SendRequestStartStop(0);
            item = hgUSB.FindData(232, 48);
            item.SendRequestStartStop(0);

            // Called only after both bitmaps exist, so the first capture tick can show a target.
            DoProcess();
        }

        /// <summary>
        /// Centres pictureBox1 on a point given in form pixels. Example: a 144-pixel box at (500,
        /// 300) gets Left 428 and Top 228. The bitmap is reassigned each call, not redrawn.
        /// </summary>
        private void DrawTargetBoardRed(int x, int y)
        {
            pictureBox1.Left = x - pictureBox1.Width / 2;
            pictureBox1.Top = y - pictureBox1.Height / 2;

            pictureBox1.Image = RedTargetBoard;
        }

        /// <summary>
        /// Same placement as the red board, showing the gray bitmap instead.
        /// </summary>
        private void DrawTargetBoardGray(int x, int y)
        {
            pictureBox1.Left = x - pictureBox1.Width / 2;
            pictureBox1.Top = y - pictureBox1.Height / 2;

            pictureBox1.Image = GrayTargetBoard;
        }
        /// <summary>
        /// Sends 1 to module 224 mode 16 and swallows any exception, so the caller never sees a
        /// failed lookup or send.
        /// </summary>
        private void ResetDevice()
        {
            try
            {
                hgData item = hgUSB.FindData(224, 16);  //Stage2_Lense_Correction_start_exit
                item.SetDataUser(1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// bClosing is set before anything else, so the running tick's final check or the next tick
        /// stops the timer. The handler is detached so no later reply touches the form. An
        /// exception is shown but does not cancel the close.
        /// </summary>
        private void frmDistortionUserInput_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                bClosing = true;
                hgUSB.OnDataReceived -= this.IncommingDataHandler;
                hgData item = hgUSB.FindData(224, 151);
                //"Stage2_Lense_Correction_manual_correction"
                item.SetDataUser(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Tab moves to the next state number and forces a redraw but does not clear the corner
        /// flags, so readings already received count toward the new step. Escape closes with
        /// Cancel. The sender is not read.
        /// </summary>
        private void Run_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Tab:
                        state += 1;
                        TargetDrawn = false;
                        break;

                    case Keys.Escape:
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Forwards with a null sender, which Run_KeyDown never uses.
        /// </summary>
        private void frmDistortionUserInput_KeyDown(object sender, KeyEventArgs e)
        {
            Run_KeyDown(null, e);
        }

        /// <summary>
        /// Scales a form x as a fraction of the form width times 32768, truncates it and formats
        /// it. Example: x 960 on a 1920-wide form gives "16384". ToUsbY does the same with the
        /// height.
        /// </summary>
        private string ToUsbX(double x)
        {
            return ((int)(x / Width * 32768)).ToString();
        }

        private string ToUsbY(double y)
        {
            return ((int)(y / Height * 32768)).ToString();
        }

        /// <summary>
        /// Radians to degrees. Example: Atan2(1, 1), about 0.7854, becomes 45.
        /// </summary>
        private double ToAngle(double radian)
        {
            return radian * 57.29577951308232;
        }

        /// <summary>
        /// Degrees to radians, the inverse of ToAngle. For example, 45 becomes about 0.7854.
        /// </summary>
        private double ToRadian(double angle)
        {
            return 0.017453292519943295 * angle;
        }

        /// <summary>
        /// Angle at the area's left-top corner, measured from the top edge with y growing downward.
        /// A point on the top edge gives 0 and one on the left edge gives 90. In a 1600 by 900
        /// area, (800, 450) gives about 29.4.
        /// </summary>
        private double GetLeftTopAngle(double x, double y)
        {
            return ToAngle(System.Math.Atan2(y, x));
        }

        /// <summary>
        /// Right-top corner, measured from the right edge: the distance to that edge over the
        /// depth. A point straight below the corner gives 0, and one along the top edge gives 90.
        /// Each corner measures from the edge that runs clockwise from it.
        /// </summary>
        private double GetRightTopAngle(double x, double y)
        {
            return ToAngle(System.Math.Atan2(AreaWidth - x, y));
        }

        /// <summary>
        /// Left-bottom corner, measured from the left edge. A point straight above gives 0, and one
        /// along the bottom edge gives 90. In a 1600 by 900 area, (800, 450) gives atan2(800, 450),
        /// about 60.6.
        /// </summary>
        private double GetLeftBottomAngle(double x, double y)
        {
            return ToAngle(System.Math.Atan2(x, AreaHeight - y));
        }

        /// <summary>
        /// Right-bottom corner, measured from the bottom edge. By symmetry, (800, 450) in a 1600 by
        /// 900 area gives the same 29.4 as the left-top corner.
        /// </summary>
        private double GetRightBottomAngle(double x, double y)
        {
            return ToAngle(System.Math.Atan2(AreaHeight - y, AreaWidth - x));
        }

        /// <summary>
        /// Finds the x on the left-top ray through a given y. At 88.75 degrees the tangent is near
        /// 45.8, so y 800 gives x about 17.5. An angle of 0 has a zero tangent, and the double
        /// division then gives an infinite x, or NaN when y is 0 too.
        /// </summary>
        private double GetLeftTopX(double y, double angle)
        {
            //T = y / x;
            //x = y / T = Y * (1/T)
            return y / System.Math.Tan(ToRadian(angle));
        }

        /// <summary>
        /// Finds the y on the left-top ray at a given x. At 45 degrees this returns x itself, and
        /// at 1.25 degrees about x times 0.0218.
        /// </summary>
        private double GetLeftTopY(double x, double angle)
        {
            //T = y / x;
            //y = T * x
            return x * System.Math.Tan(ToRadian(angle));
        }

        /// <summary>
        /// Handles at most one capture step per tick. It may first seed the table from the camera
        /// angle replies, then runs the current state, which either waits for corner readings or
        /// finishes. With four cameras the states normally run 0, 3, 7, 17; with two, they run 0,
        /// 1, 2, 3, 17. Any other state is entered only after a Tab.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // A tick already queued when closing began stops the timer here and does nothing else.
            if(bClosing == true)
            {
                timer1.Enabled = false;
                return;
            }

            hgData item;
            double targetWidthPixel;
            double targetHeightPixel;


            // Seeding runs only when a full set of angle replies is flagged and the size count has
            // reached six. The flags are cleared at once, so it runs once per set. It also sets
            // state to 0, which restarts the target sequence even in the middle of a run.
            if ((bIs4Cams == true && Cam0_0 == true && Cam0_45 == true && Cam0_90 == true && Cam1_0 == true && Cam1_45 == true && Cam1_90 == true && Cam2_0 == true && Cam2_45 == true && Cam2_90 == true && Cam3_0 == true && Cam3_45 == true && Cam3_90 == true && BasicSizeInfoReceived == true)
                || (bIs4Cams == false && Cam0_0 == true && Cam0_45 == true && Cam0_90 == true && Cam1_0 == true && Cam1_45 == true && Cam1_90 == true && BasicSizeInfoReceived == true)
               )
            {
                Cam0_0 = false;
                Cam0_45 = false;
                Cam0_90 = false;

                Cam1_0 = false;
                Cam1_45 = false;
                Cam1_90 = false;

                Cam2_0 = false;
                Cam2_45 = false;
                Cam2_90 = false;

                Cam3_0 = false;
                Cam3_45 = false;
                Cam3_90 = false;

                timer1.Enabled = false;

                // Width and height are recomputed from the stored module 240 items rather than the
                // Touch fields: mode 148 minus 152 and 153, and mode 149 minus 154 and 155.
                double targetAxis;

                item = hgUSB.FindData(240, 148);
                targetAxis = item.Data;
                item = hgUSB.FindData(240, 152);
                targetAxis -= item.Data;
                item = hgUSB.FindData(240, 153);
                targetAxis -= item.Data;

                targetWidthPixel = targetAxis;

                item = hgUSB.FindData(240, 149);
                targetAxis = item.Data;
                item = hgUSB.FindData(240, 154);
                targetAxis -= item.Data;
                item = hgUSB.FindData(240, 155);
                targetAxis -= item.Data;

                targetHeightPixel = targetAxis;

                // Diagonal angle in degrees, built from the two sums above. Example:
                // targetWidthPixel 1600 and targetHeightPixel 900 give atan2(900, 1600), about
                // 29.4 degrees. The second and fourth cameras get the complement, about 60.6.
                double PixelAngle = ToAngle(System.Math.Atan2(targetHeightPixel, targetWidthPixel));

                // The 0 and 90 rows are added in both modes. In two-camera mode, the third and
                // fourth camera values are whatever was stored last, or zero if none arrived.
                CalcHelp.BasicTableAddValueAngle(0, Cam0_0_value, 0, Cam1_0_value, 0, Cam2_0_value, 0, Cam3_0_value);

                // Only four-camera mode adds the diagonal row, so two-camera tables start from the
                // 0 and 90 seeds alone.
                if (bIs4Cams == true)
                {
                    CalcHelp.BasicTableAddValueAngle(PixelAngle, Cam0_45_value, 90.0 - PixelAngle, Cam1_45_value, PixelAngle, Cam2_45_value, 90.0 - PixelAngle, Cam3_45_value);
                }


                CalcHelp.BasicTableAddValueAngle(90, Cam0_90_value, 90, Cam1_90_value, 90, Cam2_90_value, 90, Cam3_90_value);

                state = 0;
            }

            // Stopped for the rest of the tick whether or not seeding ran. The end of the tick
            // restarts it, so a step never overlaps the next tick.
            timer1.Enabled = false;

            double x;
            double y;

            // Each capture state computes a point in area units and draws the red target once.
            // When the needed corners have reported, it adds one row of corner angles and
            // readings, clears the flags and picks the next state. To get form pixels, the
            // position is offset by the margin minus the touch space, then divided by the ratio.
            switch (state)
            {
                // Clears stale corner readings and picks the first capture point for the camera
                // count. No target is drawn on this tick.
                case 0:
                    ReceivedLT = false;
                    ReceivedLB = false;
                    ReceivedRT = false;
                    ReceivedRB = false;
                    if (bIs4Cams == true)
                    {
                        state = 3;
                    }
                    else
                    {
                        state = 1;
                    }
                    break;

                case 1:
                    // y is the area height less 100 times PixelRatioY (the touch units in 100 form
                    // pixels) and less the top offset. x then comes from the 88.75 degree left-top
                    // ray. Example: AreaHeight 900, ratio 1 and no offset give y 800 and x about
                    // 17.5, close to the left edge.
                    y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
                    x = GetLeftTopX(y, 88.75);

                    if (TargetDrawn == false)
                    {
                        // Area units to form pixels. With LMargin equal to TouchLSpace and
                        // PixelRatioX 2, x 17.5 is drawn at 8 after truncation.
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    // Two-camera mode waits only for the left-top and right-top readings.
                    // Four-camera mode needs all four corners.
                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        // The left-bottom slot gets -1 instead of an angle here, while its reading
                        // is still passed.
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, -1, PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 2;
                    }

                    break;

                case 2:
                    y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
                    // Mirror of step 1 across the vertical centre: the same y, with x measured
                    // back from the right edge.
                    x = AreaWidth - GetLeftTopX(y, 88.75);

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        // In this step the right-bottom slot gets -1.
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, -1, PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 3;
                    }

                    break;

                case 3:
                    // The 45 degree ray gives y equal to x. In a 1600 by 900 area the point is
                    // (800, 800), near the bottom centre.
                    x = AreaWidth / 2;
                    y = GetLeftTopY(x, 45);

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        // Four cameras go on to the mirrored point in step 7; two cameras finish.
                        if (bIs4Cams == true)
                        {
                            state = 7;
                        }
                        else
                        {
                            state = 17;
                        }
                    }

                    break;

                case 4:
                    x = AreaWidth / 2;
                    // A 1.25 degree ray keeps the point near the top edge: x 800 gives y about
                    // 17.5.
                    y = GetLeftTopY(x, 1.25);

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        // Two cameras finish here; four go on to step 5.
                        if (bIs4Cams == false)
                        {
                            state = 17;
                        }
                        else
                        {
                            state = 5;
                        }
                    }

                    break;

                case 5:
                    y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
                    // x comes from the bottom-based y as in step 1. y is then replaced by its
                    // mirror, AreaHeight minus that y, so the target sits near the left-top
                    // corner.
                    x = GetLeftTopX(y, 88.75);

                    y = 100 * PixelRatioY + (TMargin - TouchTSpace);
                    
                    
                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        // In this step the left-top slot gets -1.
                        CalcHelp.BasicTableAddValueAngle(-1, PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 6;
                    }

                    break;

                case 6:
                    y = AreaHeight - 100 * PixelRatioY - (TMargin - TouchTSpace);
                    // Mirror of step 5 toward the right edge, using the same top-side y.
                    x = AreaWidth - GetLeftTopX(y, 88.75);

                    y = 100 * PixelRatioY + (TMargin - TouchTSpace);

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        // In this step the right-top slot gets -1.
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, -1, PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 7;
                    }

                    break;

                case 7:
                    x = AreaWidth / 2;
                    y = GetLeftTopY(x, 45);
                    // Mirrors step 3 vertically. In a 1600 by 900 area the point becomes (800,
                    // 100).
                    y = AreaHeight - y;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        // Four cameras finish here; two go on to step 8.
                        if (bIs4Cams == true)
                        {
                            state = 17;
                        }
                        else
                        {
                            state = 8;
                        }
                    }

                    break;

                case 8:
                    x = AreaWidth / 2;
                    y = GetLeftTopY(x, 1.25);
                    // Mirror of step 4. For x 800, y ends about 17.5 above the bottom edge, at
                    // about 882.5 in a 900-high area.
                    y = AreaHeight - y;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 17;
                    }

                    break;

                case 9:
                    // Steps 9 to 16 place targets on a grid of sixths across and quarters down. In
                    // a 1600 by 900 area this point is (266.7, 225).
                    x = AreaWidth / 6;
                    y = AreaHeight / 4;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 10;
                    }

                    break;

                case 10:
                    x = AreaWidth / 3;
                    y = AreaHeight / 4;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        if (bIs4Cams == true)
                        {
                            // Step 10 goes back to the first target of the normal sequence instead
                            // of going on to step 11.
                            state = 3;
                        }
                        else
                        {
                            state = 1;
                        }
                    }

                    break;

                case 11:
                    // Four sixths across in the top quarter row: (1066.7, 225) in a 1600 by 900
                    // area.
                    x = AreaWidth / 6 * 4;
                    y = AreaHeight / 4;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 12;
                    }

                    break;

                case 12:
                    // Five sixths across in the top row: (1333.3, 225) in a 1600 by 900 area.
                    x = AreaWidth / 6 * 5;
                    y = AreaHeight / 4;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 13;
                    }

                    break;

                case 13:
                    x = AreaWidth / 6;
                    // The bottom quarter row starts here: (266.7, 675) in a 1600 by 900 area.
                    y = AreaHeight / 4 * 3;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 14;
                    }

                    break;

                case 14:
                    x = AreaWidth / 3;
                    y = AreaHeight / 4 * 3;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 15;
                    }

                    break;

                case 15:
                    x = AreaWidth / 6 * 4;
                    y = AreaHeight / 4 * 3;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        state = 16;
                    }

                    break;

                case 16:
                    x = AreaWidth / 6 * 5;
                    y = AreaHeight / 4 * 3;

                    if (TargetDrawn == false)
                    {
                        DrawTargetBoardRed((int)((x - (LMargin - TouchLSpace)) / PixelRatioX), (int)((y - (TMargin - TouchTSpace)) / PixelRatioY));
                        TargetDrawn = true;
                    }

                    if ((bIs4Cams == true && ReceivedLT == true && ReceivedRT == true && ReceivedRB == true && ReceivedLB == true)
                         || (bIs4Cams == false && ReceivedLT == true && ReceivedRT == true)
                       )
                    {
                        CalcHelp.BasicTableAddValueAngle(GetLeftTopAngle(x, y), PixelLT, GetRightTopAngle(x, y), PixelRT, GetRightBottomAngle(x, y), PixelRB, GetLeftBottomAngle(x, y), PixelLB);
                        ReceivedLT = false;
                        ReceivedLB = false;
                        ReceivedRT = false;
                        ReceivedRB = false;
                        TargetDrawn = false;
                        // The last grid point leads to the finishing step.
                        state = 17;
                    }

                    break;

                case 17:
                    // Blocks the UI thread for a second before and after the table calculation.
                    // The timer is already stopped, so no tick runs meanwhile.
                    System.Threading.Thread.Sleep(1000);

                    // With two cameras only the left-top and right-top tables are calculated; the
                    // right-bottom and left-bottom ones need four.
                    CalcHelp.BasicTableLtCalc();
                    CalcHelp.BasicTableRtCalc();

                    if (bIs4Cams == true)
                    {

                        CalcHelp.BasicTableRbCalc();
                        CalcHelp.BasicTableLbCalc();
                    }
                    // Set before the files are written. The form closes at the end of this step
                    // and the closing check stops the timer, so state 18 is never handled.
                    state = 18;

                    System.Threading.Thread.Sleep(1000);
                    //Gen_point_table() start
                    string fileName;
                    FileStream stream;
                    StreamWriter writer;

                    // A relative name, so the file is written to the process's current directory.
                    // FileMode.Create replaces any existing file.
                    fileName = "LT.csv";
                    stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                    writer = new StreamWriter(stream, Encoding.Default);

                    // Each row is written to the CSV as angle,pixel and is also sent through this
                    // item with 8 and its row position as a byte. In the default unchecked
                    // context, a position of 256 would wrap to 0.
                    item = hgUSB.FindData(245, 176); //Stage12CAngleFlag

                    foreach (DistortionCalcHelp.BasicTableDataStruct pTableData in CalcHelp.LtTable)
                    {
                        writer.WriteLine(pTableData.angle.ToString() + ',' + pTableData.pixel.ToString());
                        item.SetDataUser(pTableData.pixel, 8, (byte)CalcHelp.LtTable.IndexOf(pTableData));
                    }

                    // Closing the writer flushes the rows and closes the stream, so the stream
                    // close after it has no further effect.
                    writer.Close();
                    stream.Close();

                    fileName = "RT.csv";
                    stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                    writer = new StreamWriter(stream, Encoding.Default);

                    // The right-top table follows the same pattern, through module 246.
                    item = hgUSB.FindData(246, 176);  //Stage22CAngleFlag

                    foreach (DistortionCalcHelp.BasicTableDataStruct pTableData in CalcHelp.RtTable)
                    {
                        writer.WriteLine(pTableData.angle.ToString() + ',' + pTableData.pixel.ToString());
                        item.SetDataUser(pTableData.pixel, 8, (byte)CalcHelp.RtTable.IndexOf(pTableData));
                    }

                    writer.Close();
                    stream.Close();

                    // The right-bottom and left-bottom files are written only with four cameras,
                    // so a two-camera run leaves any older RB.csv and LB.csv in place.
                    if (bIs4Cams == true)
                    {

                        //RB Calc
                        fileName = "RB.csv";
                        stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                        writer = new StreamWriter(stream, Encoding.Default);

                        item = hgUSB.FindData(247, 176);  //Stage32CAngleFlag

                        foreach (DistortionCalcHelp.BasicTableDataStruct pTableData in CalcHelp.RbTable)
                        {
                            writer.WriteLine(pTableData.angle.ToString() + ',' + pTableData.pixel.ToString());
                            item.SetDataUser(pTableData.pixel, 8, (byte)CalcHelp.RbTable.IndexOf(pTableData));
                        }

                        writer.Close();
                        stream.Close();

                        //LB Calc
                        fileName = "LB.csv";
                        stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                        writer = new StreamWriter(stream, Encoding.Default);

                        item = hgUSB.FindData(248, 176);  //Stage42CAngleFlag

                        foreach (DistortionCalcHelp.BasicTableDataStruct pTableData in CalcHelp.LbTable)
                        {
                            writer.WriteLine(pTableData.angle.ToString() + ',' + pTableData.pixel.ToString());
                            item.SetDataUser(pTableData.pixel, 8, (byte)CalcHelp.LbTable.IndexOf(pTableData));
                        }

                        writer.Close();
                        stream.Close();
                    }

                    //Gen_point_table()
                    item = hgUSB.FindData(224, 151);  //"Stage2_Lense_Correction_manual_correction"
                    // After every table has been uploaded, sends 1 to mode 151 and then 0 to mode
                    // 18 of module 224.
                    item.SetDataUser(1);

                    item = hgUSB.FindData(224, 18);
                    item.SetDataUser(0);

                    // Setting DialogResult reports success to the caller. Close then runs
                    // FormClosing, which sets bClosing and sends 224/151 again.
                    DialogResult = DialogResult.OK;
                    this.Close();
                    break;
            }

            // Close() in step 17, or from Escape, raises FormClosing before returning, which sets
            // bClosing. This check therefore keeps the timer from being re-armed on a closed form.
            if (bClosing == true)
            {
                timer1.Enabled = false;
                return;
            }

            // Reached only while the form is still open. Apart from DoProcess, this is the only
            // place that restarts the timer.
            timer1.Enabled = true;
        }
    }
}
