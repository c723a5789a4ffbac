/*
 * Builds module 27 messages: each method starts a new MemoryStream with 27 and a command number
 * from writeUByte, then appends its arguments. write_27_1 adds one byte, and write_27_3 writes the
 * longest payload in this group.
 */
using System;
using System.IO;

namespace Proto
{
    public class Module_27
    {
        public static MemoryStream write_27_0()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 27);
            proto_util.writeUByte(ms, 0);

            return ms;
        }
        
        public static MemoryStream write_27_1(
            Byte takeid
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 27);
            proto_util.writeUByte(ms, 1);

            // takeid is the only payload, a single byte after the header.
            proto_util.writeUByte(ms, takeid);
            return ms;
        }

        public static MemoryStream write_27_2()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 27);
            proto_util.writeUByte(ms, 2);

            return ms;
        }

        /// <summary>
        /// Sends a red packet: type 1 world, 2 family; id of a packet held, 0 for a new one paid with
        /// money (moneyType) shared into num parts, with a message.
        /// </summary>
        public static MemoryStream write_27_3(Byte type, UInt32 id, UInt32 money, UInt32 num, UInt32 moneyType, String content)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 27);
            proto_util.writeUByte(ms, 3);
            // The layout is fixed by call order: the type byte, then four UInt32 fields (id,
            // money, num, moneyType), and content last through writeString. Reordering these calls
            // changes the message layout.
            proto_util.writeUByte(ms, type);
            proto_util.writeUInt(ms, id);
            proto_util.writeUInt(ms, money);
            proto_util.writeUInt(ms, num);
            proto_util.writeUInt(ms, moneyType);
            proto_util.writeString(ms, content);
            return ms;
        }
    }
}
