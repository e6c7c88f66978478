// Stand-in of the V2 touch controller (vendor 4292, product 33941), beside Device.cs. The V2 tool
// speaks its own 65-byte report: [1] direction (0 request, 1 write), [2] parameter id, [3] value
// size, [4..] the value, little-endian. This keeps the V2 parameter table as raw value bytes per
// id: a write is stored, a request is answered with the same header and the stored value.
using System;
using System.Collections.Generic;

namespace TouchDevice
{
    public class V2Device : IBehaviour
    {
        public readonly Dictionary<byte, byte[]> Values = new Dictionary<byte, byte[]>();

        public bool Handle(Device device, Link link, byte[] report)
        {
            if (device.ProductId != 33941) return false;
            byte direction = report[1], id = report[2];
            lock (Values)
            {
                if (direction == 1)
                {
                    byte[] value = new byte[report[3]];
                    Array.Copy(report, 4, value, 0, value.Length);
                    Values[id] = value;
                    return true;
                }
                byte[] stored;
                if (!Values.TryGetValue(id, out stored)) stored = new byte[4];
                byte[] reply = new byte[65];
                reply[1] = direction;
                reply[2] = id;
                reply[3] = (byte)stored.Length;
                stored.CopyTo(reply, 4);
                link.Send(reply);
            }
            return true;
        }
    }
}
