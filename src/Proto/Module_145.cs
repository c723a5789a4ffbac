/*
 * Builds module 145 requests on fresh MemoryStreams headed by 145 and the command value.
 * write_145_2 and write_145_4 carry a ulong id, while write_145_5 carries no payload.
 */
namespace Proto
{
    using System.IO;

    public class Module_145
    {
        public Module_145()
        {
        }

        //游戏竞猜
        public static MemoryStream write_145_2(ulong id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 145);
            proto_util.writeUByte(stream, 2);
            proto_util.writeULong(stream, id);
            return stream;
        }

        //游戏竞猜回复
        public static MemoryStream write_145_4(ulong id, bool answer)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 145);
            proto_util.writeUByte(stream, 4);
            proto_util.writeULong(stream, id);
            // After the ulong id, the bool answer is written through writeBool, making it the last
            // field of the message.
            proto_util.writeBool(stream, answer);
            return stream;
        }

        //游戏竞猜次数和可投注次数
        public static MemoryStream write_145_5()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 145);
            proto_util.writeUByte(stream, 5);
            return stream;
        }
    }
}
