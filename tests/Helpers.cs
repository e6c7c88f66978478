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

        /// <summary>Whether the tool wrote to that module and mode (that value, when given).</summary>
        public bool Written(byte module, byte mode, double? value = null)
        {
            lock (Device.Received)
                return Device.Received.Any(r => r[1] == module && r[2] == mode && r[3] == 1 && (value == null || BitConverter.ToDouble(r, 7) == value));
        }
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
                Assert.True(DateTime.Now < end, "timed out: " + string.Join(", ", Run(() => OpenForms().Select(f => f.Name + "/" + f.Visible).ToArray())));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Starts the loader as Program.Main does and returns the V3 tool that it opens once the
        /// plugged-in stand-in has answered the board code.
        /// </summary>
        public alneMex.frmMain OpenMainTool()
        {
            StartLoader();
            alneMex.frmMain main = WaitForForm<alneMex.frmMain>();
            WaitFor(() => Record(main.hgUSB, 0xF0, 0x42)?.Status == alneMex.DataStatusType.Received);
            return main;
        }

        /// <summary>Starts the loader as Program.Main does.</summary>
        public alneMex.frmVersionChecker StartLoader()
        {
            alneMex.frmVersionChecker loader = Run(() => new alneMex.frmVersionChecker());
            Post(loader.Show);
            return loader;
        }

        /// <summary>Waits until a form of that type is shown and returns it.</summary>
        public T WaitForForm<T>() where T : Form
        {
            WaitFor(() => Find<T>() != null && Find<T>().Visible);
            return Run(Find<T>);
        }

        /// <summary>Clicks the button, once it is shown, and returns the form of that type that it opens.</summary>
        public T Open<T>(Control parent, string button) where T : Form
        {
            WaitFor(() => parent.Controls.Find(button, true)[0].Visible);
            Click(parent, button);
            return WaitForForm<T>();
        }

        /// <summary>Waits for a message box, closes it and returns its caption and text.</summary>
        public string[] CloseMessageBox()
        {
            Func<Form> box = () => OpenForms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            WaitFor(() => box() != null);
            return Run(() =>
            {
                Form form = box();
                string[] shown = { form.Text, (string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form) };
                form.Close();
                return shown;
            });
        }

        /// <summary>The text of a control found by name (call on the UI thread).</summary>
        public static string Text(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0].Text;
        }

        /// <summary>
        /// The open form of that type, if any (call on the UI thread). A form that an earlier
        /// test disposed can still stand in Application.OpenForms under Mono, and is passed over.
        /// </summary>
        public static T Find<T>() where T : Form
        {
            return OpenForms().OfType<T>().FirstOrDefault(f => !f.IsDisposed);
        }

        /// <summary>
        /// A copy of Application.OpenForms, taken again when the tool adds or removes a form on
        /// another thread (a message box from a report handler) during the copy.
        /// </summary>
        public static Form[] OpenForms()
        {
            while (true)
                try { return Application.OpenForms.OfType<Form>().ToArray(); }
                catch (InvalidOperationException) { }
        }

        /// <summary>
        /// The record of that module and mode, null until its first report came. Unlike
        /// hgComm.FindData it adds no record: a test leaves the records to the tool.
        /// </summary>
        public static alneMex.hgData Record(alneMex.hgComm comm, byte module, byte mode)
        {
            lock (comm.DataList) return comm.DataList.FirstOrDefault(d => d.Module == module && d.Mode == mode);
        }

        /// <summary>The windows whose handlers the device link's received event calls.</summary>
        public static object[] ReplyHandlers(alneMex.hgComm comm)
        {
            Delegate handlers = (Delegate)typeof(alneMex.hgComm).GetField("OnDataReceived", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(comm);
            return handlers == null ? new object[0] : handlers.GetInvocationList().Select(d => d.Target).ToArray();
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
            Run(() => { foreach (Form f in OpenForms()) f.Dispose(); return 0; });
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
