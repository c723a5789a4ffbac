/*
 * Builds module 149 requests on fresh MemoryStreams headed by 149 and the command value.
 * write_149_1 has no payload, and write_149_2 carries two bytes followed by a ushort.
 */
namespace Proto
{
    using System.IO;

    public class Module_149
    {
        public Module_149()
        {
        }

        public static MemoryStream write_149_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 149);
            proto_util.writeUByte(stream, 1);
            return stream;
        }

        //交通工具
        public static MemoryStream write_149_2(byte way, byte type, ushort latticeNumber)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 149);
            proto_util.writeUByte(stream, 2);
            // way and type are single bytes and come before the ushort latticeNumber.
            proto_util.writeUByte(stream, way);
            proto_util.writeUByte(stream, type);
            proto_util.writeUShort(stream, latticeNumber);
            return stream;
        }
    }
}
