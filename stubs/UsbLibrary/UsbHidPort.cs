// Stand-in for the third-party UsbLibrary HID component: only the members that the tool calls.
// No USB HID device exists here, so the "device" is the touch-controller stand-in in
// stubs/TouchDevice, reached over a loopback socket. On connect the device sends its vendor and
// product ids (2 x UInt16 LE); after that both sides exchange 65-byte reports.
// The device's address is a setting: environment variable USBHID_DEVICE, else the appSettings
// key "UsbHidDevice" of the program's config file ("host:port").
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace UsbLibrary
{
    public class DataRecievedEventArgs : EventArgs
    {
        public readonly byte[] data;
        public DataRecievedEventArgs(byte[] data) { this.data = data; }
    }

    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);

    public class SpecifiedDevice
    {
        public const int ReportLength = 65;
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly UsbHidPort port;

        internal SpecifiedDevice(UsbHidPort port, TcpClient client)
        {
            this.port = port;
            this.client = client;
            stream = client.GetStream();
        }

        /// <summary>Sends one 65-byte report (shorter data is padded with zeros).</summary>
        public void SendData(byte[] data)
        {
            byte[] report = new byte[ReportLength];
            Array.Copy(data, report, Math.Min(data.Length, ReportLength));
            lock (stream) stream.Write(report, 0, ReportLength);
            port.RaiseDataSend();
        }

        internal void ReadLoop()
        {
            try
            {
                while (true)
                {
                    byte[] report = new byte[ReportLength];
                    ReadFull(stream, report);
                    port.RaiseDataRecieved(report);
                }
            }
            catch (Exception) { }
            port.DeviceLost(this);
        }

        internal void Close()
        {
            client.Close();
        }

        /// <summary>Reads until the buffer is full; the device gone before that ends the stream.</summary>
        internal static void ReadFull(Stream stream, byte[] buffer)
        {
            for (int got = 0; got < buffer.Length; )
            {
                int n = stream.Read(buffer, got, buffer.Length - got);
                if (n <= 0) throw new EndOfStreamException();
                got += n;
            }
        }
    }

    public class UsbHidPort : Component
    {
        public int VendorId { get; set; }
        public int ProductId { get; set; }
        public int InterfaceIndex { get; set; }
        public SpecifiedDevice SpecifiedDevice { get; private set; }

        public event EventHandler OnSpecifiedDeviceArrived;
        public event EventHandler OnSpecifiedDeviceRemoved;
        public event EventHandler OnDeviceArrived;
        public event EventHandler OnDeviceRemoved;
        public event EventHandler OnDataSend;
        public event DataRecievedEventHandler OnDataRecieved;

        Control window;
        System.Threading.Timer watcher;
        readonly object sync = new object();
        bool disposed;

        public UsbHidPort() { }

        public UsbHidPort(IContainer container) : this()
        {
            container.Add(this);
        }

        static string DeviceAddress()
        {
            string address = Environment.GetEnvironmentVariable("USBHID_DEVICE");
            if (string.IsNullOrEmpty(address)) address = ConfigurationManager.AppSettings["UsbHidDevice"];
            return address;
        }

        /// <summary>
        /// Device-change notifications go to the window that registers; here a watcher looks for
        /// the device twice a second and raises arrival on that window's thread, while the window
        /// lives.
        /// </summary>
        public void RegisterHandle(IntPtr handle)
        {
            window = Control.FromHandle(handle);
            if (watcher == null && !disposed)
                watcher = new System.Threading.Timer(Watch, null, 500, 500);
        }

        public void UnregisterHandle()
        {
            if (watcher != null) watcher.Dispose();
            watcher = null;
        }

        /// <summary>Device changes are found by the watcher, so window messages carry nothing.</summary>
        public void ParseMessages(ref Message m) { }

        bool WindowGone
        {
            get { return window != null && (window.IsDisposed || !window.IsHandleCreated); }
        }

        void Watch(object state)
        {
            if (WindowGone)
            {
                UnregisterHandle();
                return;
            }
            if (SpecifiedDevice != null || !Monitor.TryEnter(sync)) return;
            try
            {
                if (SpecifiedDevice == null && TryOpen())
                    Post(RaiseArrived);
            }
            finally { Monitor.Exit(sync); }
        }

        void Post(MethodInvoker call)
        {
            if (window == null) call();
            else if (!WindowGone) window.BeginInvoke(call);
        }

        bool TryOpen()
        {
            string address = DeviceAddress();
            if (disposed || string.IsNullOrEmpty(address)) return false;
            int colon = address.LastIndexOf(':');
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
                client.NoDelay = true;
                byte[] ids = new byte[4];
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 2000;
                SpecifiedDevice.ReadFull(stream, ids);
                stream.ReadTimeout = Timeout.Infinite;
                if (BitConverter.ToUInt16(ids, 0) != VendorId || BitConverter.ToUInt16(ids, 2) != ProductId || disposed)
                {
                    client.Close();
                    return false;
                }
                SpecifiedDevice device = new SpecifiedDevice(this, client);
                SpecifiedDevice = device;
                Thread reader = new Thread(device.ReadLoop);
                reader.IsBackground = true;
                reader.Start();
                return true;
            }
            catch (Exception)
            {
                client.Close();
                return false;
            }
        }

        void RaiseArrived()
        {
            if (SpecifiedDevice == null) return;
            if (OnDeviceArrived != null) OnDeviceArrived(this, EventArgs.Empty);
            if (OnSpecifiedDeviceArrived != null) OnSpecifiedDeviceArrived(this, EventArgs.Empty);
        }

        /// <summary>Opens the device if it is present, raising the arrival events at once.</summary>
        public void CheckDevicePresent()
        {
            lock (sync)
            {
                if (SpecifiedDevice == null && TryOpen()) RaiseArrived();
            }
        }

        internal void DeviceLost(SpecifiedDevice device)
        {
            if (SpecifiedDevice != device) return;
            SpecifiedDevice = null;
            if (disposed) return;
            Post(delegate
            {
                if (OnDeviceRemoved != null) OnDeviceRemoved(this, EventArgs.Empty);
                if (OnSpecifiedDeviceRemoved != null) OnSpecifiedDeviceRemoved(this, EventArgs.Empty);
            });
        }

        internal void RaiseDataRecieved(byte[] report)
        {
            if (OnDataRecieved != null) OnDataRecieved(this, new DataRecievedEventArgs(report));
        }

        internal void RaiseDataSend()
        {
            if (OnDataSend != null) OnDataSend(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            disposed = true;
            UnregisterHandle();
            SpecifiedDevice device = SpecifiedDevice;
            SpecifiedDevice = null;
            if (device != null) device.Close();
            base.Dispose(disposing);
        }
    }
}
