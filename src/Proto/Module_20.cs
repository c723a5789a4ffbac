/*
 * Builds module 20 messages: each method writes 20 and a command number with writeUByte into a new
 * MemoryStream and returns it. Only write_20_1 adds a payload, a UInt16 passed to writeUShort.
 */
using System;
using System.IO;

namespace Proto
{
    public class Module_20
    {
        public static MemoryStream write_20_1(
            UInt16 type
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 20);
            proto_util.writeUByte(ms, 1);

            proto_util.writeUShort(ms, type);
            return ms;
        }

        public static MemoryStream write_20_2()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 20);
            proto_util.writeUByte(ms, 2);

            return ms;
        }

        public static MemoryStream write_20_3()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 20);
            proto_util.writeUByte(ms, 3);

            return ms;
        }
    }
}
