/*
 * Keeps one record per (module, mode) pair for values exchanged with a USB HID device, builds the
 * 65-byte reports sent to it and reassembles the reports it returns. hgComm owns the shared record
 * list and the port. FindData finds or creates a record, and each record keeps a back-reference to
 * hgComm so it can send writes and requests and raise the received and start/stop events through
 * it. Incoming reports go from ReceiveData through FindData to hgData.SetDataMicom, which copies
 * the payload and raises OnDataReceived once the last packet of a value is in. SetUSB must be
 * called and Connected set true before any send overload transmits anything, and records can be
 * saved to and reloaded from a binary file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using UsbLibrary;

namespace alneMex
{
    /// <summary>
    /// Record states: NoData when created, RequestSent after a local write, Received after a device
    /// report, Error when a report has direction byte 2, ReadFromFile after loading from a file.
    /// </summary>
    public enum DataStatusType { NoData, RequestSent, Received, Error, ReadFromFile }

    /// <summary>
    /// Raised by RaiseOnDataReceivedEvent, with the record whose value changed passed as the event
    /// argument.
    /// </summary>
    public delegate void DataReceivedEventHandler(object sender, hgData e);
    /// <summary>
    /// Raised through RaiseOnDataStartStopEvent after SendRequestStartStop has sent its request.
    /// </summary>
    public delegate void DataStartStopEventHandler(object sender, hgData e);

    //// hgComm Class Start ////

    public class hgComm
    {
        //////////////////////////////////////////////////////////////////////
        /// define
        public const byte MAIN_EVENT = 0xE0;
        /// <summary>
        /// SetDataMicom handles module bytes 0xE0 through 0xEF, MAIN_EVENT included, as
        /// multi-packet values and reassembles them into LongData and Packet.
        /// </summary>
        public const byte MAIN_EVENT_CAM_0 = 0xE1;
        public const byte MAIN_EVENT_CAM_1 = 0xE2;
        public const byte MAIN_EVENT_CAM_2 = 0xE3;
        public const byte MAIN_EVENT_CAM_3 = 0xE4;
        public const byte CAM_EVENT_CAM_0 = 0xE5;
        public const byte CAM_EVENT_CAM_1 = 0xE6;
        public const byte CAM_EVENT_CAM_2 = 0xE7;
        public const byte CAM_EVENT_CAM_3 = 0xE8;
        public const byte STRUCT_MODULE = 0xED;
        public const byte DEBUG_MODULE = 0xEE;
        public const byte ERROR_MODULE = 0xEF;

        /// <summary>
        /// Modules outside 0xE0 to 0xEF, such as these, carry a single double in the first eight
        /// payload bytes of one report.
        /// </summary>
        public const byte MAIN = 0xF0;
        public const byte CAM_0 = 0xF5;
        public const byte CAM_1 = 0xF6;
        public const byte CAM_2 = 0xF7;
        public const byte CAM_3 = 0xF8;

        public const byte STRUCT = 0xFD;
        public const byte DEBUG = 0xFE;
        public const byte ERROR = 0xFF;


        /// <summary>
        /// Direction byte placed at report index 3. A received report with direction 2 is treated
        /// as an error instead.
        /// </summary>
        public const byte READ = 0;
        public const byte WRITE = 1;

        //////////////////////////////////////////////////////////////////////
        /// Variables
        public static UsbHidPort usb;
        /// <summary>
        /// Every send overload checks this flag, and while it is false sends do nothing.
        /// </summary>
        public bool Connected = false;
        /// <summary>
        /// hgData.SetDataUser sets this on each local write: true for most pairs, false for
        /// MAIN_EVENT modes 0x10 and 0x12.
        /// </summary>
        public bool NeedToWriteFlash = false;

        // MV Data List
        public List<hgData> DataList;

        /// ////////////////////////////////////////////
        /// public
        /// 
        public hgComm()
        {
            try
            {

                // The list is created first because FindData, ListRemoveAll and file loading all
                // lock on it.
                DataList = new List<hgData>();
                ListRemoveAll();
                Connected = false;
                NeedToWriteFlash = false;
            }
            catch (Exception exp)
            {
            }
        }
        /// <summary>
        /// usb is static, so the port given here is shared by every hgComm instance.
        /// </summary>
        public void SetUSB(UsbHidPort USB)
        {
            usb = USB;
        }
        // Utility function
        public void SaveFileDataList(string FileName)
        {
            try
            {

                // The file is recreated each time. Each record is written as the Module byte, the
                // Mode byte and an 8-byte double, 10 bytes per record in list order, which is the
                // layout ReadFileDataList reads back.
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
                hgData tmp_data;
                FileStream fs = new FileStream(FileName, FileMode.CreateNew);
                // Closing the writer closes the file too, also when a write fails.
                using (BinaryWriter wr = new BinaryWriter(fs))
                {
                    for (int i = 0; i < DataList.Count; i++)
                    {
                        tmp_data = DataList[i];
                        wr.Write(tmp_data.Module);
                        wr.Write(tmp_data.Mode);
                        wr.Write(tmp_data.Data);
                    }
                }
            }
            catch (Exception exp)
            {
                // The caller learns that the file is missing or incomplete.
                throw;
            }
        }
        /// <summary>
        /// Reads 10-byte records until ReadByte throws at the end of the stream. That exception,
        /// like any other, is caught and dropped, which ends the loop. A record cut off partway is
        /// not applied, but earlier ones stay applied.
        /// </summary>
        public void ReadFileDataList(string FileName)
        {
            try
            {

                hgData tmp_data;
                FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);

                using (BinaryReader rd = new BinaryReader(fs))
                {
                    while (true)
                    {

                        byte module = rd.ReadByte();
                        byte mode = rd.ReadByte();
                        double data = rd.ReadDouble();
                        // FindData creates a record for a pair not yet listed, so loading can add
                        // entries as well as update them. Each one is announced through
                        // OnDataReceived, as a device reply would be.
                        tmp_data = FindData(module, mode);
                        tmp_data.Data = data;
                        tmp_data.Status = DataStatusType.ReadFromFile;
                        RaiseOnDataReceivedEvent(tmp_data);

                    }
                }
            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// Linear search on (Module, Mode) in which the first match wins. A miss appends a new
        /// record with status NoData, so this never returns null and the list holds one record per
        /// pair as long as nothing else adds to DataList.
        /// </summary>
        public hgData FindData(byte Module, byte Mode)
        {
            // The report thread adds the records of replies while the windows look records up
            // and add them on the UI thread: one lookup at a time keeps the list whole.
            lock (DataList)
            {
                hgData hg_data = null;
                if (DataList.Count > 0)
                {
                    for (int i = 0; i < DataList.Count; i++)
                    {
                        hgData tmp_data = DataList[i];
                        if (tmp_data.Module == Module && tmp_data.Mode == Mode)
                        {
                            hg_data = tmp_data;
                            break;
                        }

                    }
                }
                if (hg_data == null)
                {
                    hg_data = new hgData(this, Module, Mode);
                    DataList.Add(hg_data);
                }
                return hg_data;
            }
        }
        /// ////////////////////////////////////////////
        /// List Action
        public void ListRemoveAll()
        {
            // Empties the list under the same lock FindData uses.
            lock (DataList) while (DataList.Count > 0) DataList.RemoveAt(0);
        }
        /// ////////////////////////////////////////////
        /// Send
        public void SendData(byte[] Data)
        {
            // Sends a report the caller has built, unchanged. Any exception is swallowed here,
            // unlike in the other send overloads.
            try
            {
                if (Connected == true)
                {
                    if (usb != null && usb.SpecifiedDevice != null)
                    {
                        usb.SpecifiedDevice.SendData(Data);
                    }
                }
            }
            catch(Exception exp)
            {
            }
        }
        public void SendData(byte Module, byte Mode, byte Direction, UInt16 DataTotalSize, byte PacketIndex, byte[] Data)
        {
            if (Connected == true)
            {
                // Report layout: index 0 is zero, then module, mode, direction, the total payload
                // size as two bytes in machine order, the packet index, and the payload from index
                // 7. The 58 bytes after the header limit DataTotalSize to 58 in this single
                // report.
                byte[] SendData = new byte[65];
                byte[] DataSizeByte = BitConverter.GetBytes(DataTotalSize);
                SendData[0] = 0x0;
                SendData[1] = Module;
                SendData[2] = Mode;
                SendData[3] = Direction;
                SendData[4] = DataSizeByte[0];
                SendData[5] = DataSizeByte[1];
                SendData[6] = PacketIndex;

                SendData[7] = Data[0];
                SendData[8] = Data[1];
                SendData[9] = Data[2];
                SendData[10] = Data[3];
                SendData[11] = Data[4];
                SendData[12] = Data[5];
                SendData[13] = Data[6];
                SendData[14] = Data[7];
                // Bytes beyond the first 8 are copied when the total exceeds 8, starting after the
                // 8 already placed. Data must hold at least 8 bytes and at least DataTotalSize bytes.
                if (DataTotalSize > 8) Buffer.BlockCopy(Data, 8, SendData, 15, DataTotalSize - 8);

                if (usb != null && usb.SpecifiedDevice != null)
                {
                    usb.SpecifiedDevice.SendData(SendData);
                }
            }
        }
        public void SendData(byte Module, byte Mode, byte Direction, UInt16 DataTotalSize, byte PacketIndex, double Data)
        {
            if (Connected == true)
            {
                byte[] SendData = new byte[65];
                byte[] DataSizeByte = BitConverter.GetBytes(DataTotalSize);
                // The double's 8 bytes fill indexes 7 to 14 and the rest of the report stays zero,
                // whatever DataTotalSize says.
                byte[] DataDoubleByte = BitConverter.GetBytes(Data);
                SendData[0] = 0x0;
                SendData[1] = Module;
                SendData[2] = Mode;
                SendData[3] = Direction;
                SendData[4] = DataSizeByte[0];
                SendData[5] = DataSizeByte[1];
                SendData[6] = PacketIndex;
                SendData[7] = DataDoubleByte[0];
                SendData[8] = DataDoubleByte[1];
                SendData[9] = DataDoubleByte[2];
                SendData[10] = DataDoubleByte[3];
                SendData[11] = DataDoubleByte[4];
                SendData[12] = DataDoubleByte[5];
                SendData[13] = DataDoubleByte[6];
                SendData[14] = DataDoubleByte[7];
                if (usb != null && usb.SpecifiedDevice != null)
                {
                    usb.SpecifiedDevice.SendData(SendData);
                }
            }
        }
        public void SendRequest(byte Module, byte Mode)
        {
            // A read request for one 8-byte value in packet 0, with a zero payload.
            SendData(Module, Mode, READ, 8, 0, 0.0);
        }
        public void SendRequest(byte Module, byte Mode, double Data)
        {
            // The same request, but the payload carries Data, as SendRequestStartStop uses it.
            SendData(Module, Mode, READ, 8, 0, Data);
        }
        public void SendDataDouble(byte Module, byte Mode, double Data)
        {
            // Writes one double to the pair with direction WRITE.
            SendData(Module, Mode, WRITE, 8, 0, Data);
        }
        /// ////////////////////////////////////////////
        /// receive event
        public event DataReceivedEventHandler OnDataReceived;
        public event DataStartStopEventHandler OnDataStartStop;
        // received data
        public void ReceiveData(byte[] buffer)
        {
            hgData tmp_data;
            int HeaderLen = 7;
            // Payload room per report, which is 58 for a 65-byte report. The byte cast assumes
            // reports of at most 262 bytes.
            byte PackDataSize = (byte)(buffer.Length - HeaderLen);

            byte Module = buffer[1];
            byte Mode = buffer[2];
            byte Direction = buffer[3];
            UInt16 DataTotalSize = BitConverter.ToUInt16(buffer, 4);
            byte PacketIndex = buffer[6];
            // The record is looked up before the direction check, so an error reply still marks
            // it, creating it if it is new.
            tmp_data = FindData(buffer[1], buffer[2]);

            // Direction 2 marks the record Error, ignores the payload and raises no event.
            if (Direction == 2)
            {
                tmp_data.Status = DataStatusType.Error;
                return;
            }
            // Bytes still due from this packet onward. With 58-byte packets and a total of 100,
            // packet 0 leaves 100, which is more than 58, so a full 58 bytes are taken. Packet 1
            // leaves 42, so only 42 are taken and the padding after them is ignored.
            int receivedDataLen = DataTotalSize - PacketIndex * PackDataSize; // received data size in full packet

            if (receivedDataLen > PackDataSize)
            {
                tmp_data.SetDataMicom(Module, Mode, DataTotalSize, PacketIndex, PackDataSize, buffer, (byte)HeaderLen, PackDataSize);
            }
            else
            {
                tmp_data.SetDataMicom(Module, Mode, DataTotalSize, PacketIndex, PackDataSize, buffer, (byte)HeaderLen, (byte)receivedDataLen);
            }
        }
        public virtual void RaiseOnDataReceivedEvent(hgData e)
        {
            if (OnDataReceived != null)
            {
                OnDataReceived(this, e);
            }
        }
        public virtual void RaiseOnDataStartStopEvent(hgData e)
        {
            if (OnDataStartStop != null)
            {
                OnDataStartStop(this, e);
            }
        }
    }

    //// hgComm Class End ////
    //// hgData Class Start ////
    public class hgData : EventArgs
    {
        // protocol
        public byte Module;
        public byte Mode;
        /// <summary>
        /// Latest scalar value: the first 8 payload bytes of a device report read as a double, or
        /// the value set locally.
        /// </summary>
        public double Data;
        public DataStatusType Status;
        /// <summary>
        /// Reassembled payload of a multi-packet value, sized to the last total seen. SetData8Array
        /// also stores its outgoing array here.
        /// </summary>
        public byte[] LongData;
        /// <summary>
        /// Total size that LongData and Packet were last allocated for. A later transfer of the
        /// same size reuses the arrays and overwrites them in place.
        /// </summary>
        public UInt16 LongDataLen;
        /// <summary>
        /// Value last passed to SendRequestStartStop.
        /// </summary>
        public double StartStop;
        public double DataTmp;
        /// <summary>
        /// True while the record holds a multi-packet value from modules 0xE0 to 0xEF.
        /// </summary>
        public bool LongDataUsed;
        /// <summary>
        /// Owning hgComm, used for every send and event raise.
        /// </summary>
        private hgComm hgUSB;
        /// <summary>
        /// Raw bytes of the latest value. For multi-packet modules this is the 7-byte header of
        /// packet 0 followed by the whole payload; for other modules it is the received report
        /// buffer itself.
        /// </summary>
        public byte[] Packet;
        // class generator
        public hgData(hgComm p, byte module, byte mode)
        {
            hgUSB = p;
            Module = module;
            Mode = mode;
            Data = 0.0;
            LongDataLen = 0;
            Status = DataStatusType.NoData;
            LongDataUsed = false;
        }
        // recevied data
        public void SetDataMicom(byte module, byte mode, UInt16 DataTotalSize, byte PacketIndex, byte PackDataSize, byte[] buffer, byte bufferStartIndex, byte bufferLength)
        {
            // hgComm.ReceiveData calls this once per report, with bufferLength already trimmed to
            // the bytes this packet really carries. Any exception is printed to the console and
            // dropped, which leaves the record partly updated.
            try
            {
                Module = module;
                Mode = mode;
                Data = 0.0;
                if (module >= 0xE0 && module <= 0xEF)
                {

                    // Arrays are rebuilt only when the total size differs from the previous one.
                    if (DataTotalSize != LongDataLen)
                    {
                        LongData = new byte[DataTotalSize];
                        Packet = new byte[7 + DataTotalSize];
                    }
                    // Marked only once LongData exists, since windows read it as soon as this is set.
                    LongDataUsed = true;

                    LongDataLen = DataTotalSize;

                    for (int i = 0; i < bufferLength; i++)
                    {
                        // Payload lands at PacketIndex * PackDataSize, so with 58-byte packets,
                        // packet 1 fills LongData from index 58. Packets can come in any order,
                        // but one past the allocated size throws and is caught below.
                        LongData[i + PacketIndex * PackDataSize] = buffer[i + bufferStartIndex];
                    }
                    if (PacketIndex == 0)
                    {
                        // Only packet 0 sets Data, from its first 8 payload bytes. Later packets
                        // leave Data at the 0.0 set above.
                        Data = BitConverter.ToDouble(buffer, bufferStartIndex);
                    }
                    // The header is taken from the first packet, whatever its payload length.
                    if (PacketIndex == 0)
                    {
                        for (int i = 0; i < bufferStartIndex; i++)
                        {
                            Packet[i] = buffer[i];
                        }
                    }
                    for (int i = 0; i < bufferLength; i++)
                    {
                        // After the header, each packet's payload lands where it does in LongData.
                        Packet[bufferStartIndex + i + PacketIndex * PackDataSize] = buffer[i + bufferStartIndex];
                    }
                }
                else
                {
                    LongDataUsed = false;
                    // Single-report modules take Data from the first 8 payload bytes, and Packet
                    // ends up referring to the received buffer.
                    Data = BitConverter.ToDouble(buffer, bufferStartIndex);
                    Packet = new byte[buffer.Length];
                    Packet = buffer;
                }
                Status = DataStatusType.Received;
                // OnDataReceived is raised only when this packet reaches the end of the total.
                // With a total of 100, 0*58+58 waits and 1*58+42 = 100 raises. Status reads
                // Received from the first packet on.
                if (PacketIndex * PackDataSize + bufferLength >= DataTotalSize)
                {
                    RaiseEvent();
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("{0} Exception caught. -SetDataMicom()", exp);
            }
        }
        /// <summary>
        /// Routed through the owner so handlers see hgComm as the sender and this record as the
        /// argument.
        /// </summary>
        public void RaiseEvent()
        {
            hgUSB.RaiseOnDataReceivedEvent(this);
        }
        public void RaiseStartStopEvent()
        {
            hgUSB.RaiseOnDataStartStopEvent(this);
        }
        public void SendRequest()
        {
            hgUSB.SendRequest(Module, Mode);
        }
        /// <summary>
        /// Stores the value, sends it in a read request, then raises OnDataStartStop straight after
        /// sending, without waiting for a reply.
        /// </summary>
        public void SendRequestStartStop(double data)
        {
            StartStop = data;
            hgUSB.SendRequest(Module, Mode, data);
            RaiseStartStopEvent();
        }

        /// <summary>
        /// Sends one double as a WRITE and updates NeedToWriteFlash. For MAIN_EVENT mode 0x12 the
        /// first test sets the flag true and the second clears it, so modes 0x10 and 0x12 both end
        /// false.
        /// </summary>
        public void SetDataUser(double data)
        {
            Data = data;
            Status = DataStatusType.RequestSent;
            hgUSB.SendDataDouble(Module, Mode, Data);
            if (Module == hgComm.MAIN_EVENT && Mode == 0x10)
            {
                hgUSB.NeedToWriteFlash = false;
            }
            else
            {
                hgUSB.NeedToWriteFlash = true;
            }
            if (Module == hgComm.MAIN_EVENT && Mode == 0x12)
            {
                hgUSB.NeedToWriteFlash = false;
            }
            // Local writes are announced through OnDataReceived at once, except for DEBUG_MODULE
            // records.
            if (Module != hgComm.DEBUG_MODULE)
            {
                RaiseEvent();
            }
        }
        /// <summary>
        /// Same as above, except that the report carries the given total size and packet index. The
        /// payload is still only this double's 8 bytes.
        /// </summary>
        public void SetDataUser(double data, UInt16 DataTotalSize, byte PacketIndex)
        {
            Data = data;
            Status = DataStatusType.RequestSent;
            hgUSB.SendData(Module, Mode,hgComm.WRITE, DataTotalSize , PacketIndex,Data);
            if (Module == hgComm.MAIN_EVENT && Mode == 0x10)
            {
                hgUSB.NeedToWriteFlash = false;
            }
            else
            {
                hgUSB.NeedToWriteFlash = true;
            }
            if (Module == hgComm.MAIN_EVENT && Mode == 0x12)
            {
                hgUSB.NeedToWriteFlash = false;
            }
            if (Module != hgComm.DEBUG_MODULE)
            {
                RaiseEvent();
            }
        }
        /// <summary>
        /// Keeps the array in LongData and sends its first 8 bytes as one WRITE report. No event is
        /// raised.
        /// </summary>
        public void SetData8Array(byte[] data)
        {
            LongData = data;
            Status = DataStatusType.RequestSent;
            hgUSB.SendData(Module, Mode, hgComm.WRITE, 8, 0, LongData);
        }

    }
    //// hgData Class End ////
}
