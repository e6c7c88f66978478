// Command line of the touch-controller stand-in (see Device.cs).
//   mono TouchDevice.exe [--v2] [--board CODE] [--cam-board CODE] [--set MODULE/MODE=VALUE ...]
// Hex module and mode, e.g. --set F0/31=1. It plays the V3 controller (vendor 8729, product 1100),
// or with --v2 the V2 controller (vendor 4292, product 33941), on the address of the USBHID_DEVICE setting until it is killed or "quit" is typed; stopping it
// is unplugging the device.
using System;
using System.Configuration;
using System.Globalization;
using System.Net;

namespace TouchDevice
{
    public static class Program
    {
        public static Device Create(string[] args)
        {
            Device device = Array.IndexOf(args, "--v2") >= 0 ? new Device(4292, 33941) : new Device(8729, 1100);
            double board = 4450, camBoard = double.NaN;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--board") board = double.Parse(args[++i], CultureInfo.InvariantCulture);
                else if (args[i] == "--cam-board") camBoard = double.Parse(args[++i], CultureInfo.InvariantCulture);
                else if (args[i] == "--set")
                {
                    string[] parts = args[++i].Split('/', '=');
                    device[byte.Parse(parts[0], NumberStyles.HexNumber), byte.Parse(parts[1], NumberStyles.HexNumber)] =
                        double.Parse(parts[2], CultureInfo.InvariantCulture);
                }
            }
            device[0xF0, 0x42] = board;
            // The installation's frame unless set: 1480 x 850 (F0/94, 95) with spaces of 10 to the
            // left, right, bottom and top (F0/98..9B).
            double[] frame = { 1480, 850, 0, 0, 10, 10, 10, 10 };
            for (byte mode = 0x94; mode <= 0x9B; mode++)
                if (frame[mode - 0x94] != 0 && !device.Table.ContainsKey(0xF0 << 8 | mode)) device[0xF0, mode] = frame[mode - 0x94];
            for (byte cam = 0xF5; cam <= 0xF8; cam++)
                device[cam, 0x42] = double.IsNaN(camBoard) ? board : camBoard;
            return device;
        }

        public static IPEndPoint Address()
        {
            string address = Environment.GetEnvironmentVariable("USBHID_DEVICE");
            if (string.IsNullOrEmpty(address)) address = ConfigurationManager.AppSettings["UsbHidDevice"];
            int colon = address.LastIndexOf(':');
            return new IPEndPoint(IPAddress.Parse(address.Substring(0, colon)), int.Parse(address.Substring(colon + 1)));
        }

        public static void Main(string[] args)
        {
            Device device = Create(args);
            IPEndPoint address = Address();
            device.Plug(address);
            Console.WriteLine("Touch controller stand-in plugged in at {0} (vendor {1}, product {2}, board {3})",
                address, device.VendorId, device.ProductId, device[0xF0, 0x42]);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                if (!device.Command(line)) Console.WriteLine("unknown command: " + line);
            if (line == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            device.Unplug();
        }
    }
}
