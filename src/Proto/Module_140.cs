/*
 * Builds the two header-only requests of module 140; each returns a new MemoryStream holding just
 * 140 and its command value, with no payload.
 */
namespace Proto
{
    using System.IO;

    public class Module_140
    {
        public Module_140()
        {
        }

        //战功领取自增奖励
        public static MemoryStream write_140_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 140);
            proto_util.writeUByte(stream, 1);
            return stream;
        }

        //战功领取自增奖励详情
        public static MemoryStream write_140_4()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 140);
            proto_util.writeUByte(stream, 4);
            return stream;
        }
    }
}
