/*
 * Debug window that prints each packet the parent's hgComm receives as hex bytes in a rich text
 * box. The constructor subscribes to the data event and Dispose unsubscribes. Each packet is
 * formatted in In_data, then appended through SetRichTextBoxInvoke, which moves the call to the UI
 * thread when needed.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace alneMex
{
    public partial class frmViewPacket : Form
    {
		hgComm hgUSB;
        frmMain hgFrmMain;

        private delegate void SetDataRichTextBoxCallback(RichTextBox tb, string str);
        /// <summary>
        /// Off the UI thread, BeginInvoke posts this same call back without waiting, so the sender
        /// is not held up; errors are ignored.
        /// </summary>
        private void SetRichTextBoxInvoke(RichTextBox tb, string str)
        {
            try
            {
                if (!tb.InvokeRequired)
                {
                    tb.AppendText(str);
                    tb.Focus();
                }
                else
                {
                    this.BeginInvoke(new SetDataRichTextBoxCallback(SetRichTextBoxInvoke), new object[] { tb, str });
                }
            }
            catch (Exception ee)
            { }
        }

        public frmViewPacket(Form pParent)
        {
            // The parent must be a frmMain, or this cast throws.
            this.hgFrmMain = (frmMain)pParent;
            hgUSB = hgFrmMain.hgUSB;
            hgUSB.OnDataReceived += new DataReceivedEventHandler(this.IncommingDataHandler);
            InitializeComponent();
        }

        private void IncommingDataHandler(object sender, hgData e)
        {
            this.In_data(e);
        }

        private static string Byte2Hex(byte x)
        {
            // Pads to two digits: 10 becomes "A", then "0A", then "0x0A".
            return "0x" + x.ToString("X").PadLeft(2, '0');
        }

        private static byte Hex2Byte(string x)
        {
            // Strips either prefix and parses hexadecimal: "0x1F" gives 31. Text that is invalid
            // or above FF throws.
            x = x.Replace("0x", "");
            x = x.Replace("0X", "");
            return Byte.Parse(x, System.Globalization.NumberStyles.HexNumber);
        }

        private bool In_data(hgData e)
        {
            bool bResult = false;
            try
            {
                if (e.Packet != null)
                {
                    int len = e.Packet.Length;
                    string str = "";
                    for (int i = 0; i < len; i++)
                    {
                        // Layout: bytes 0 to 14 go on the first line, then 8 bytes on each
                        // indented line (15 to 22, 23 to 30, and so on).
                        if (i == 15)
                        {
                            str = str + "\n                                                   ";
                        }
                        else if (i > 15)
                        {
                            if ((i - 15) % 8 == 0)
                                str = str + "\n                                                   ";
                        }

                        str = str + Byte2Hex(e.Packet[i]);
                        str = str + " ";
                    }
                    str = str + "\n";

                    Add_MSG(str);
                }
            }
            catch (Exception ee)
            {
                // Any formatting failure shows a fixed message box.
                MessageBox.Show("이상하다");
            }
            return bResult;
        }

        private void frmViewPacket_Load(object sender, EventArgs e)
        {
            Add_MSG("Start\n");
        }

        public void Add_MSG( string msg)
        {
            SetRichTextBoxInvoke(richTextBox1, msg);
        }
    }
}
