using System;
using System.Linq;
using System.Windows.Forms;
using welmeTix;
using Xunit;

namespace TouchTool.Tests
{
    public class V2Tests
    {
        static string Text(Form form, string name) { return form.Controls.Find(name, true)[0].Text; }

        [Fact]
        public void EtcConfigValueRoundTripsThroughV2Device()
        {
            using (UiThread ui = new UiThread())
            {
                PluggedDevice device = new PluggedDevice("--v2");
                alneMex.frmVersionChecker loader = ui.Run(() => new alneMex.frmVersionChecker());
                ui.Post(loader.Show);
                ui.WaitFor(() => UiThread.Find<OLDfrmMain>() != null && Text(UiThread.Find<OLDfrmMain>(), "label1") == "Connected");
                OLDfrmMain main = ui.Run(UiThread.Find<OLDfrmMain>);

                ui.Click(main, "btnEtcConfig");
                ui.WaitFor(() => UiThread.Find<OLDfrmEtcConfig>() != null && UiThread.Find<OLDfrmEtcConfig>().Visible);
                OLDfrmEtcConfig etc = ui.Run(UiThread.Find<OLDfrmEtcConfig>);
                ui.Run(() => etc.Controls.Find("txtHSize", true)[0].Text = "800");
                ui.Run(() => etc.Controls.Find("txtLCnPixel", true)[0].Text = "1.5");
                ui.Click(etc, "btnHSize");
                ui.Click(etc, "btnLCnPixel");
                ui.Click(etc, "btnWheel");
                ui.Click(etc, "btnClear");
                ui.Click(etc, "btnRead");
                ui.WaitFor(() => Text(etc, "txtHSize") == "800" && Text(etc, "txtLCnPixel") == "1.5"
                    && Text(etc, "txtWheel") == "ON" && Text(etc, "txtRShiftPixel") == "0");

                ui.Click(etc, "btnSaveNow");
                Wait.For(() => { lock (device.Device.Received) return device.Device.Received.Any(r => r[1] == hgV2Report.Request && r[2] == 0xAF); });

                device.Dispose();
                ui.WaitFor(() => UiThread.Find<OLDfrmMain>() == null && UiThread.Find<OLDfrmEtcConfig>() == null && loader.Visible);
                Assert.Equal(DialogResult.Retry, main.DialogResult);
            }
        }

        [Fact]
        public void ReportLayoutEncodesEachValueTypeLittleEndian()
        {
            byte[] r = hgV2Report.Make(hgV2Report.Write, 0xA1, BitConverter.GetBytes((ushort)800));
            Assert.Equal(new byte[] { 0, 1, 0xA1, 2, 0x20, 0x03, 0 }, r.Take(7).ToArray());
            Assert.Equal(65, r.Length);
            Assert.Equal(800, hgV2Report.ToUInt16(r));

            r = hgV2Report.Make(hgV2Report.Write, 0xB2, BitConverter.GetBytes(1.5f));
            Assert.Equal(new byte[] { 4, 0x00, 0x00, 0xC0, 0x3F }, r.Skip(3).Take(5).ToArray());
            Assert.Equal(1.5f, hgV2Report.ToSingle(r));

            r = hgV2Report.Make(hgV2Report.Write, 0x89, BitConverter.GetBytes(0x12345678u));
            Assert.Equal(new byte[] { 4, 0x78, 0x56, 0x34, 0x12 }, r.Skip(3).Take(5).ToArray());
            Assert.Equal(0x12345678u, hgV2Report.ToUInt32(r));

            r = hgV2Report.Make(hgV2Report.Write, 0xA6, BitConverter.GetBytes(true));
            Assert.Equal(new byte[] { 1, 1 }, r.Skip(3).Take(2).ToArray());
            Assert.True(hgV2Report.ToBoolean(r));

            r = hgV2Report.Make(hgV2Report.Request, 0xAF, new byte[0]);
            Assert.Equal(new byte[] { 0, 0, 0xAF, 0 }, r.Take(4).ToArray());
        }
    }
}
