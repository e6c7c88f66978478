// Stand-in behaviour (not a rebuild) for the installer 4-camera check (frmInstallerConfig4CamCheck).
// Writing E5..E8/41 = 1 starts that camera's stream, 0 stops it. Every 50 ms each started camera
// sends its angle (mode 32, degrees) and cone width (mode 33, degrees) of a round target board;
// the stream pauses for 0.5 s after each second, as when the board is lifted, which is what the
// form waits for before it takes the angles. The cameras sit at the corners of the screen that
// the form assumes, width F0/94 - 98 - 99 and height F0/95 - 9A - 9B, and measure as the form
// does: LT down from the top edge, RT from the right edge, RB up from the bottom edge, LB from
// the left edge. The board lies at the screen centre; the command "board DX DY" shifts it.
// Auto run E0/05 = 1 answers E0/07: 0, or the mask (8 LT, 4 RT, 2 RB, 1 LB) of cameras not
// streaming. Unplugging ends all streams.
using System;
using System.Globalization;
using System.Threading;

namespace TouchDevice
{
    public class InstallerCheck : IBehaviour, IConsoleCommand
    {
        Device device;
        Timer timer;
        int tick;
        double shiftX, shiftY;

        public bool Handle(Device device, Link link, byte[] report)
        {
            byte module = report[1], mode = report[2];
            if (report[3] != 1) return false;
            double value = BitConverter.ToDouble(report, 7);
            if (module >= 0xE5 && module <= 0xE8 && mode == 0x41)
            {
                device[module, mode] = value;
                lock (this)
                {
                    this.device = device;
                    if (timer == null && value == 1) timer = new Timer(Stream, null, 50, 50);
                }
            }
            else if (module == 0xE0 && mode == 0x05 && value == 1)
            {
                int mask = 0;
                for (int cam = 0; cam < 4; cam++)
                    if (device[(byte)(0xE5 + cam), 0x41] != 1) mask |= 8 >> cam;
                device[0xE0, 0x07] = mask;
                link.SendDouble(0xE0, 0x07, 1, mask);
            }
            return false;
        }

        public bool Command(Device device, string[] words)
        {
            if (words[0] != "board" || words.Length != 3) return false;
            shiftX = double.Parse(words[1], CultureInfo.InvariantCulture);
            shiftY = double.Parse(words[2], CultureInfo.InvariantCulture);
            return true;
        }

        void Stream(object state)
        {
            lock (this)
            {
                bool any = false;
                double w = device.AreaWidth, h = device.AreaHeight;
                double x = w / 2 + shiftX, y = h / 2 + shiftY, radius = Math.Min(w, h) / 50;
                // (side across, side along) of the right triangle from each camera's edge
                double[,] legs = { { y, x }, { w - x, y }, { h - y, w - x }, { x, h - y } };
                bool paused = tick++ % 30 >= 20;
                for (int cam = 0; cam < 4; cam++)
                {
                    byte module = (byte)(0xE5 + cam);
                    if (device[module, 0x41] != 1) continue;
                    any = true;
                    if (paused) continue;
                    double angle = Math.Atan2(legs[cam, 0], legs[cam, 1]) * 180 / Math.PI;
                    double cone = 2 * Math.Atan2(radius, Math.Sqrt(legs[cam, 0] * legs[cam, 0] + legs[cam, 1] * legs[cam, 1])) * 180 / Math.PI;
                    device.SendToAll(link => link.SendDouble(module, 0x32, 1, angle));
                    device.SendToAll(link => link.SendDouble(module, 0x33, 1, cone));
                }
                if (!any || device.Links.Count == 0)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }
    }
}
