using System;

namespace welmeTix
{
    /// <summary>
    /// The 65-byte report of the V2 device, the same in both directions: [0] report id 0,
    /// [1] direction (0 request, 1 write), [2] parameter id (hgSeldelioParam.ECfgApplication),
    /// [3] value size, [4..] the value, little-endian. A request carries no value; the device
    /// answers it with the same header and the stored value.
    /// </summary>
    public static class hgV2Report
    {
        public const byte Request = 0, Write = 1;

        public static byte[] Make(byte direction, byte id, byte[] value)
        {
            byte[] report = new byte[65];
            report[1] = direction;
            report[2] = id;
            report[3] = (byte)value.Length;
            value.CopyTo(report, 4);
            return report;
        }

        public static ushort ToUInt16(byte[] report) { return BitConverter.ToUInt16(report, 4); }
        public static float ToSingle(byte[] report) { return BitConverter.ToSingle(report, 4); }
        public static uint ToUInt32(byte[] report) { return BitConverter.ToUInt32(report, 4); }
        public static bool ToBoolean(byte[] report) { return report[4] != 0; }
    }
}
