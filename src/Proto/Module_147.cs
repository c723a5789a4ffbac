/*
 * Builds module 147 requests on fresh MemoryStreams headed by 147 and the command value, each
 * followed by a uint id. write_147_2 alone adds a trailing byte pos.
 */
namespace Proto
{
    using System.IO;

    public class Module_147
    {
        public Module_147()
        {
        }

        //通过悬赏令提交
        public static MemoryStream write_147_1(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 147);
            proto_util.writeUByte(stream, 1);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //提交悬赏令
        public static MemoryStream write_147_2(uint id, byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 147);
            proto_util.writeUByte(stream, 2);
            proto_util.writeUInt(stream, id);
            // The byte pos follows the uint id; it is the only difference from the layouts of
            // write_147_1 and write_147_3.
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //提交悬赏野外
        public static MemoryStream write_147_3(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 147);
            proto_util.writeUByte(stream, 3);
            proto_util.writeUInt(stream, id);
            return stream;
        }
    }
}
