using System;
using System.Collections.Generic;
using System.Linq;
using alneMex;
using UsbLibrary;
using Xunit;

namespace TouchTool.Tests
{
    public class CommTests
    {
        /// <summary>hgComm joined to a HID port as frmMain joins it, with the stand-in plugged in.</summary>
        static hgComm Connect(UsbHidPort usb, List<hgData> received)
        {
            hgComm comm = new hgComm();
            usb.VendorId = 8729;
            usb.ProductId = 1100;
            usb.OnDataRecieved += (s, a) => comm.ReceiveData(a.data);
            comm.OnDataReceived += (s, e) => { if (e.Status == DataStatusType.Received) lock (received) received.Add(e); };
            usb.CheckDevicePresent();
            Assert.NotNull(usb.SpecifiedDevice);
            comm.SetUSB(usb);
            comm.Connected = true;
            return comm;
        }

        [Fact]
        public void ReadsBoardCodeAndWrittenValues()
        {
            using (new PluggedDevice("--board", "4450"))
            using (UsbHidPort usb = new UsbHidPort())
            {
                List<hgData> received = new List<hgData>();
                hgComm comm = Connect(usb, received);

                // Each record is looked up before its request, as the tool does.
                hgData board = comm.FindData(0xF0, 0x42);
                board.SendRequest();
                Wait.For(() => board.Status == DataStatusType.Received);
                Assert.Equal(4450.0, board.Data);

                hgData width = comm.FindData(0xF0, 0x94);
                width.SetDataUser(1920);
                width.Data = 0;
                width.SendRequest();
                Wait.For(() => width.Status == DataStatusType.Received && width.Data == 1920);
            }
        }

        [Fact]
        public void RecordsAddedFromTwoThreadsAtOnceAreAllKept()
        {
            // The report thread adds the records of replies while a window adds its own.
            hgComm comm = new hgComm();
            System.Threading.Barrier start = new System.Threading.Barrier(2);
            Action<int> add = first => { start.SignalAndWait(); for (int i = 0; i < 4096; i++) comm.FindData((byte)(first + i / 256), (byte)i); };
            System.Threading.Thread reports = new System.Threading.Thread(() => add(0xA0));
            reports.Start();
            add(0xB0);
            reports.Join();
            Assert.Equal(8192, comm.DataList.Count(d => d != null));
        }

        [Fact]
        public void ErrorReplyMarksItemAndRaisesNoEvent()
        {
            hgComm comm = new hgComm();
            int events = 0;
            comm.OnDataReceived += (s, e) => events++;
            byte[] report = TouchDevice.Device.Header(0xF0, 0x42, 2, 8, 0);
            comm.ReceiveData(report);
            Assert.Equal(DataStatusType.Error, comm.FindData(0xF0, 0x42).Status);
            Assert.Equal(0, events);
        }
    }
}
