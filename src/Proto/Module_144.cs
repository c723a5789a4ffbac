/*
 * Builds the header-only module 144 command 2 request on a new MemoryStream holding just 144 and
 * 2.
 */
namespace Proto
{
    using System.IO;

    public class Module_144
    {
        public Module_144()
        {
        }

        //仙缘任务
        public static MemoryStream write_144_2()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 144);
            proto_util.writeUByte(stream, 2);
            return stream;
        }
    }
}
