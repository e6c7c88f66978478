// Stand-in of the V2 touch controller (vendor 4292, product 33941), beside Device.cs. The V2 tool
// speaks its own 65-byte report: [1] direction (0 request, 1 write), [2] parameter id, [3] value
// size, [4..] the value, little-endian. This keeps the V2 parameter table as raw value bytes per
// id: a write is stored, a request is answered with the same header and the stored value.
// It also sees one touch, at a pixel of each camera (typed "touch LEFT RIGHT", 400 and 600 at
// start): while PixelStart (0x18) is on it streams the pixels (LP1, LP2, RP1, RP2 as Singles under
// 0x18), and while 0x50 is on the camera curves with the touch's shadow (0x51..0x56: left raw,
// Ct, Fd, right raw, Ct, Fd; [4..5] first sample, then 56 samples a report).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace TouchDevice
{
    public class V2Device : IBehaviour, IConsoleCommand
    {
        public readonly Dictionary<byte, byte[]> Values = new Dictionary<byte, byte[]>();
        float left = 400, right = 600;
        Timer pixels, curves;

        public bool Command(Device device, string[] words)
        {
            if (words[0] != "touch" || words.Length < 3) return false;
            left = float.Parse(words[1], CultureInfo.InvariantCulture);
            right = float.Parse(words[2], CultureInfo.InvariantCulture);
            return true;
        }

        static byte[] Report(byte id, byte[] value)
        {
            byte[] report = new byte[65];
            report[1] = 1;
            report[2] = id;
            report[3] = (byte)value.Length;
            value.CopyTo(report, 4);
            return report;
        }

        public bool Handle(Device device, Link link, byte[] report)
        {
            if (device.ProductId != 33941) return false;
            byte direction = report[1], id = report[2];
            lock (Values)
            {
                if (direction == 1)
                {
                    byte[] value = new byte[report[3]];
                    Array.Copy(report, 4, value, 0, value.Length);
                    Values[id] = value;
                    if (id == 0x18) Stream(ref pixels, value[0] != 0, 50, () => SendPixels(device));
                    if (id == 0x50) Stream(ref curves, value[0] != 0, 200, () => SendCurves(device));
                    return true;
                }
                byte[] stored;
                if (!Values.TryGetValue(id, out stored)) stored = new byte[4];
                byte[] reply = Report(id, stored);
                reply[1] = direction;
                link.Send(reply);
            }
            return true;
        }

        static void Stream(ref Timer timer, bool on, int ms, Action send)
        {
            if (timer != null) timer.Dispose();
            timer = on ? new Timer(state => send(), null, 0, ms) : null;
        }

        /// <summary>Streams end when the device has no host left (it was unplugged).</summary>
        bool Gone(Device device)
        {
            lock (device.Links) if (device.Links.Count > 0) return false;
            lock (Values)
            {
                Stream(ref pixels, false, 0, null);
                Stream(ref curves, false, 0, null);
            }
            return true;
        }

        void SendPixels(Device device)
        {
            if (Gone(device)) return;
            byte[] value = new byte[16];
            BitConverter.GetBytes(left).CopyTo(value, 0);
            BitConverter.GetBytes(right).CopyTo(value, 8);
            device.SendToAll(link => link.Send(Report(0x18, value)));
        }

        void SendCurves(Device device)
        {
            if (Gone(device)) return;
            float[] touch = { left, right };
            for (int camera = 0; camera < 2; camera++)
            {
                byte[] raw = new byte[1024], ct = new byte[1024], fd = new byte[1024];
                for (int x = 0; x < 1024; x++)
                {
                    raw[x] = (byte)(Math.Abs(x - touch[camera]) <= 6 ? 60 : 200);
                    ct[x] = (byte)(30 + Math.Max(0, 160 - 20 * Math.Abs(x - touch[camera])));
                    fd[x] = (byte)(x > 0 ? Math.Abs(raw[x] - raw[x - 1]) : 0);
                }
                byte[][] all = { raw, ct, fd };
                for (int c = 0; c < 3; c++)
                    for (int at = 0; at < 1024; at += 56)
                    {
                        byte[] value = new byte[2 + Math.Min(56, 1024 - at)];
                        BitConverter.GetBytes((ushort)at).CopyTo(value, 0);
                        Array.Copy(all[c], at, value, 2, value.Length - 2);
                        byte id = (byte)(0x51 + camera * 3 + c);
                        device.SendToAll(link => link.Send(Report(id, value)));
                    }
            }
        }
    }
}
