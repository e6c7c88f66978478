// Stand-in behaviour: System Check. A written EF/00 (error module) is answered, instead of the
// echo, with a long text reply on EF/00 built from the device's own state: its main board code
// and the cameras it has (four on the 4-camera codes x400..x490, else two) with their board codes.
using System;
using System.Text;

namespace TouchDevice
{
    public class SystemCheck : IBehaviour
    {
        static readonly string[] Cameras = { "LT", "RT", "RB", "LB" };

        public bool Handle(Device device, Link link, byte[] report)
        {
            if (report[1] != 0xEF || report[2] != 0x00 || report[3] != 1) return false;
            double board = device[0xF0, 0x42];
            int count = board % 1000 >= 400 && board % 1000 <= 490 ? 4 : 2;
            StringBuilder text = new StringBuilder("System check: main board " + board + ", " + count + " cameras");
            for (int i = 0; i < count; i++)
                text.Append("\r\n" + Cameras[i] + " camera board " + device[(byte)(0xF5 + i), 0x42]);
            link.SendLong(0xEF, 0x00, Encoding.ASCII.GetBytes(text.ToString()));
            return true;
        }
    }
}
