// Stand-in behaviour (not the controller's firmware): the camera streams of the Camera Waveform
// job. A start/stop read (direction 0, payload 1.0 start, 0.0 stop) on E5..E8 (cameras LT, RT,
// RB, LB) mode 20 (wave), 21 (threshold) or 22 (basic) starts or stops a stream of 1430 bytes,
// one 0..255 value per pixel, sent every 200 ms on the link that started it; modes 61 (image)
// and 62 (mask) stream the 50 lines of a 715-pixel camera image, bytes 0..1 the line number.
// The curves follow the camera's stored settings in F5..F8: min/max pixel 50/51 (the lit span),
// threshold rate 52 (percent), exposure 92 and gain 93 (brightness). The start/stop read gets
// no other answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TouchDevice
{
    public class CameraStreams : IBehaviour
    {
        readonly Dictionary<int, Link> started = new Dictionary<int, Link>();
        readonly Random random = new Random();
        Device device;
        Timer timer;

        public bool Handle(Device device, Link link, byte[] report)
        {
            byte module = report[1], mode = report[2];
            if (module < 0xE5 || module > 0xE8 || report[3] != 0 || !(mode >= 0x20 && mode <= 0x22 || mode == 0x61 || mode == 0x62))
                return false;
            lock (started)
            {
                this.device = device;
                if (BitConverter.ToDouble(report, 7) != 0) started[module << 8 | mode] = link;
                else started.Remove(module << 8 | mode);
                if (timer == null) timer = new Timer(Tick, null, 200, Timeout.Infinite);
            }
            return true;
        }

        void Tick(object state)
        {
            KeyValuePair<int, Link>[] streams;
            lock (started)
            {
                foreach (int key in started.Where(s => !s.Value.Open).Select(s => s.Key).ToList()) started.Remove(key);
                streams = started.ToArray();
            }
            foreach (KeyValuePair<int, Link> s in streams)
            {
                byte module = (byte)(s.Key >> 8), mode = (byte)s.Key;
                if (mode <= 0x22)
                    s.Value.SendLong(module, mode, Wave(module, mode));
                else
                    for (int line = 0; line < 50; line++) s.Value.SendLong(module, mode, ImageLine(module, mode, line));
            }
            timer.Change(200, Timeout.Infinite);
        }

        /// <summary>The lit span (min..max pixel) and the brightness of a camera from its settings.</summary>
        void Span(byte module, out int min, out int max, out double level)
        {
            byte settings = (byte)(module + 0x10);
            min = (int)device[settings, 0x50];
            max = (int)device[settings, 0x51];
            if (min < 0 || max > 1429 || min >= max) { min = 100; max = 1330; }
            level = Math.Min(250, 140 + device[settings, 0x92] + device[settings, 0x93]);
        }

        byte[] Wave(byte module, byte mode)
        {
            int min, max;
            double level;
            Span(module, out min, out max, out level);
            double rate = device[(byte)(module + 0x10), 0x52];
            if (rate <= 0 || rate > 100) rate = 60;
            byte[] data = new byte[1430];
            for (int i = 0; i < 1430; i++)
            {
                // Basic: lit between min and max, falling to a floor of 20 over 40 pixels outside.
                int outside = Math.Max(min - i, i - max);
                double basic = outside <= 0 ? level : Math.Max(20, level - (level - 20) * outside / 40.0);
                double v = basic;
                if (mode == 0x20) v = basic + (outside <= 0 ? 15 * Math.Sin(i / 25.0 + module) : 0) + random.Next(-3, 4);
                if (mode == 0x21) v = level * rate / 100;
                data[i] = (byte)Math.Max(0, Math.Min(255, v));
            }
            return data;
        }

        byte[] ImageLine(byte module, byte mode, int line)
        {
            int min, max;
            double level;
            Span(module, out min, out max, out level);
            byte[] data = new byte[715];
            for (int x = 2; x < 715; x++)
            {
                bool lit = x >= min / 2 && x <= max / 2 && line >= 24 && line <= 30;
                if (mode == 0x61) data[x] = (byte)(lit ? level : 20 + line + random.Next(0, 8));
                else data[x] = (byte)(x >= min / 2 && x <= max / 2 && line >= 20 && line <= 34 ? 1 : 0);
            }
            BitConverter.GetBytes((ushort)line).CopyTo(data, 0);
            return data;
        }
    }
}
