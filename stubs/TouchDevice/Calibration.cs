// Stand-in behaviour: touch calibration and the target board (tuning, auto setting, target board
// test) of the controller. Only adds traffic; the written values are still stored and echoed.
// - E0/15=1 (SET_CALIBRATION) starts a calibration: F0/A2 (Calibration Mode) becomes 1. It is
//   finished after nine touches, typed "touch" on stdin, and F0/A2 goes back to 0. A reset (E0/10)
//   ends it at once.
// - E0/09=1 (tuning) and F0/79=1 (auto setting) put up the target board; a while later the device
//   reports it done with E0/0B. An auto setting then runs a while and sends E0/06 with its result, the mask of failed
//   cameras (8 LT, 4 RT, 2 RB, 1 LB) kept at E0/06: 0 unless "autofail MASK" or --set E0/06=MASK.
// - E0/96=1 (target board test) is answered a while later with E0/97.
using System;
using System.Globalization;
using System.Threading;

namespace TouchDevice
{
    public class Calibration : IBehaviour, IConsoleCommand
    {
        const int Points = 9;
        const int BoardTime = 1500;
        int touched = -1;

        public bool Handle(Device device, Link link, byte[] report)
        {
            if (report[3] != 1) return false;
            bool on = BitConverter.ToDouble(report, 7) == 1;
            switch (report[1] << 8 | report[2])
            {
                case 0xE015:
                    if (on) { touched = 0; device[0xF0, 0xA2] = 1; Console.WriteLine("calibration started"); }
                    break;
                case 0xE010:
                    touched = -1;
                    Console.WriteLine("reset");
                    device[0xF0, 0xA2] = 0;
                    break;
                case 0xE009:
                    if (on) Later(BoardTime, () => Send(device, 0x0B, 1));
                    break;
                case 0xF079:
                    if (on) Later(BoardTime, () => { Send(device, 0x0B, 1); Later(BoardTime, () => Send(device, 0x06, device[0xE0, 0x06])); });
                    break;
                case 0xE096:
                    if (on) Later(BoardTime, () => Send(device, 0x97, 1));
                    break;
            }
            return false;
        }

        public bool Command(Device device, string[] words)
        {
            if (words[0] == "autofail" && words.Length == 2)
                device[0xE0, 0x06] = double.Parse(words[1], CultureInfo.InvariantCulture);
            else if (words[0] != "touch") return false;
            else if (touched < 0) Console.WriteLine("no calibration running");
            else if (++touched == Points)
            {
                touched = -1;
                device[0xF0, 0xA2] = 0;
                Console.WriteLine("calibration finished");
            }
            else Console.WriteLine("calibration point {0}/{1}", touched, Points);
            return true;
        }

        static void Send(Device device, byte mode, double value)
        {
            Console.WriteLine("sends E0/{0:X2}={1}", mode, value);
            device.SendToAll(link => link.SendDouble(0xE0, mode, 1, value));
        }

        static void Later(int ms, Action action)
        {
            Thread thread = new Thread(() => { Thread.Sleep(ms); action(); });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
