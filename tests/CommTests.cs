/*
 * Exercises hgComm on its own and joined to a UsbHidPort. Incoming HID reports pass through
 * ReceiveData, which finds or creates the hgData record for the module and mode and raises
 * OnDataReceived for good replies. The tests cover requests and written values round-tripping
 * through the plugged board, and records added from two threads at once. They also cover error
 * replies, long payloads split over several reports, and saving the data list to a bad path.
 * Reports are built with TouchDevice.Device.Header, so payload bytes start at offset 7.
 */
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
            // The HID port is joined to comm in both directions: raw reports go into ReceiveData,
            // and SetUSB gives comm the port for its requests.
            hgComm comm = new hgComm();
            usb.VendorId = 8729;
            usb.ProductId = 1100;
            usb.OnDataRecieved += (s, a) => comm.ReceiveData(a.data);
            // The event can come on the report thread, so the shared list is locked, and only
            // Received records are kept.
            comm.OnDataReceived += (s, e) => { if (e.Status == DataStatusType.Received) lock (received) received.Add(e); };
            usb.CheckDevicePresent();
            // CheckDevicePresent must find a device with these ids, or SpecifiedDevice stays null
            // and the test stops here.
            Assert.NotNull(usb.SpecifiedDevice);
            comm.SetUSB(usb);
            // Connected is set last, after SetUSB has given comm its port.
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
                // F0/42 returns the board code passed to PluggedDevice.
                Assert.Equal(4450.0, board.Data);

                hgData width = comm.FindData(0xF0, 0x94);
                width.SetDataUser(1920);
                // Data is zeroed locally after the write, so the wait below passes only once the
                // reply has brought 1920 back from the device.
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
            // The barrier makes both threads start adding at the same moment, so their FindData
            // calls overlap.
            System.Threading.Barrier start = new System.Threading.Barrier(2);
            // Each thread adds 4096 keys. The module runs over 16 values from first (i / 256) and
            // the mode over 0 to 255 (the byte cast of i), so 0xA0 to 0xAF and 0xB0 to 0xBF give
            // 8192 distinct records with none shared.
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
            // A header with a third argument of 2 is what this test feeds as an error reply.
            byte[] report = TouchDevice.Device.Header(0xF0, 0x42, 2, 8, 0);
            comm.ReceiveData(report);
            // FindData returns the record the reply created, now marked Error, and no event has
            // been raised for it.
            Assert.Equal(DataStatusType.Error, comm.FindData(0xF0, 0x42).Status);
            Assert.Equal(0, events);
        }

        [Fact]
        public void LongReplyPacketHoldsThePayloadOfEveryPacket()
        {
            // 100 bytes come as two reports, 58 at index 0 and 42 at index 1, as the stand-in splits them.
            hgComm comm = new hgComm();
            byte[] data = Enumerable.Range(1, 100).Select(i => (byte)i).ToArray();
            for (int index = 0; index < 2; index++)
            {
                byte[] report = TouchDevice.Device.Header(0xE5, 0x20, 1, 100, (byte)index);
                // Index 0 copies bytes 0 to 57 and index 1 copies 58 to 99. Math.Min(58, 100 - 58)
                // = 42 stops the second copy at the end of the data.
                Array.Copy(data, index * 58, report, 7, Math.Min(58, 100 - index * 58));
                comm.ReceiveData(report);
            }
            hgData reply = comm.FindData(0xE5, 0x20);
            Assert.Equal(data, reply.LongData);
            // Packet keeps the 7-byte header followed by all 100 bytes, joined from both reports.
            Assert.Equal(data, reply.Packet.Skip(7).ToArray());
        }

        [Fact]
        public void SavingIntoAMissingFolderThrows()
        {
            hgComm comm = new hgComm();
            comm.FindData(0xF0, 0x42).Data = 4450;
            // The folder is a fresh GUID that is never created, so DirectoryNotFoundException, an
            // IOException, is expected. ThrowsAny accepts that subclass.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"), "DataBank.dat");
            Assert.ThrowsAny<System.IO.IOException>(() => comm.SaveFileDataList(file));
        }
    }
}
