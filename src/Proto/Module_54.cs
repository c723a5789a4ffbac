/*
 * Builds byte-54 messages: each static method writes 54, the number from its name, and its
 * arguments in order into a new MemoryStream for the caller.
 */
using System.IO;
using PCustomDataType;
namespace Proto
{
    public class Module_54
    {
        public Module_54()
        {
        }
        public static System.IO.MemoryStream write_54_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 54);
            proto_util.writeUByte(stream, 1);
            return stream;
        }
        /// <summary>
        /// Six fields are written in order: type, id, moneyType, money, num, then content. money is
        /// a uint, while num is only a byte.
        /// </summary>
        public static System.IO.MemoryStream write_54_2(byte type,uint id,byte moneyType,uint money,byte num,string content)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 54);
            proto_util.writeUByte(stream, 2);
            proto_util.writeUByte(stream, type);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, moneyType);
            proto_util.writeUInt(stream, money);
            proto_util.writeUByte(stream, num);
            proto_util.writeString(stream, content);
            return stream;
        }
        /// <summary>
        /// write_54_4 and write_54_5 share the single-uint layout and differ only in the second
        /// byte.
        /// </summary>
        public static System.IO.MemoryStream write_54_4(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 54);
            proto_util.writeUByte(stream, 4);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        public static System.IO.MemoryStream write_54_5(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 54);
            proto_util.writeUByte(stream, 5);
            proto_util.writeUInt(stream, id);
            return stream;
        }
    }
}
