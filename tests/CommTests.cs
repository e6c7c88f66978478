using System;
using System.Collections.Generic;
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

                comm.SendRequest(0xF0, 0x42);
                Wait.For(() => comm.FindData(0xF0, 0x42).Status == DataStatusType.Received);
                Assert.Equal(4450.0, comm.FindData(0xF0, 0x42).Data);

                comm.FindData(0xF0, 0x94).SetDataUser(1920);
                comm.FindData(0xF0, 0x94).Data = 0;
                comm.SendRequest(0xF0, 0x94);
                Wait.For(() => comm.FindData(0xF0, 0x94).Status == DataStatusType.Received && comm.FindData(0xF0, 0x94).Data == 1920);
            }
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
