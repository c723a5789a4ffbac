/*
 * Produces outgoing message streams for the byte-50 family. Each static method allocates a fresh
 * MemoryStream, writes 50 and the number from its own name, then writes its arguments in order
 * with the proto_util writer for each type. Nothing is cached or shared between calls, so the
 * caller owns every returned stream and can build messages in any order.
 */
using System;
using System.IO;
using PCustomDataType;
namespace Proto
{
    public class Module_50
    {
        public Module_50()
        {
        }
        /// <summary>
        /// mapId is the whole payload. write_50_15 emits the same layout under second byte 15.
        /// </summary>
        public static System.IO.MemoryStream write_50_1(uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 1);
            proto_util.writeUInt(stream, mapId);
            return stream;
        }
        public static System.IO.MemoryStream write_50_3()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 3);
            return stream;
        }
        /// <summary>
        /// The channel byte precedes the 64-bit roleId, which goes through writeULong.
        /// </summary>
        public static System.IO.MemoryStream write_50_4(byte channel,System.UInt64 roleId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 4);
            proto_util.writeUByte(stream, channel);
            proto_util.writeULong(stream, roleId);
            return stream;
        }
        /// <summary>
        /// teamId then mapId, both uints. Swapping the arguments compiles and silently swaps them
        /// in the stream.
        /// </summary>
        public static System.IO.MemoryStream write_50_5(uint teamId,uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 5);
            proto_util.writeUInt(stream, teamId);
            proto_util.writeUInt(stream, mapId);
            return stream;
        }
        /// <summary>
        /// write_50_6 and write_50_16 both carry just a teamId and differ only in the second byte.
        /// </summary>
        public static System.IO.MemoryStream write_50_6(uint teamId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 6);
            proto_util.writeUInt(stream, teamId);
            return stream;
        }
        /// <summary>
        /// The agree flag goes through writeBool, unlike write_50_34, whose isAgree is a byte
        /// written with writeUByte.
        /// </summary>
        public static System.IO.MemoryStream write_50_7(ulong roleId,bool agree)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 7);
            proto_util.writeULong(stream, roleId);
            proto_util.writeBool(stream, agree);
            return stream;
        }
        /// <summary>
        /// This message is header only, as are write_50_3, 9, 13, 21, 24 through 27, and 33; only
        /// their second bytes differ.
        /// </summary>
        public static System.IO.MemoryStream write_50_8()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 8);
            return stream;
        }
        public static System.IO.MemoryStream write_50_9()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 9);
            return stream;
        }
        /// <summary>
        /// roleId is declared ulong here and System.UInt64 elsewhere. Both name the same type, so
        /// the layout matches write_50_32.
        /// </summary>
        public static System.IO.MemoryStream write_50_10(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 10);
            proto_util.writeULong(stream, roleId);
            return stream;
        }
        /// <summary>
        /// minLvl and maxLvl are written unchanged, min first, with nothing here reordering or
        /// clamping them.
        /// </summary>
        public static System.IO.MemoryStream write_50_11(uint mapId,ushort minLvl,ushort maxLvl)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 11);
            proto_util.writeUInt(stream, mapId);
            proto_util.writeUShort(stream, minLvl);
            proto_util.writeUShort(stream, maxLvl);
            return stream;
        }
        /// <summary>
        /// The payload is one bool after the header.
        /// </summary>
        public static System.IO.MemoryStream write_50_12(bool autoJoin)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 12);
            proto_util.writeBool(stream, autoJoin);
            return stream;
        }
        public static System.IO.MemoryStream write_50_13()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 13);
            return stream;
        }
        public static System.IO.MemoryStream write_50_14(byte type)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, type);
            return stream;
        }
        public static System.IO.MemoryStream write_50_15(uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 15);
            proto_util.writeUInt(stream, mapId);
            return stream;
        }
        public static System.IO.MemoryStream write_50_16(uint teamId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 16);
            proto_util.writeUInt(stream, teamId);
            return stream;
        }
        public static System.IO.MemoryStream write_50_21()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 21);
            return stream;
        }
        /// <summary>
        /// The uint teamId is written before the 64-bit roleId.
        /// </summary>
        public static System.IO.MemoryStream write_50_22(uint teamId,System.UInt64 roleId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 22);
            proto_util.writeUInt(stream, teamId);
            proto_util.writeULong(stream, roleId);
            return stream;
        }
        public static System.IO.MemoryStream write_50_24()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 24);
            return stream;
        }
        public static System.IO.MemoryStream write_50_25()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 25);
            return stream;
        }
        public static System.IO.MemoryStream write_50_26()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 26);
            return stream;
        }
        public static System.IO.MemoryStream write_50_27()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 27);
            return stream;
        }
        /// <summary>
        /// opt is a single byte.
        /// </summary>
        public static System.IO.MemoryStream write_50_30(byte opt)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 30);
            proto_util.writeUByte(stream, opt);
            return stream;
        }
        public static System.IO.MemoryStream write_50_32(UInt64 roleId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 32);
			proto_util.writeULong( stream, roleId );
            return stream;
        }
        public static System.IO.MemoryStream write_50_33()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 33);
            return stream;
        }
        /// <summary>
        /// isAgree is written before applyId, and both are passed through as given.
        /// </summary>
        public static System.IO.MemoryStream write_50_34(byte isAgree, UInt64 applyId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 50);
            proto_util.writeUByte(stream, 34);
            proto_util.writeUByte(stream, isAgree);
            proto_util.writeULong(stream, applyId);
            return stream;
        }
    }
}
