// Stand-in behaviour for the lens calibration (frmDistortionUserInput), not a rebuild of the
// controller. Each corner camera (F5 LT, F6 RT, F7 RB, F8 LB) has a lens model of its own that maps
// the angle it sees (0..90 degrees, measured as the tool measures it) to a pixel. On E0/96=1 the
// device sends F5..F8 B1/B2/B3, the pixel at 0 degrees, at the touch area's diagonal and at 90
// degrees. The line "touch X Y" on standard input touches the frame at (X, Y), in the units of
// F0/94 from the frame's top-left corner: each camera reports its pixel on E5..E8/30 (one double).
// The F5..F8/B0 table rows the tool writes are kept by packet index (Rows); "rows F5" prints them.
// The frame geometry is F0/94 width, 95 height, 98 left, 99 right, 9A bottom and 9B top space.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TouchDevice
{
    public class LensCalibration : IBehaviour, IConsoleCommand
    {
        public bool Handle(Device device, Link link, byte[] report)
        {
            byte module = report[1], mode = report[2], direction = report[3];
            double value = BitConverter.ToDouble(report, 7);
            if (direction != 1) return false;
            if (module == 0xE0 && mode == 0x96 && value == 1)
            {
                double diagonal = Degrees(Math.Atan2(device.AreaHeight, device.AreaWidth));
                for (int cam = 0; cam < 4; cam++)
                {
                    byte camera = (byte)(0xF5 + cam);
                    double[] angles = { 0, cam % 2 == 0 ? diagonal : 90 - diagonal, 90 };
                    for (int i = 0; i < 3; i++)
                    {
                        device[camera, (byte)(0xB1 + i)] = Pixel(cam, angles[i]);
                        link.SendDouble(camera, (byte)(0xB1 + i), 1, device[camera, (byte)(0xB1 + i)]);
                    }
                }
            }
            if (module >= 0xF5 && module <= 0xF8 && mode == 0xB0)
                lock (device.Table) device.Table[RowKey(module, report[6])] = value;
            return false;
        }

        public bool Command(Device device, string[] words)
        {
            if (words[0] == "rows" && words.Length == 2)
            {
                byte camera = byte.Parse(words[1], NumberStyles.HexNumber);
                Console.WriteLine(string.Join(" ", Rows(device, camera).Select(v => v.ToString("0.###", CultureInfo.InvariantCulture))));
                return true;
            }
            if (words[0] != "touch" || words.Length != 3) return false;
            Touch(device, double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
            return true;
        }

        /// <summary>A touch at (x, y) of the frame: every corner camera reports the pixel it sees it at.</summary>
        public static void Touch(Device device, double x, double y)
        {
            double ax = x - device[0xF0, 0x98], ay = y - device[0xF0, 0x9B];
            double w = device.AreaWidth, h = device.AreaHeight;
            double[] angles =
            {
                Degrees(Math.Atan2(ay, ax)), Degrees(Math.Atan2(w - ax, ay)),
                Degrees(Math.Atan2(h - ay, w - ax)), Degrees(Math.Atan2(ax, h - ay)),
            };
            for (int cam = 0; cam < 4; cam++)
            {
                double pixel = Pixel(cam, angles[cam]);
                byte module = (byte)(0xE5 + cam);
                device.SendToAll(link => link.SendDouble(module, 0x30, 1, pixel));
            }
        }

        /// <summary>The table rows written to a camera's B0, by packet index, up to the first missing one.</summary>
        public static List<double> Rows(Device device, byte camera)
        {
            List<double> rows = new List<double>();
            lock (device.Table)
            {
                double v;
                while (device.Table.TryGetValue(RowKey(camera, rows.Count), out v)) rows.Add(v);
            }
            return rows;
        }

        /// <summary>Lens model of camera cam: centre pixel near 715 at 45 degrees, barrel distortion.</summary>
        public static double Pixel(int cam, double angle)
        {
            double t = (angle - 45) * Math.PI / 180;
            return 712 + 3 * cam + 850 * t + 60 * t * t * t;
        }

        static int RowKey(byte camera, int row) { return (row + 1) << 16 | camera << 8 | 0xB0; }

        static double Degrees(double radian) { return radian * 180 / Math.PI; }
    }
}
