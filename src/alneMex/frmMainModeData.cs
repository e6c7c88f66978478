/*
 * Shows the device's settings as a grid of module and mode pairs, asks the device for each one,
 * and writes user edits back through the hgComm object taken from the main form. Load fills fixed
 * rows for the main event, the main unit and four cameras, then requests every row. Replies arrive
 * through the OnDataReceived event, are moved to the UI thread and are written into the row whose
 * hex module and mode match. Editing a Data Value cell or pressing Transmit parses the number and
 * hands it to the hgData for that pair through SetDataUser. Flash write, reset, DFU entry and file
 * save and load act through fixed pairs or hgComm methods, and closing the form unsubscribes from
 * the event and clears the main form's reference to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Globalization;

namespace alneMex
{
    /// <summary>
    /// frmMainModeData Form Class
    /// </summary>
    public partial class frmMainModeData : Form
    {        
        /// <summary>
        /// Owner form, cast from the constructor argument; it supplies hgUSB and holds the
        /// hgMainModeData and hgMainModeDataMini references this form sets and clears.
        /// </summary>
        private frmMain hgFrmMain;
        /// <summary>
        /// Taken from the main form's hgUSB, not created here; every request, lookup and file
        /// action in this form goes through it, and its OnDataReceived event feeds the grid.
        /// </summary>
        private hgComm hgUSB;
        /// <summary>
        /// Signature SetDataGridViewInvoke uses to re-post itself to the UI thread with the same
        /// arguments.
        /// </summary>
        private delegate void SetDataGridViewCallback(DataGridView tb, string str, int column, int row, Color c);
        /// <summary>
        /// Writes one cell's text and fore colour. On a thread other than the grid's, it posts the
        /// same call with BeginInvoke and returns before the cell changes, so a caller on another
        /// thread cannot rely on the write having happened yet. Any exception, such as a row or
        /// column out of range, is swallowed and the cell is left as it was.
        /// </summary>
        private void SetDataGridViewInvoke(DataGridView tb, string str, int column, int row, Color c)
        {
            try
            {
                if (tb.InvokeRequired == false)
                {

                    tb[column, row].Style.ForeColor = c;
                    tb[column, row].Value =str;
                    
                }
                else
                {
                    // BeginInvoke belongs to the form, whose UI thread also owns the grid, so the
                    // posted call finds InvokeRequired false and takes the direct path.
                    BeginInvoke(new SetDataGridViewCallback(SetDataGridViewInvoke), new object[] { tb, str, column, row ,c });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Signature SetDataGridViewWithIndexInvoke uses to re-post itself to the UI thread.
        /// </summary>
        private delegate void SetDataGridViewWithIndexCallback(DataGridView tb, string str, string index0, string index1, string index2, string index3, string index4, int column, int row, Color c);
        /// <summary>
        /// Writes a value and five index texts into six neighbouring cells of one row: str and the
        /// colour go to column, and index0 to index4 go to column+1 through column+5. With column 4
        /// this covers Data Value and Index0 to Index4, the last six of the ten grid columns. Only
        /// the first cell gets the colour. Threading and exception handling follow
        /// SetDataGridViewInvoke, so if a later column is out of range, the earlier cells keep
        /// their new values.
        /// </summary>
        private void SetDataGridViewWithIndexInvoke(DataGridView tb, string str, string index0, string index1, string index2, string index3, string index4, int column, int row, Color c)
        {
            try
            {
                if (tb.InvokeRequired == false)
                {

                    tb[column, row].Style.ForeColor = c;
                    tb[column, row].Value = str;
                    tb[column+1, row].Value = index0;
                    tb[column+2, row].Value = index1;
                    tb[column+3, row].Value = index2;
                    tb[column+4, row].Value = index3;
                    tb[column+5, row].Value = index4;

                }
                else
                {
                    BeginInvoke(new SetDataGridViewWithIndexCallback(SetDataGridViewWithIndexInvoke), 
                        new object[] { tb, str, index0, index1, index2, index3, index4, column, row, c });
               
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// frmMainModeData Class constructor
        /// </summary>
        /// <param name="pParent">Parent Form</param>
        public frmMainModeData(System.Windows.Forms.Form pParent)
        {
            // The parent must be a frmMain; any other form makes this cast throw. The data handler
            // added here, once the grid exists, is removed in FormClosed.
            hgFrmMain = (frmMain)pParent;
            hgUSB = hgFrmMain.hgUSB;
            InitializeComponent();
            // IncommingDataHandler checks InvokeRequired itself, so it works whether hgComm raises
            // the event on the UI thread or on another one.
            hgUSB.OnDataReceived += new alneMex.DataReceivedEventHandler(IncommingDataHandler);
        }       

        /// <summary>
        /// when content was clicked, this function is called. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// When cell editing begins, this function is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Red marks a cell being edited, in any column. Only Data Value edits are sent when
            // editing ends. The red is replaced only when a reply for the row's module and mode is
            // written, so an edited label or hex cell stays red.
            dataGridView1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Red;
        }

        /// <summary>
        /// Only edits to column 4 (Data Value) are sent. The module byte comes from column 1 and
        /// the mode byte from column 3 of the same row. Text that does not parse, or a row the user
        /// added without module or mode, is left in the cell, nothing is sent, and the cell stays red.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            byte module_value, mode_value;
            double user_data;            
            
            if (e.ColumnIndex == 4) // indext 4 = "DataValue"
            {
                // Rows built in Load always have both hex cells filled; only rows the user adds
                // through the grid's new-row line can leave them empty.
                if (dataGridView1[1, e.RowIndex].Value == null || dataGridView1[3, e.RowIndex].Value == null) return;
                // Column 1 holds text such as "0xF0"; Hex2Byte drops the prefix and parses the
                // rest as hex, giving 240.
                module_value = Hex2Byte(dataGridView1[1, e.RowIndex].Value.ToString());
                mode_value = Hex2Byte(dataGridView1[3, e.RowIndex].Value.ToString());
                
                // Checked with the same NumberStyles and culture as the Parse below, so the Parse
                // cannot fail on this text.
                if (IsDoubleValue(dataGridView1[4, e.RowIndex].Value.ToString()) == true)
                {
                    // Looks up the hgData that hgComm keeps for this exact module and mode pair;
                    // btnSendAll and the button handlers use the same lookup.
                    hgData hgDataValue = hgUSB.FindData(module_value, mode_value);
                    user_data = Double.Parse(dataGridView1[4, e.RowIndex].Value.ToString(), NumberStyles.Number | NumberStyles.AllowExponent);
                    // The cell keeps the user's text; only a later reply for this pair overwrites
                    // it and its colour.
                    hgDataValue.SetDataUser(user_data);
                }               
            }
        }

        /// <summary>
        /// Convertion functions
        /// </summary>
        /// <param name="x">x is Byte value</param>
        /// <returns>Hex string of x</returns>
        /// 
        private static String Byte2Hex(byte x)
        {
            // Formats a byte as "0x" followed by at least two upper-case hex digits: 0x0F gives
            // "0x0F", 0xF0 gives "0xF0" and 0 gives "0x00". Every hex cell the grid shows must
            // stay in a form Hex2Byte can parse back.
            return ("0x" + x.ToString("X").PadLeft(2,'0'));
        }
        /// <summary>
        /// Convertion functions
        /// </summary>
        /// <param name="x">String x </param>
        /// <returns>return Byte value</returns>
        static private byte Hex2Byte(string x)
        {
            // Both prefix spellings are removed because some rows are built from literal "0X.."
            // text rather than Byte2Hex output; for example "0XC6" becomes "C6".
            x = x.Replace("0x", "");
            x = x.Replace("0X", "");            
            // HexNumber allows surrounding whitespace but no sign or prefix. "C6" gives 198, while
            // an empty string, non-hex text or a value above FF throws, and each caller decides
            // whether to catch that.
            return (byte.Parse(x, NumberStyles.HexNumber));
        }

        /// <summary>
        /// Builds the fixed row table, then asks the device for every value. Each row holds a
        /// module label, module hex, mode label, mode hex and an empty Data Value; Index0 to Index4
        /// stay empty until a reply with long data arrives. Row order matters only because
        /// IncommingDataHandler fills the first row that matches a reply.
        /// </summary>
        private void frmMainModeData_Load(object sender, EventArgs e)
        {

            string[] cam_name;
            string[] str_camModule;
            ushort icam;
            

            //Mode String
            {
                // The only Main Event row. Mode 0x14 here is also the mode btnDFUModeEntry uses
                // with hgComm.MAIN_EVENT, and SendAllRequests requests this row like any other.
                dataGridView1.Rows.Add(new object[] { "Main Event", Byte2Hex(0xE0), 
                                                        "DFU MODE 진입 ", Byte2Hex(0x14),""
                                                    });
                
            }

              
                // Mains

                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xf0), "|-------------------- > ", Byte2Hex(0x00), "" });
                // The separator row above carries mode 0x00 and parses like any other row, so it
                // is requested and can be filled by a reply. Mode bytes must stay unique within
                // the Main module: a reply goes to the first row with the same pair, so a later
                // duplicate would never be filled.
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Model", Byte2Hex(0x42),"" });
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Version", Byte2Hex(0x40), "" });
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Serial Number", Byte2Hex(0x41), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Wheel Direction", Byte2Hex(0x70), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Buzzer 키", Byte2Hex(0x81), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Buzzer 키 횟수", Byte2Hex(0x82), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Wheel Lock 키", Byte2Hex(0x83), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Wheel Lock 키 횟수", Byte2Hex(0x84), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Wheel On Off(2 Touch Mode)", Byte2Hex(0x85), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 시동키", Byte2Hex(0x86), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 키 횟수", Byte2Hex(0x87), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Right Click Area", Byte2Hex(0x88), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Right Click Time", Byte2Hex(0x89), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Double Click Area", Byte2Hex(0x8A),""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Double Click Time", Byte2Hex(0x8B), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Wheel 둔감도", Byte2Hex(0x8C), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "좌표필터 사용", Byte2Hex(0x8D),"" });
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "좌표필터 값", Byte2Hex(0x8E), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "강제 딜레이", Byte2Hex(0x8F), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Serial", Byte2Hex(0x90), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "USB", Byte2Hex(0x91), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Buzzer", Byte2Hex(0x92), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "LED", Byte2Hex(0x93), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "가로 사이즈", Byte2Hex(0x94), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "세로 사이즈", Byte2Hex(0x95), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HHH_TOP", Byte2Hex(0x96), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HHH_BOTTOM", Byte2Hex(0x97), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "왼쪽 카메라 여백", Byte2Hex(0x98), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "오른쪽 카메라 여백", Byte2Hex(0x99), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "아래쪽 카메라 여백", Byte2Hex(0x9A), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "위에서 카메라 까지 거리", Byte2Hex(0x9B), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Puck 사이즈", Byte2Hex(0x9C), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "렌즈 왜곡 상태", Byte2Hex(0x9D), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Touch Size 제한", Byte2Hex(0x9E), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Touch Size Check OK", Byte2Hex(0x9F), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration Mode", Byte2Hex(0xA2), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 기준 x(A)", Byte2Hex(0xA3), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 기준 y(B)", Byte2Hex(0xA4), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 중심 x", Byte2Hex(0xA7), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 중심 y", Byte2Hex(0xA8), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 비율 x", Byte2Hex(0xA9), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration 비율 y", Byte2Hex(0xAA), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Touch Point Max", Byte2Hex(0xAB), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Camera Total Number", Byte2Hex(0xAC), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "좌표필터 Auto", Byte2Hex(0xAD), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Left-Right Flip", Byte2Hex(0xAE), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Up-Down Flip", Byte2Hex(0xAF), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Change X and Y", Byte2Hex(0xB0), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "OS Mode", Byte2Hex(0xB1), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Touch Mouse Selection", Byte2Hex(0xB2), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "System Run Mode", Byte2Hex(0xB3),""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Touch Install Complete", Byte2Hex(0xB4), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Touch Insensibility 1st", Byte2Hex(0xB5), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Touch Insensibility Keep", Byte2Hex(0xB6), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Nail Top Mode", Byte2Hex(0xB7), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Calibration Forced", Byte2Hex(0xB8), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 0 lh", Byte2Hex(0xBA), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 0 rh", Byte2Hex(0xBB), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 1 lh", Byte2Hex(0xBC), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 1 rh", Byte2Hex(0xBD), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 2 lh", Byte2Hex(0xBE), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 2 rh", Byte2Hex(0xBF), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 3 lh", Byte2Hex(0xC0), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 3 rh", Byte2Hex(0xC1), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 4 lh", Byte2Hex(0xC2), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 4 rh", Byte2Hex(0xC3), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 5 lh", Byte2Hex(0xC4), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Pair shift angle 5 rh", Byte2Hex(0xC5), ""});
                // From here on, many mode cells are literal upper-case "0X.." strings rather than
                // Byte2Hex output. Hex2Byte accepts both forms, so they differ only in how they
                // look.
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0X0", "0XC6", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0X1", "0XC7", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0X2", "0XC8", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0X3", "0XC9", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1X0", "0XCA", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1X1", "0XCB", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1X2", "0XCC", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1X3", "0XCD", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2X0", "0XCE", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2X1", "0XCF", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2X2", "0XD0", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2X3", "0XD1", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3X0", "0XD2", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3X1", "0XD3", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3X2", "0XD4", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3X3", "0XD5", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4X0", "0XD6", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4X1", "0XD7", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4X2", "0XD8", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4X3", "0XD9", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5X0", "0XDA", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5X1", "0XDB", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5X2", "0XDC", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5X3", "0XDD", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0Y0", "0XDE", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0Y1", "0XDF", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0Y2", "0XE0", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE0Y3", "0XE1", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1Y0", "0XE2", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1Y1", "0XE3", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1Y2", "0XE4", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE1Y3", "0XE5", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2Y0", "0XE6", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2Y1", "0XE7", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2Y2", "0XE8", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE2Y3", "0XE9", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3Y0", "0XEA", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3Y1", "0XEB", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3Y2", "0XEC", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE3Y3", "0XED", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4Y0", "0XEE", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4Y1", "0XEF", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4Y2", "0XF0", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE4Y3", "0XF1", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5Y0", "0XF2", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5Y1", "0XF3", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5Y2", "0XF4", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "PAIR_SAVE_COORDINATE5Y3", "0XF5", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "MidBasisShiftAngle_LT", "0XF6", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "MidBasisShiftAngle_RT", "0XF7", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "MidBasisShiftAngle_RB", "0XF8", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "MidBasisShiftAngle_LB", "0XF9", ""});
                // Main's mode bytes stop ascending here. Grid order is display order only, because
                // every lookup in this form goes by the parsed pair.
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_INSTALL_COMPLETE", "0X71", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_USE", "0X72", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_USE", "0X10", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_STANDARD", "0X11", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_COUNT", "0X12", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_COORDINATE_X0", "0X13", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_COORDINATE_Y0", "0X14", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_COORDINATE_X1", "0X15", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_COORDINATE_Y1", "0X16", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_EMPTYAREA_X", "0X17", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP1_EMPTYAREA_Y", "0X18", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_USE", "0X20", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_STANDARD", "0X21", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_COUNT", "0X22", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_COORDINATE_X0", "0X23", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_COORDINATE_Y0", "0X24", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_COORDINATE_X1", "0X25", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_COORDINATE_Y1", "0X26", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_EMPTYAREA_X", "0X27", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "HOTKEY_GROUP2_EMPTYAREA_Y", "0X28", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Threshold Setting Time", "0X2A", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Swap Left / Right", "0X2B", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Swap Up / Down", "0X2C", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Forced Multi-Touch", "0X73", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Boot Auto Setting", "0X29", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "Auto Setting Mode", Byte2Hex(0xFB), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "CAM Direction", "0X30", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "-90도 회전", Byte2Hex(0xFC), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "+90도 회전", Byte2Hex(0xFD), ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "CAM DISTORTION SELECT", "0X31", ""});
                dataGridView1.Rows.Add(new object[] { "Main", Byte2Hex(0xF0), "IR PAN MODE", "0X32", ""});
                

                // Cam0 ~ 3
                // Module String

                cam_name = new string[] { "Cam 0 (Top Left)", "Cam 1 (Top Right)" 
                                            ,"Cam 2 (Bottom Left)","Cam 3 (Bottom Right)" };

                // Module bytes for the four cameras, indexed in step with cam_name. Both arrays
                // must keep the same length and order, because the loop uses one index for both.
                str_camModule = new string[] { Byte2Hex(0xF5), Byte2Hex(0xF6)
                                                    , Byte2Hex(0xF7), Byte2Hex(0xF8) };

                // Adds the same mode list once for each camera, so mode bytes repeat across the
                // camera modules. Many of them, such as 0x70 and 0x90, also appear under Main;
                // only the module byte tells these rows apart.
                for (icam = 0; icam < 4; icam++)
                {
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "|-------------------->",  Byte2Hex(0x00),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Model", Byte2Hex(0x42),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Version", Byte2Hex(0x40),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Serial Number", Byte2Hex(0x41),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "On Time", Byte2Hex(0xA0),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Off Time", Byte2Hex(0xA1),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "최외각 Min", Byte2Hex(0x50),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "최와각 Max", Byte2Hex(0x51),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "임계값 비율", Byte2Hex(0x52),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "임계값 증감 계수", Byte2Hex(0x53),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "신호 레벨 Low", Byte2Hex(0x54),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 user k 계수(u-k)", Byte2Hex(0x55),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "user 코너 픽셀(uck)", Byte2Hex(0x56),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 user k 계수(u+k)", Byte2Hex(0x57),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "전체이동된 각도", Byte2Hex(0x58),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "현재 렌즈 중심 기준 픽셀", Byte2Hex(0x59),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "현재 렌즈 중심 변경 픽셀", Byte2Hex(0x5A),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "전체 이동 픽셀", Byte2Hex(0x5B),"" }); 
                    // The literals "0X5C" to "0X5E" parse to the same bytes Byte2Hex would format.
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 k 계수(b-k)", "0X5C","" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "코너 필셀(bck)", "0X5D","" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 k 계수(b+k)", "0X5E","" });                     
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^3 계수 (-f3)", Byte2Hex(0x5F),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^2 계수 (-f2)", Byte2Hex(0x60),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^1 계수 (-f1)", Byte2Hex(0x61),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^3 계수 (+f3)", Byte2Hex(0x62),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^2 계수 (+f2)", Byte2Hex(0x63),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^1 계수 (+f1)", Byte2Hex(0x64),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^6 계수 (-g6)", Byte2Hex(0x65),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^5 계수 (-g5)", Byte2Hex(0x66),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^4 계수 (-g4)", Byte2Hex(0x67),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^3 계수 (-g3)", Byte2Hex(0x68),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^2 계수 (-g2)", Byte2Hex(0x69),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 x^1 계수 (-g1)", Byte2Hex(0x6A),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^6 계수 (+g6)", Byte2Hex(0x6B),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^5 계수 (+g5)", Byte2Hex(0x6C),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^4 계수 (+g4)", Byte2Hex(0x6D),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^3 계수 (+g3)", Byte2Hex(0x6E),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^2 계수 (+g2)", Byte2Hex(0x6F),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 x^1 계수 (+g1)", Byte2Hex(0x70),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "설치 기준 픽셀", Byte2Hex(0x71),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "설치 기준 각도", Byte2Hex(0x72),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "픽셀 증가 방향", Byte2Hex(0x73),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "-각 JIG 편차보정(-r)", Byte2Hex(0x74),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "+각 JIG 편차보정(+r)", Byte2Hex(0x75),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-Width", Byte2Hex(0x90),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-Height", Byte2Hex(0x91),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-노출 시간", Byte2Hex(0x92),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-Analog Gain", Byte2Hex(0x93),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-윈도우 X 좌표 조정", Byte2Hex(0x94),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-윈도우 Y 좌표 조정", Byte2Hex(0x95),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-윈도우 X 해상도 조정", Byte2Hex(0x96),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-윈도우 Y 해상도 조정", Byte2Hex(0x97),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-윈도우 Horizonal Blank 조정", Byte2Hex(0x98),""}); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "Image-윈도우 Vertical Blank 조정", Byte2Hex(0x99),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "0도 기준 Shift Angle", Byte2Hex(0x9A),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "CAM AGC(코너) VALUE", Byte2Hex(0x9B),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "CAM 0도 Pixel", Byte2Hex(0xB1),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "CAM 45도 Pixel", Byte2Hex(0xB2),"" });
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "CAM 90도 Pixel", Byte2Hex(0xB3),"" }); 
                    dataGridView1.Rows.Add(new object[] { cam_name[icam], str_camModule[icam], "CAM Minimum Level", Byte2Hex(0x9D),"" });
                }

                
              

            // Requests every row just added. Load does not wait for the answers; they fill the
            // grid later through IncommingDataHandler.
            SendAllRequests();
            
        }

        /// <summary>
        /// Sends one read request per grid row, taking each row's module and mode bytes from its
        /// hex cells. Results reach the grid only as OnDataReceived events. Because the rows are
        /// read from the grid, user-added rows with hex values in columns 1 and 3 are requested
        /// too.
        /// </summary>
        private void SendAllRequests()
        {
            // RowCount includes the grid's new-row placeholder at the end, and the rowMax-1 bound
            // skips it.
            int rowMax = this.dataGridView1.RowCount;            
            byte module_value, mode_value;

            for (int i = 0; i < rowMax-1; i++)
            {

                try
                {
                    // DoEvents before and after each request lets queued work run during the loop,
                    // such as replies posted with BeginInvoke, so cells fill while requests are
                    // still going out. It also lets clicks and key presses run their handlers in
                    // the middle of the loop.
                    Application.DoEvents();    
                    module_value = Hex2Byte(this.dataGridView1[1, i].Value.ToString());
                    mode_value = Hex2Byte(this.dataGridView1[3, i].Value.ToString());
                    hgUSB.SendRequest(module_value, mode_value);
                    Application.DoEvents();
                }
                catch (System.ArgumentOutOfRangeException oe)
                {
                    // Only ArgumentOutOfRangeException is caught, logged to the console and
                    // followed by the next row. Other exceptions end the loop and reach the
                    // caller, such as a FormatException from non-hex cells or a
                    // NullReferenceException from an empty cell.
                    Console.WriteLine("Error: {0}", oe.Message);                    
                }                
            }
        }

        /// <summary>
        /// Puts a device reply into the row whose module and mode bytes both match it. Both bytes
        /// must match, because the same mode byte appears under several modules; 0x42 is Model for
        /// the main unit and for every camera. The first matching row wins and the scan stops
        /// there. A reply raised on another thread is handed to the UI thread before the grid is
        /// read. A row the user added without a hex module and mode matches no reply.
        /// </summary>
        private void IncommingDataHandler(object sender, hgData e)
        {
            int mode, module;
            Color Colorvalue;
 
            // Moves to the UI thread first, so every grid access below, including the
            // SetDataGridViewInvoke calls, runs there and takes their direct path.
            if (dataGridView1.InvokeRequired)
            {
                BeginInvoke(new alneMex.DataReceivedEventHandler(IncommingDataHandler), new object[] { sender, e });
                return;
            }
            // Same placeholder-row bound as SendAllRequests.
            int rowMax = this.dataGridView1.RowCount;
           

            for (int i = 0; i < rowMax-1; i++)
            {
                try
                {
                    // A row whose hex cells are empty or not hex is skipped and the scan goes on
                    // to the next row.
                    module = Hex2Byte(dataGridView1[1, i].Value.ToString());
                    mode = Hex2Byte(dataGridView1[3, i].Value.ToString());
                }
                catch (Exception)
                {
                    continue;
                }

                // Both values are compared as ints. For example, a reply with Module 0xF6 and Mode
                // 0x50 lands in Cam 1's 0x50 row and in no other camera's.
                if ((e.Mode == mode) && (e.Module == module))
                {
                    // The colour reports the reply's status: green for Received, blue for
                    // RequestSent and red for any other status.
                    if (e.Status== DataStatusType.Received)
                    {
                        Colorvalue = Color.Green;
                    }
                    else if (e.Status== DataStatusType.RequestSent)
                    {
                        Colorvalue = Color.Blue;
                    }
                    else
                    {
                        Colorvalue = Color.Red;
                    }
                    
                    // Data Value always gets the main value; the five index cells are written only
                    // for replies that use long data.
                    SetDataGridViewInvoke(dataGridView1, e.Data.ToString(), 4, i, Colorvalue);

                    // Without long data, the index cells keep whatever they showed before.
                    if (e.LongDataUsed == false)
                    {
                        break;
                    }

                    // LongData is read as consecutive 8-byte doubles in the byte order of the
                    // machine running the program: bytes 0-7 go to Index0, bytes 8-15 to Index1,
                    // and so on up to bytes 32-39 for Index4. A slot the length does not reach
                    // shows "0.0"; for example, LongDataLen 20 fills Index0 and Index1 and sets
                    // Index2 to Index4 to "0.0".
                    if (e.LongDataLen >= 8)
                    {
                        Double d_index0 = BitConverter.ToDouble(e.LongData, 0);
                        SetDataGridViewInvoke(dataGridView1, d_index0.ToString(), 5, i, Colorvalue);
                    }
                    else
                    {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 5, i, Colorvalue);
                    }
                    
                    if (e.LongDataLen >= 16)
                    {
                        Double d_index1 = BitConverter.ToDouble(e.LongData, 8);
                        SetDataGridViewInvoke(dataGridView1, d_index1.ToString(), 6, i, Colorvalue);
                    }
                    else
                    {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 6, i, Colorvalue);
                    }
                    
                    if (e.LongDataLen >= 24)
                    {
                        Double d_index2 = BitConverter.ToDouble(e.LongData, 16);
                        SetDataGridViewInvoke(dataGridView1, d_index2.ToString(), 7, i, Colorvalue);
                    }
                    else
                    {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 7, i, Colorvalue);
                    }
                    
                    if (e.LongDataLen >= 32)
                    {
                        Double d_index3 = BitConverter.ToDouble(e.LongData, 24);
                        SetDataGridViewInvoke(dataGridView1, d_index3.ToString(), 8, i, Colorvalue);
                    }
                    else
                    {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 8, i, Colorvalue);
                    }
                    
                    if (e.LongDataLen >= 40)
                    {
                        Double d_index4 = BitConverter.ToDouble(e.LongData, 32);
                        SetDataGridViewInvoke(dataGridView1, d_index4.ToString(), 9, i, Colorvalue);
                    }
                    else
                    {
                        SetDataGridViewInvoke(dataGridView1, "0.0", 9, i, Colorvalue);
                    }
                    

                    break;
                }                
            }
        }

        private void btnSaveNow_Click(object sender, EventArgs e)
        {
            // Sends 0 to mode 0x12 under hgComm.MAIN_EVENT. The Close, Reset, Escape, F5 and F6
            // paths send this same request when the user agrees to a flash write. NeedToWriteFlash
            // is not checked here, so the request goes out on every click.
            hgData hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12);
            hgDataValue.SetDataUser(0);
            
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            hgData hgDataValue;
            // The question is asked only when NeedToWriteFlash is true, because && stops before
            // MessageBox.Show otherwise. A Yes sends the flash-write request first; No, or no
            // pending flag, skips it.
            if ((hgUSB.NeedToWriteFlash == true)
                && (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? "
                                    , "Write Flash?"
                                    , MessageBoxButtons.YesNo
                                    , MessageBoxIcon.Question) == DialogResult.Yes))
            {
                hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12);
                hgDataValue.SetDataUser(0);                
            }            
            // Mode 0x10 under MAIN_EVENT is sent in every case, after the optional flash write, so
            // the write always comes before the Reset button's own request.
            hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x10);
            hgDataValue.SetDataUser(0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Same prompt as btnReset; answering No still closes the form without writing.
            if ((hgUSB.NeedToWriteFlash == true)
                && (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? "
                                    , "Write Flash?"
                                    , MessageBoxButtons.YesNo
                                    , MessageBoxIcon.Question) == DialogResult.Yes))
            {
                hgData hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12);
                hgDataValue.SetDataUser(0);                
            }
            // Close raises FormClosed, which removes the data handler and clears the main form's
            // reference to this window.
            this.Close();
        }


        /// <summary>
        /// Looks in the process's current working directory, which can differ from the
        /// Application.StartupPath used by the dialogs, for a file whose name starts with kind and
        /// contains sn. Both tests use culture-sensitive string comparison. On the first such file
        /// it shows a FAIL box naming the serial and returns true. If no file matches, or listing
        /// the directory throws, it returns false. Only file names are checked; no file is opened.
        /// </summary>
        private bool CompareSN( string kind, string sn )
        {
            bool check_value = false;
                       
            try
            {
                string file_name;
                string path = Directory.GetCurrentDirectory();
                int value;
                string sn_pch;
                DirectoryInfo info = new DirectoryInfo(path);
                foreach (FileInfo fi in info.GetFiles())
                {
                    file_name = fi.Name;
                    if (file_name.StartsWith(kind))
                    {                        
                        value = file_name.IndexOf(sn);
                        if (value >= 0)
                        {
                            sn_pch = file_name.Substring(value, sn.Length);
                            if (sn_pch.Equals(sn))
                            {
                                string temp = "\n---------------------------";
                                temp += " ---------------------------";
                                string message = temp;
                                message += "\n This is Same Serial Number \n" + sn + temp;
                                MessageBox.Show(message,"FAIL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                check_value = true;
                                break;
                            }
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return check_value;
        }

        /// <summary>
        /// Builds the default file name from three main-unit values. Mode 66 is 0x42 (Model), 158
        /// is 0x9E (Touch Size 제한, labelled "Inch" here) and 65 is 0x41 (Serial Number). The
        /// pattern is
        /// DataBank_Model(&lt;model&gt;)_Inch(&lt;size&gt;)_SN(&lt;serial&gt;)_Date(yyMMdd)_Time(HHmm).
        /// Any value not in Received status becomes "Not_Found". Any exception in this method, a
        /// failed save among them, is caught and shown in a FAIL message.
        /// </summary>
        public void btnSaveFile_Click(object sender, EventArgs e)
        {
            try
            {
                string default_name;
                hgData hgDataValue;
                string base_name;

                //*** base name
                base_name = "DataBank_";

                //*** Model
                default_name = base_name;
                default_name += "Model(";
                hgDataValue = hgUSB.FindData(hgComm.MAIN, 66);
                if (hgDataValue.Status == DataStatusType.Received)
                {
                    default_name += Convert.ToString(hgDataValue.Data);
                }
                else
                {
                    default_name += "Not_Found";
                }
                default_name += ")";

                //*** Add Monitor Size
                default_name += "_";
                default_name += "Inch(";
                hgDataValue = hgUSB.FindData(hgComm.MAIN, 158);
                if (hgDataValue.Status == DataStatusType.Received)
                {
                    default_name += Convert.ToString(hgDataValue.Data);
                }
                else
                {
                    default_name += "Not_Found";
                }
                default_name += ")";

  
                //*** Serial Number
                default_name += "_";
                hgDataValue = hgUSB.FindData(hgComm.MAIN, 65);

                string serial_number = "SN(";
                if (hgDataValue.Status == DataStatusType.Received)
                {                    
                    serial_number += Convert.ToString(hgDataValue.Data);
                }
                else
                {
                    serial_number += "Not_Found";
                }
                default_name += serial_number;
                default_name += ")";              

                
                //*** Date
                default_name += "_";
                default_name += "Date(";
                // Date and time come from two separate reads of the local clock.
                default_name += DateTime.Now.ToString("yyMMdd");
                default_name += ")";
                

                //*** Time
                default_name += "_";
                default_name += "Time(";
                default_name += DateTime.Now.ToString("HHmm");
                default_name += ")";

                string fileName;
                
                // The dialog opens in the program's folder, but the user can pick any folder and
                // name. With AddExtension at its default, a name typed without an extension gets
                // .dat added.
                saveFileDialog1.InitialDirectory = Application.StartupPath;
                saveFileDialog1.FileName = default_name;
                saveFileDialog1.Filter = "Data File (*.dat)|*.dat";

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    fileName = saveFileDialog1.FileName;
                    // The file content comes from hgUSB's own data list; the grid's cells,
                    // including edits not yet sent, are not read.
                    hgUSB.SaveFileDataList( fileName);
                    // The message prints base_name, so it reads "DataBank_ Save Complete" whatever
                    // file name was chosen.
                    MessageBox.Show(base_name + " Save Complete ", "PASS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FAIL", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnReadFile_Click(object sender, EventArgs e)
        {
  

            // Same start folder and filter as the save dialog; Cancel does nothing.
            openFileDialog1.InitialDirectory = Application.StartupPath;
            openFileDialog1.Filter = "Data File (*.dat)|*.dat";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileName = openFileDialog1.FileName;
                // Loading goes to hgUSB, with no catch around it. This method neither sends
                // requests nor writes the grid, so cells change only through IncommingDataHandler.
                hgUSB.ReadFileDataList(fileName);
            }

        }

        private void btnSendAll_Click(object sender, EventArgs e)
        {
            byte module_value, mode_value;
            double user_data;
            // Same placeholder-row bound as SendAllRequests.
            int rowMax = this.dataGridView1.RowCount;

            for (int i = 0; i < rowMax-1; i++)
            {
                
                
                // There is no catch around the parsing. A row with an empty or non-hex module or
                // mode stops the loop with an exception, so earlier rows have been sent and later
                // ones have not.
                module_value = Hex2Byte(dataGridView1[1, i].Value.ToString());
                mode_value = Hex2Byte(dataGridView1[3, i].Value.ToString());

                // Every row with a numeric Data Value is sent, not only edited ones, so values
                // that were only read from the device are written back too.
                if (IsDoubleValue(dataGridView1[4, i].Value.ToString()) == true)
                {
                    hgData hgDataValue = hgUSB.FindData(module_value, mode_value);
                    user_data = Double.Parse(dataGridView1[4, i].Value.ToString(), NumberStyles.Number | NumberStyles.AllowExponent);
                    hgDataValue.SetDataUser(user_data);
                }
                else
                {
                    // A cell that does not parse, including the empty Data Value of a row that
                    // never got a reply, is replaced by "ERROR" in red; its text is lost and the
                    // row is not sent.
                    SetDataGridViewInvoke(dataGridView1, "ERROR", 4, i, Color.Red);
                }
                

            }
        }

        /// <summary>
        /// NumberStyles.Number uses the current culture. It allows surrounding whitespace, a
        /// leading or trailing sign, thousands separators and a decimal point; the exponent is
        /// allowed too, since Double.ToString uses it for very large or very small magnitudes and
        /// the grid shows replies that way. NaN and infinity are rejected.
        /// </summary>
        private bool IsDoubleValue(string value)
        {
            bool is_double = false;
            
            // Serves only as a test: the parsed number is discarded, and callers parse the text
            // again with the same styles.
            try
            {
                Double.Parse(value, NumberStyles.Number | NumberStyles.AllowExponent); // For 1234.56 and 1E-05
                is_double = true;
            }
            catch (Exception)
            {
                is_double = false;
            }

            return is_double;
        }

        private void btnReadAll_Click(object sender, EventArgs e)
        {
            // Sends the same requests as Load. Cells keep their old values and colours until a new
            // reply for their pair arrives.
            SendAllRequests();
        }

        private void btnDFUModeEntry_Click(object sender, EventArgs e)
        {
            // Only a Yes sends anything, and this path has no flash-write prompt.
            if ( MessageBox.Show(        "Do you want to go into DFU Mode? "
                                        , "DFU Mode?"
                                        , MessageBoxButtons.YesNo
                                        , MessageBoxIcon.Question) == DialogResult.Yes )
            {
                hgData hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x14);
                // The number is passed unchanged to the hgData for mode 0x14 under MAIN_EVENT; the
                // first grid row lists mode 0x14 under Main Event.
                hgDataValue.SetDataUser(93884318);
            }

        }

        private void frmMainModeData_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new delegate for the same method and instance compares equal to the one added in
            // the constructor, so this removes it. Without this, hgComm would keep calling into
            // the closed form.
            hgUSB.OnDataReceived -= new alneMex.DataReceivedEventHandler(IncommingDataHandler);
            // Lets the main form see that this window is gone.
            hgFrmMain.hgMainModeData = null;
        }

        /// <summary>
        /// Each click opens a new instance; the main form keeps the latest one.
        /// </summary>
        private void btnMiniDataBank_Click(object sender, EventArgs e)
        {
            frmMainModeDataMini MiniDataBank;                        
            // Built with the main form, not this one, as its parent.
            MiniDataBank = new frmMainModeDataMini(hgFrmMain);            
            hgFrmMain.hgMainModeDataMini = MiniDataBank;
            MiniDataBank.Show();
            MiniDataBank.Activate();
            return;
        }

        private void frmMainModeData_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form even while the grid has focus.
            KeyProcess(e);
        }

        /// <summary>
        /// Keyboard versions of the buttons, with the same prompts: Escape works as Close, F5 as
        /// Flash Write and F6 as Reset. Other keys do nothing. Any exception in these paths is
        /// caught and dropped without a message.
        /// </summary>
        private void KeyProcess(KeyEventArgs e)
        {
            try
            {
                hgData hgDataValue;
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        if ((hgUSB.NeedToWriteFlash == true)
                            && (MessageBox.Show( "You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? "
                                                , "Write Flash?"
                                                , MessageBoxButtons.YesNo
                                                , MessageBoxIcon.Question) == DialogResult.Yes))
                        {                            
                            hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12);
                            hgDataValue.SetDataUser(0);                            
                        }
                        // Closing raises FormClosed, as with the Close button.
                        this.Close();
                        break;
                    case Keys.F5:                           
                        // No NeedToWriteFlash check, as in btnSaveNow.
                        hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12);
                        hgDataValue.SetDataUser(0);
                        break;
                    case Keys.F6:
                        if ((hgUSB.NeedToWriteFlash == true)
                            && (MessageBox.Show("You did not save data into the FLASH.\r\nDo You want to save data into the FLASH now? "
                                                , "Write Flash?"
                                                , MessageBoxButtons.YesNo
                                                , MessageBoxIcon.Question) == DialogResult.Yes))
                        {
                            hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x12);
                            hgDataValue.SetDataUser(0);                            
                        }
                        // Sent whether or not the flash write was chosen, as in btnReset.
                        hgDataValue = hgUSB.FindData(hgComm.MAIN_EVENT, 0x10);
                        hgDataValue.SetDataUser(0);                        
                        break;
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
