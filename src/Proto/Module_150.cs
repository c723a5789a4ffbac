/*
 * Builds module 150 requests on fresh MemoryStreams headed by 150 and the command value, with
 * arguments appended in parameter order. write_150_5 and write_150_7 carry no payload. The id
 * parameters differ in width: write_150_2 and write_150_4 write a ushort, while write_150_6 writes
 * a byte.
 */
namespace Proto
{
    using System.IO;

    public class Module_150
    {
        public Module_150()
        {
        }

        //历炼专属附加属性

        public static MemoryStream write_150_2(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 150);
            proto_util.writeUByte(stream, 2);
            // id is a ushort written through writeUShort. write_150_4 uses the same layout under
            // command value 4.
            proto_util.writeUShort(stream, id);
            return stream;
        }

        //装备折辇专属 -地图页面

        public static MemoryStream write_150_4(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 150);
            proto_util.writeUByte(stream, 4);
            proto_util.writeUShort(stream, id);
            return stream;
        }

        //历炼缘章地图
        public static MemoryStream write_150_5()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 150);
            proto_util.writeUByte(stream, 5);
            return stream;
        }

        //历炼技能专属附加属性
        public static MemoryStream write_150_6(byte id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 150);
            proto_util.writeUByte(stream, 6);
            // Unlike write_150_2, id here is a single byte.
            proto_util.writeUByte(stream, id);
            return stream;
        }

        //领取缘章奖励
        public static MemoryStream write_150_7()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 150);
            proto_util.writeUByte(stream, 7);
            return stream;
        }

        //技能解封
        public static MemoryStream write_150_8(byte pos, uint skillId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 150);
            proto_util.writeUByte(stream, 8);
            // The byte pos comes first and the uint skillId follows.
            proto_util.writeUByte(stream, pos);
            proto_util.writeUInt(stream, skillId);
            return stream;
        }
    }
}
