// Stand-in of the USB HID touch controller (a device, not rebuilt). It listens on the address of
// the USBHID_DEVICE setting, greets each connection with its vendor and product ids, and speaks
// the 65-byte reports of the V3 tool: [1] module, [2] mode, [3] direction (0 read, 1 write),
// [4..5] total size, [6] packet index, [7..] payload. It keeps a table of (module, mode) values,
// answers each read with the stored value and stores each write. Behaviours of single jobs
// (streams, upgrade, ...) are classes implementing IBehaviour beside this file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TouchDevice
{
    /// <summary>Job-specific traffic; Handle returns true when it answered the report itself.</summary>
    public interface IBehaviour
    {
        bool Handle(Device device, Link link, byte[] report);
    }

    /// <summary>A line typed on the stand-in's standard input; true when the behaviour took it.</summary>
    public interface IConsoleCommand
    {
        bool Command(Device device, string[] words);
    }

    /// <summary>One open connection of a host port to the device.</summary>
    public class Link
    {
        readonly NetworkStream stream;
        public bool Open = true;

        public Link(NetworkStream stream) { this.stream = stream; }

        public void Close()
        {
            Open = false;
            stream.Close();
        }

        public void Send(byte[] report)
        {
            try { lock (stream) stream.Write(report, 0, 65); }
            catch (Exception) { Open = false; }
        }

        /// <summary>A plain report: one double at [7..14], size 8.</summary>
        public void SendDouble(byte module, byte mode, byte direction, double value)
        {
            byte[] report = Device.Header(module, mode, direction, 8, 0);
            BitConverter.GetBytes(value).CopyTo(report, 7);
            Send(report);
        }

        /// <summary>A long reply, split into packets of 58 bytes.</summary>
        public void SendLong(byte module, byte mode, byte[] data)
        {
            int packets = Math.Max(1, (data.Length + 57) / 58);
            for (int i = 0; i < packets; i++)
            {
                byte[] report = Device.Header(module, mode, 1, (ushort)data.Length, (byte)i);
                Array.Copy(data, i * 58, report, 7, Math.Min(58, data.Length - i * 58));
                Send(report);
            }
        }
    }

    public class Device
    {
        public readonly ushort VendorId;
        public readonly ushort ProductId;
        public readonly Dictionary<int, double> Table = new Dictionary<int, double>();
        public readonly List<Link> Links = new List<Link>();
        public readonly List<byte[]> Received = new List<byte[]>();
        readonly List<IBehaviour> behaviours;
        readonly List<IConsoleCommand> commands;
        TcpListener listener;

        public Device(ushort vendorId, ushort productId)
        {
            VendorId = vendorId;
            ProductId = productId;
            behaviours = typeof(Device).Assembly.GetTypes()
                .Where(t => typeof(IBehaviour).IsAssignableFrom(t) && !t.IsInterface)
                .Select(t => (IBehaviour)Activator.CreateInstance(t)).ToList();
            commands = behaviours.OfType<IConsoleCommand>().ToList();
        }

        /// <summary>
        /// Hands a typed line to every behaviour (a touch, say, concerns each job that is
        /// running); false when none took it.
        /// </summary>
        public bool Command(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return words.Length > 0 && commands.Count(c => c.Command(this, words)) > 0;
        }

        public double this[byte module, byte mode]
        {
            get { lock (Table) { double v; return Table.TryGetValue(module << 8 | mode, out v) ? v : 0.0; } }
            set { lock (Table) Table[module << 8 | mode] = value; }
        }

        /// <summary>The frame's touch area: F0/94 width less the 98 left and 99 right space.</summary>
        public double AreaWidth { get { return this[0xF0, 0x94] - this[0xF0, 0x98] - this[0xF0, 0x99]; } }

        /// <summary>F0/95 height less the 9A bottom and 9B top space.</summary>
        public double AreaHeight { get { return this[0xF0, 0x95] - this[0xF0, 0x9A] - this[0xF0, 0x9B]; } }

        public static byte[] Header(byte module, byte mode, byte direction, ushort size, byte index)
        {
            byte[] report = new byte[65];
            report[1] = module;
            report[2] = mode;
            report[3] = direction;
            BitConverter.GetBytes(size).CopyTo(report, 4);
            report[6] = index;
            return report;
        }

        /// <summary>Plugs the device in: it accepts host ports on the given address.</summary>
        public void Plug(IPEndPoint address)
        {
            listener = new TcpListener(address);
            listener.Start();
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
        }

        /// <summary>Unplugs the device: every host port sees it go.</summary>
        public void Unplug()
        {
            listener.Stop();
            lock (Links)
            {
                foreach (Link link in Links) link.Close();
                Links.Clear();
            }
        }

        public void SendToAll(Action<Link> send)
        {
            Link[] links;
            lock (Links) links = Links.ToArray();
            foreach (Link link in links) send(link);
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    Thread serve = new Thread(() => Serve(client));
                    serve.IsBackground = true;
                    serve.Start();
                }
            }
            catch (Exception) { }
        }

        void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            Link link = new Link(stream);
            try
            {
                byte[] ids = new byte[4];
                BitConverter.GetBytes(VendorId).CopyTo(ids, 0);
                BitConverter.GetBytes(ProductId).CopyTo(ids, 2);
                stream.Write(ids, 0, 4);
                lock (Links) Links.Add(link);
                while (link.Open)
                {
                    byte[] report = new byte[65];
                    for (int got = 0; got < 65; )
                    {
                        int n = stream.Read(report, got, 65 - got);
                        if (n <= 0) throw new EndOfStreamException();
                        got += n;
                    }
                    lock (Received) Received.Add(report);
                    Handle(link, report);
                }
            }
            catch (Exception) { }
            link.Open = false;
            lock (Links) Links.Remove(link);
            client.Close();
        }

        void Handle(Link link, byte[] report)
        {
            foreach (IBehaviour behaviour in behaviours)
                if (behaviour.Handle(this, link, report)) return;
            byte module = report[1], mode = report[2], direction = report[3];
            if (direction == 1) this[module, mode] = BitConverter.ToDouble(report, 7);
            link.SendDouble(module, mode, direction, this[module, mode]);
        }
    }
}
