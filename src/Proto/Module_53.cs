/*
 * Builds byte-53 messages. Each static method writes 53 and the number from its own name into a
 * fresh MemoryStream, appends any parameters in order, and returns that stream to the caller. The
 * methods are independent of each other.
 */
using System.IO;
using PCustomDataType;
namespace Proto
{
    public class Module_53
    {
        public Module_53()
        {
        }
        /// <summary>
        /// The second byte here is 0, the lowest command number in this class.
        /// </summary>
        public static System.IO.MemoryStream write_53_0()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 0);
            return stream;
        }
        public static System.IO.MemoryStream write_53_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 1);
            return stream;
        }
        /// <summary>
        /// id is a ushort in write_53_3 but a uint in write_53_6 and write_53_7, so the three are
        /// written with different proto_util calls.
        /// </summary>
        public static System.IO.MemoryStream write_53_3(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 3);
            proto_util.writeUShort(stream, id);
            return stream;
        }
        public static System.IO.MemoryStream write_53_4()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 4);
            return stream;
        }
        public static System.IO.MemoryStream write_53_5()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 5);
            return stream;
        }
        public static System.IO.MemoryStream write_53_6(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 6);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        /// <summary>
        /// isMultiples is a byte that sits between the uint id and the ushort count.
        /// </summary>
        public static System.IO.MemoryStream write_53_7(uint id,byte isMultiples,ushort count)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 7);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, isMultiples);
            proto_util.writeUShort(stream, count);
            return stream;
        }
        public static System.IO.MemoryStream write_53_8()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, 8);
            return stream;
        }
    }
}
