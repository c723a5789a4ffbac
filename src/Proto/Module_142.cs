/*
 * Builds module 142 requests on fresh MemoryStreams that begin with 142 and the command value.
 * write_142_4, write_142_6, write_142_7, write_142_8 and write_142_9 are header only. The
 * remaining two add small payloads in parameter order, and the methods share no state.
 */
namespace Proto
{
    using System.IO;

    public class Module_142
    {
        public Module_142()
        {
        }

        //福缘：清除CD
        public static MemoryStream write_142_2(byte id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 142);
            proto_util.writeUByte(stream, 2);
            // Here id is a byte, not a uint, and is the only payload field.
            proto_util.writeUByte(stream, id);
            return stream;
        }

        //福缘：答题触发
        public static MemoryStream write_142_4()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 142);
            proto_util.writeUByte(stream, 4);
            return stream;
        }

        //福缘：回复
        public static MemoryStream write_142_5(uint quizNo, byte answer)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 142);
            proto_util.writeUByte(stream, 5);
            // quizNo (uint) is written first and the byte answer second. answer is passed through
            // unchanged, so any 0–255 value reaches the stream.
            proto_util.writeUInt(stream, quizNo);
            proto_util.writeUByte(stream, answer);
            return stream;
        }

        //福缘：开始打骨牌
        public static MemoryStream write_142_6()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 142);
            proto_util.writeUByte(stream, 6);
            return stream;
        }

        //福缘：购买次数时候
        public static MemoryStream write_142_7()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 142);
            proto_util.writeUByte(stream, 7);
            return stream;
        }

        //福缘：获取跨服答题题库结果
        public static MemoryStream write_142_8()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 142);
            proto_util.writeUByte(stream, 8);
            return stream;
        }

        //福缘：再来一次 打骨
        public static MemoryStream write_142_9()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 142);
            proto_util.writeUByte(stream, 9);
            return stream;
        }
    }
}
