/*
 * Builds outgoing messages of the byte-51 family. Each static method writes 51, then the number
 * from its own name, then its arguments in declaration order into a new MemoryStream, which it
 * returns to the caller. The methods are independent, keep no state, and have no required call
 * order.
 */
using System.IO;
using PCustomDataType;
namespace Proto
{
    public class Module_51
    {
        public Module_51()
        {
        }
        public static System.IO.MemoryStream write_51_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 1);
            return stream;
        }
        /// <summary>
        /// autoBuy is sent as a bool here, whereas write_51_12 sends its isAutoBuy flag as a byte.
        /// </summary>
        public static System.IO.MemoryStream write_51_2(bool autoBuy)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 2);
            proto_util.writeBool(stream, autoBuy);
            return stream;
        }
        public static System.IO.MemoryStream write_51_3()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 3);
            return stream;
        }
        public static System.IO.MemoryStream write_51_4()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 4);
            return stream;
        }
        /// <summary>
        /// write_51_9 and write_51_13 carry only a wingId and differ in their second byte.
        /// </summary>
        public static System.IO.MemoryStream write_51_9(uint wingId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 9);
            proto_util.writeUInt(stream, wingId);
            return stream;
        }
        /// <summary>
        /// write_51_10 and write_51_11 both send wingId then id. Both are uints, so callers must
        /// keep the argument order.
        /// </summary>
        public static System.IO.MemoryStream write_51_10(uint wingId,uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 10);
            proto_util.writeUInt(stream, wingId);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        public static System.IO.MemoryStream write_51_11(uint wingId,uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 11);
            proto_util.writeUInt(stream, wingId);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        /// <summary>
        /// Four single bytes are written in fixed order: grade, pos, isBestForge, isAutoBuy. The
        /// two flags are bytes, not bools.
        /// </summary>
        public static System.IO.MemoryStream write_51_12(byte grade,byte pos,byte isBestForge, byte isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 12);
            proto_util.writeUByte(stream, grade);
            proto_util.writeUByte(stream, pos);
            proto_util.writeUByte(stream, isBestForge);
            proto_util.writeUByte(stream, isAutoBuy);
            return stream;
        }
        public static System.IO.MemoryStream write_51_13(uint wingId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 13);
            proto_util.writeUInt(stream, wingId);
            return stream;
        }
        public static System.IO.MemoryStream write_51_14()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 51);
            proto_util.writeUByte(stream, 14);
            return stream;
        }
    }
}
