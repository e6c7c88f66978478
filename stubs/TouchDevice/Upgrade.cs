// Stand-in of the controller's firmware upgrade (see Device.cs). The camera boards E5..E8 take
// their firmware on modes 0x70..0x74 and their bootloader on 0x80..0x84, the main board E0 its
// firmware on 0x80..0x84 and its bootloader on 0x90..0x94: READY, PREPARE (host version, Int32
// image length, vendor, cpu, device type), START, DATA (UInt16 frame counter + up to 56 bytes) and
// END (frame count, CRC16 of the image). Each is acknowledged on the same module and mode with
// status 0 (PREPARE at payload byte 10, the others at byte 0); END gets status 1 when the image
// received differs from the prepared length, the frame count or the CRC16 (CCITT-FALSE, as the
// tool computes it), or when a nonzero value is set on that END mode (--set E0/94=1: a flash that
// does not verify). After an accepted END the board resets: it answers nothing for a moment, and a
// firmware image then reports its version on (cam, 40) or F0/40. The version is the image's first
// four bytes (UInt32 LE), a convention of this stand-in. The version modes are read-only.
using System;
using System.Collections.Generic;
using System.IO;

namespace TouchDevice
{
    public class Upgrade : IBehaviour
    {
        public static readonly TimeSpan ResetTime = TimeSpan.FromSeconds(2);

        class Image
        {
            public int Length;
            public ushort Frames;
            public MemoryStream Data = new MemoryStream();
        }

        readonly Dictionary<int, Image> images = new Dictionary<int, Image>();
        readonly Dictionary<byte, DateTime> resetUntil = new Dictionary<byte, DateTime>();

        /// <summary>The value module of a board: E0 is F0, E5..E8 are F5..F8.</summary>
        static byte Board(byte module)
        {
            return module == 0xE0 ? (byte)0xF0 : module >= 0xE5 && module <= 0xE8 ? (byte)(module + 0x10) : module;
        }

        bool Resetting(byte board)
        {
            DateTime until;
            return resetUntil.TryGetValue(board, out until) && DateTime.Now < until;
        }

        public bool Handle(Device device, Link link, byte[] report)
        {
            byte module = report[1], mode = report[2], board = Board(module);
            lock (this)
            {
                if (Resetting(0xF0) || Resetting(board)) return true;
                if (mode == 0x40 && report[3] == 1 && (board == 0xF0 || board >= 0xF5 && board <= 0xF8))
                {
                    link.SendDouble(module, mode, 1, device[module, mode]);
                    return true;
                }
                bool main = module == 0xE0, cam = module >= 0xE5 && module <= 0xE8;
                int stage = mode & 0xF0;
                if (!(main && (stage == 0x80 || stage == 0x90) || cam && (stage == 0x70 || stage == 0x80)) || (mode & 0x0F) > 4)
                    return false;
                bool firmware = stage == (main ? 0x80 : 0x70);
                int key = module << 8 | stage;
                Image image;
                images.TryGetValue(key, out image);
                byte status = 0;
                switch (mode & 0x0F)
                {
                    case 0: // READY
                        images[key] = new Image();
                        break;
                    case 1: // PREPARE
                        if (image == null) status = 1;
                        else image.Length = BitConverter.ToInt32(report, 9);
                        byte[] prepared = new byte[16];
                        prepared[10] = status;
                        link.SendLong(module, mode, prepared);
                        return true;
                    case 2: // START
                        if (image == null) status = 1;
                        break;
                    case 3: // DATA
                        if (image == null) { status = 1; break; }
                        ushort frame = BitConverter.ToUInt16(report, 7);
                        if (frame == image.Frames)
                        {
                            image.Data.Write(report, 9, BitConverter.ToUInt16(report, 4) - 2);
                            image.Frames++;
                        }
                        break;
                    case 4: // END
                        byte[] data = image == null ? new byte[0] : image.Data.ToArray();
                        bool intact = image != null && data.Length == image.Length && data.Length >= 4
                            && BitConverter.ToUInt16(report, 7) == image.Frames && BitConverter.ToUInt16(report, 9) == Crc16(data)
                            && device[module, mode] == 0;
                        status = (byte)(intact ? 0 : 1);
                        link.SendLong(module, mode, new byte[] { status, 0, 0, 0, 0, 0, 0, 0 });
                        images.Remove(key);
                        if (intact)
                        {
                            if (firmware) device[board, 0x40] = BitConverter.ToUInt32(data, 0);
                            resetUntil[board] = DateTime.Now + ResetTime;
                        }
                        return true;
                }
                link.SendLong(module, mode, new byte[] { status, 0, 0, 0, 0, 0, 0, 0 });
                return true;
            }
        }

        /// <summary>CRC-16/CCITT-FALSE: polynomial 0x1021, initial value 0xFFFF.</summary>
        public static ushort Crc16(byte[] buf)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in buf)
            {
                crc ^= (ushort)(b << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
