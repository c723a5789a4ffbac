/*
 * Builds module 24 messages: each method writes 24 and a command number with writeUByte into a new
 * MemoryStream, then appends its arguments in order.
 */
using System;
using System.IO;

namespace Proto
{
    public class Module_24
    {
        public static MemoryStream write_24_1(
            UInt64 petId,
            UInt32 equipId,
            byte pos
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 24);
            proto_util.writeUByte(ms, 1);

            // The payload order is petId, equipId, pos: a 64-bit, a 32-bit and an 8-bit field, in
            // that sequence.
            proto_util.writeULong(ms, petId);
            proto_util.writeUInt(ms, equipId);
            proto_util.writeUByte(ms, pos);
            return ms;
        }

        public static MemoryStream write_24_2(
            UInt32 id
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 24);
            proto_util.writeUByte(ms, 2);

            proto_util.writeUInt(ms, id);
            return ms;
        }
    }
}
