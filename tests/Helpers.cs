using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TouchTool.Tests
{
    /// <summary>A stand-in device plugged in on a free loopback port, which the HID ports use.</summary>
    public sealed class PluggedDevice : IDisposable
    {
        public readonly TouchDevice.Device Device;

        public PluggedDevice(params string[] args)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("USBHID_DEVICE", "127.0.0.1:" + port);
            Device = TouchDevice.Program.Create(args);
            Device.Plug(new IPEndPoint(IPAddress.Loopback, port));
        }

        public void Dispose() { Device.Unplug(); }
    }

    /// <summary>
    /// A WinForms message loop on its own thread, as the program runs its windows. Mono's
    /// WinForms keeps one such thread for the whole run; each test closes the forms it opened.
    /// </summary>
    public sealed class UiThread : IDisposable
    {
        static Control marshal;

        public UiThread()
        {
            if (marshal != null) return;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                IntPtr handle = marshal.Handle;
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public T Run<T>(Func<T> f) { return (T)marshal.Invoke(f); }

        public void Post(Action a) { marshal.BeginInvoke(a); }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public void WaitFor(Func<bool> condition, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < end, "timed out: " + string.Join(", ", Run(() => Application.OpenForms.Cast<Form>().Select(f => f.Name + "/" + f.Visible).ToArray())));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Starts the loader as Program.Main does and returns the V3 tool that it opens once the
        /// plugged-in stand-in has answered the board code.
        /// </summary>
        public alneMex.frmMain OpenMainTool()
        {
            alneMex.frmVersionChecker loader = Run(() => new alneMex.frmVersionChecker());
            Post(loader.Show);
            WaitFor(() => Find<alneMex.frmMain>() != null && Find<alneMex.frmMain>().Visible);
            alneMex.frmMain main = Run(Find<alneMex.frmMain>);
            WaitFor(() => main.hgUSB.FindData(0xF0, 0x42).Status == alneMex.DataStatusType.Received);
            return main;
        }

        /// <summary>The open form of that type, if any (call on the UI thread).</summary>
        public static T Find<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        /// <summary>Clicks a control by name, as the user would, without waiting for a modal dialog it opens.</summary>
        public void Click(Control parent, string name)
        {
            Control c = Run(() => parent.Controls.Find(name, true)[0]);
            Post(() => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(c, new object[] { EventArgs.Empty }));
        }

        public void Dispose()
        {
            Run(() => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose(); return 0; });
        }
    }

    public static class Wait
    {
        public static void For(Func<bool> condition, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }
    }
}
