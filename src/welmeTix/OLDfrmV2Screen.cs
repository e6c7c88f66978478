using System;
using System.Drawing;
using System.Windows.Forms;

namespace welmeTix
{
    /// <summary>
    /// A V2 screen (Etc Config, Distortion): it reaches the device through OLDfrmMain's port with
    /// the shared V2 report, and shows replies, which arrive on the USB thread, in its text boxes.
    /// </summary>
    public class OLDfrmV2Screen : Form
    {
        protected OLDfrmMain pFrmMain;

        protected void SendDataUInt16(byte id, byte[] value) { pFrmMain.SendData(hgV2Report.Write, id, value); }
        protected void SendDataSingle(byte id, byte[] value) { pFrmMain.SendData(hgV2Report.Write, id, value); }
        protected void SendDataUInt32(byte id, byte[] value) { pFrmMain.SendData(hgV2Report.Write, id, value); }
        protected void SendDataBoolean(byte id, bool value) { pFrmMain.SendData(hgV2Report.Write, id, BitConverter.GetBytes(value)); }
        protected void RequestData(byte id) { pFrmMain.SendData(hgV2Report.Request, id, new byte[0]); }

        delegate void SetTextCallback(TextBox tb, string str, Color c);

        protected void SetTextInvoke(TextBox tb, string str, Color c)
        {
            if (tb.InvokeRequired)
            {
                if (!IsDisposed) BeginInvoke(new SetTextCallback(SetTextInvoke), tb, str, c);
                return;
            }
            tb.Text = str;
            tb.ForeColor = c;
        }
    }
}
