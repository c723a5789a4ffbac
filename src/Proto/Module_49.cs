/*
 * Builds outgoing messages as byte streams. Each static method creates a new MemoryStream, writes
 * the byte 49, then writes the number after the underscore in its own name, then writes its
 * parameters in declaration order through proto_util. It then returns the stream to the caller.
 * The methods share no state and need no particular call order, so every call yields an
 * independent stream that the caller owns. Methods without parameters produce a stream holding
 * only those two leading bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
namespace Proto
{
    public class Module_49
    {
        public Module_49()
        {
        }
        public static System.IO.MemoryStream write_49_1()
        {
            // This is a header-only message: write_49_3, 6, 9, 16, 23, 24, 28 and 29 build the
            // same two-byte shape and differ only in the second byte.
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 1);
            return stream;
        }
        /// <summary>
        /// The uint mapId follows the two header bytes. write_49_11 uses the identical layout and
        /// is told apart only by its second byte, 11.
        /// </summary>
        public static System.IO.MemoryStream write_49_2(uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 2);
            proto_util.writeUInt(stream, mapId);
            return stream;
        }
        public static System.IO.MemoryStream write_49_3()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 3);
            return stream;
        }
        /// <summary>
        /// mapId comes first, then the confirm byte. Reversing the two writes would change the byte
        /// layout the receiver sees.
        /// </summary>
        public static System.IO.MemoryStream write_49_5(uint mapId, byte confirm)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 5);
            proto_util.writeUInt(stream, mapId);
            proto_util.writeUByte(stream, confirm);
            return stream;
        }
        public static System.IO.MemoryStream write_49_6()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 6);
            return stream;
        }
        /// <summary>
        /// The team dungeons' attempts left (49_9, chosen: see TeamDungeonTimesLeftMsg_49_9).
        /// </summary>
        public static System.IO.MemoryStream write_49_9()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 9);
            return stream;
        }
        public static System.IO.MemoryStream write_49_11(uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 11);
            proto_util.writeUInt(stream, mapId);
            return stream;
        }
        /// <summary>
        /// roleId is 64-bit, so it goes through writeULong rather than writeUInt.
        /// </summary>
        public static System.IO.MemoryStream write_49_15(System.UInt64 roleId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 15);
            proto_util.writeULong(stream, roleId);
            return stream;
        }
        public static System.IO.MemoryStream write_49_16()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 16);
            return stream;
        }
        /// <summary>
        /// The payload is a single result byte written after the header.
        /// </summary>
        public static System.IO.MemoryStream write_49_20(byte result)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 20);
            proto_util.writeUByte(stream, result);
            return stream;
        }
        public static System.IO.MemoryStream write_49_21(List<PMemberDamage> list)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 21);
            // Serializing the list is left entirely to PMemberDamage.writeLoop, so how the entry
            // count and each entry are laid out is defined there, not here.
            PMemberDamage.writeLoop(stream, list);
            return stream;
        }
        /// <summary>
        /// mapId precedes npcId. Both are uints, so passing them swapped compiles and silently
        /// swaps them in the stream.
        /// </summary>
        public static System.IO.MemoryStream write_49_22(uint mapId, uint npcId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 22);
            proto_util.writeUInt(stream, mapId);
            proto_util.writeUInt(stream, npcId);
            return stream;
        }
        public static System.IO.MemoryStream write_49_23()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 23);
            return stream;
        }
        public static System.IO.MemoryStream write_49_24()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 24);
            return stream;
        }
        public static System.IO.MemoryStream write_49_28()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 28);
            return stream;
        }
        public static System.IO.MemoryStream write_49_29()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 49);
            proto_util.writeUByte(stream, 29);
            return stream;
        }
    }
}
