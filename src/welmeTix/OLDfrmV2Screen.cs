using System;
using System.Drawing;
using System.Globalization;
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

        /// <summary>
        /// A parameter's button: takes the text into the field, sends it under id and marks its
        /// text box blue. Text that does not parse leaves the field and the colour as they were
        /// and sends nothing.
        /// </summary>
        protected void SendSingleText(TextBox tb, ref float field, byte id)
        {
            try
            {
                field = Single.Parse(tb.Text, NumberStyles.Number);
                SendDataSingle(id, BitConverter.GetBytes(field));
                tb.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>As SendSingleText, for a UInt16 parameter (0 to 65535).</summary>
        protected void SendUInt16Text(TextBox tb, ref ushort field, byte id)
        {
            try
            {
                field = UInt16.Parse(tb.Text, NumberStyles.Number);
                SendDataUInt16(id, BitConverter.GetBytes(field));
                tb.ForeColor = Color.Blue;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// One parameter: its button at the point (a label for a value that is only read) and its
        /// text box to the right of it.
        /// </summary>
        protected TextBox AddParam(string name, EventHandler click, Point at, int captionWidth, int boxWidth)
        {
            Control caption = click != null ? (Control)new Button() : new Label();
            caption.Name = (click != null ? "btn" : "lbl") + name;
            caption.Text = name;
            caption.Location = at;
            caption.Size = new Size(captionWidth, 22);
            if (click != null) caption.Click += click;
            TextBox box = new TextBox();
            box.Name = "txt" + name;
            box.Location = new Point(at.X + captionWidth + 2, at.Y);
            box.Size = new Size(boxWidth, 21);
            Controls.Add(caption);
            Controls.Add(box);
            return box;
        }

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
