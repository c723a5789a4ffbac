/*
 * Builds module 146 requests on fresh MemoryStreams headed by 146 and the command value.
 * write_146_1 has no payload. write_146_2 and write_146_3 share one layout of a single uint after
 * the header and differ only in the command value.
 */
namespace Proto
{
    using System.IO;

    public class Module_146
    {
        public Module_146()
        {
        }

        //星座任务信息
        public static MemoryStream write_146_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 146);
            proto_util.writeUByte(stream, 1);
            return stream;
        }

        //提交任务
        public static MemoryStream write_146_2(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 146);
            proto_util.writeUByte(stream, 2);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //星挂遁
        public static MemoryStream write_146_3(uint starId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 146);
            proto_util.writeUByte(stream, 3);
            proto_util.writeUInt(stream, starId);
            return stream;
        }
    }
}
