/*
 * Builds outgoing messages for module 19. Each static method creates a new MemoryStream, writes
 * the module number 19 and then its own command number through proto_util.writeUByte, appends any
 * arguments in parameter order, and returns the stream. Methods share no state and can be called
 * in any order, and the caller owns each returned stream. The methods differ only in the command
 * byte and the payload that follows it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class Module_19
    {
        /// <summary>
        /// A header-only message: the stream holds just the two writeUByte values and no payload.
        /// </summary>
        public static MemoryStream write_19_0()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 0);

            return ms;
        }

        public static MemoryStream write_19_1()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 1);

            return ms;
        }

        public static MemoryStream write_19_3()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 3);

            return ms;
        }

        public static MemoryStream write_19_5(
            byte result
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 5);

            // The result byte is appended after the header unchanged. For example, write_19_5(2)
            // produces the writeUByte output for 19, then 5, then 2.
            proto_util.writeUByte(ms, result);
            return ms;
        }
		
		public static MemoryStream write_19_8()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 8);

            return ms;
        }
		
        public static MemoryStream write_19_10(
            UInt64 id,
            UInt16 pos
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 10);

            // Order matters here: the 64-bit id is written before the 16-bit pos. Swapping these
            // two calls changes the layout of every message of this kind.
            proto_util.writeULong(ms, id);
            proto_util.writeUShort(ms, pos);
            return ms;
        }

        public static MemoryStream write_19_12(
            List<UInt16> pos
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 12);

            // The whole list is handed to writeLoopUShort in one call, so how the count and an
            // empty list are encoded is decided by that helper.
            proto_util.writeLoopUShort(ms, pos);
            return ms;
        }

        public static MemoryStream write_19_13(
            UInt16 page
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 13);

            // write_19_13 and write_19_14 both carry a single UInt16 page field and differ only in
            // their command byte.
            proto_util.writeUShort(ms, page);
            return ms;
        }

        public static MemoryStream write_19_14(
            UInt16 page
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 14);

            proto_util.writeUShort(ms, page);
            return ms;
        }

        public static MemoryStream write_19_15()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 19);
            proto_util.writeUByte(ms, 15);

            return ms;
        }
    }
}
