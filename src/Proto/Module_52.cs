/*
 * Serializes byte-52 messages. Each static method creates a MemoryStream and writes 52 and the
 * number from its name. It then writes its parameters in signature order with the matching
 * proto_util writer and returns the stream. No state passes between calls.
 */
using System;
using System.IO;
using PCustomDataType;
namespace Proto
{
    public class Module_52
    {
        public Module_52()
        {
        }
        /// <summary>
        /// Five fields are written in order: the 64-bit roleId, useGoods as a bool, the type byte,
        /// the uint num, and the words string last.
        /// </summary>
        public static System.IO.MemoryStream write_52_3(System.UInt64 roleId,bool useGoods,byte type,uint num,string words)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 52);
            proto_util.writeUByte(stream, 3);
            proto_util.writeULong(stream, roleId);
            proto_util.writeBool(stream, useGoods);
            proto_util.writeUByte(stream, type);
            proto_util.writeUInt(stream, num);
            proto_util.writeString(stream, words);
            return stream;
        }
        public static System.IO.MemoryStream write_52_4(System.UInt64 roleId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 52);
            proto_util.writeUByte(stream, 4);
            proto_util.writeULong(stream, roleId);
            return stream;
        }
        public static System.IO.MemoryStream write_52_6(byte type)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 52);
            proto_util.writeUByte(stream, 6);
            proto_util.writeUByte(stream, type);
            return stream;
        }
        public static System.IO.MemoryStream write_52_7()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 52);
            proto_util.writeUByte(stream, 7);
            return stream;
        }
        public static System.IO.MemoryStream write_52_8()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 52);
            proto_util.writeUByte(stream, 8);
            return stream;
        }
        /// <summary>
        /// effectId precedes goodsId; both are uints.
        /// </summary>
        public static System.IO.MemoryStream write_52_10(uint effectId,uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 52);
            proto_util.writeUByte(stream, 10);
            proto_util.writeUInt(stream, effectId);
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }
        /// <summary>
        /// type then page, both bytes, so page ranges from 0 to 255.
        /// </summary>
        public static System.IO.MemoryStream write_52_11(byte type,byte page)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 52);
            proto_util.writeUByte(stream, 11);
            proto_util.writeUByte(stream, type);
            proto_util.writeUByte(stream, page);
            return stream;
        }
    }
}
