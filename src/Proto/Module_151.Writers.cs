/*
 * Builds module 151 requests on fresh MemoryStreams headed by 151 and the command value.
 * write_151_1, write_151_2, write_151_4 and write_151_5 carry no payload. write_151_3 adds a byte
 * mode and write_151_7 adds a ulong roleId. The methods share no state, so each call yields an
 * independent stream.
 */
namespace Proto
{
    using System.IO;

    public class Module_151
    {
        public Module_151()
        {
        }

        //江湖-规则信息
        public static MemoryStream write_151_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 151);
            proto_util.writeUByte(stream, 1);
            return stream;
        }

        //更改规则
        public static MemoryStream write_151_2()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 151);
            proto_util.writeUByte(stream, 2);
            return stream;
        }

        //江湖-规则配置
        public static MemoryStream write_151_3(byte mode)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 151);
            proto_util.writeUByte(stream, 3);
            // mode is a byte and is written unchanged, so any 0–255 value the caller passes is
            // sent.
            proto_util.writeUByte(stream, mode);
            return stream;
        }

        //江湖-地图信息
        public static MemoryStream write_151_4()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 151);
            proto_util.writeUByte(stream, 4);
            return stream;
        }

        //未命中
        public static MemoryStream write_151_5()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 151);
            proto_util.writeUByte(stream, 5);
            return stream;
        }

        //切磋
        public static MemoryStream write_151_7(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 151);
            proto_util.writeUByte(stream, 7);
            // roleId is written as a ulong through writeULong and is the only payload field.
            proto_util.writeULong(stream, roleId);
            return stream;
        }
    }
}
