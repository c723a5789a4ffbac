/*
 * Builds module 22 messages that carry no payload. Each of the four methods creates a new
 * MemoryStream, writes 22 and its command number with writeUByte, and returns the stream, so the
 * methods differ only in the second byte. The caller owns the returned stream.
 */
using System.IO;

namespace Proto
{
    public class Module_22
    {
        public static MemoryStream write_22_1()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 22);
            proto_util.writeUByte(ms, 1);

            return ms;
        }

        public static MemoryStream write_22_3()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 22);
            proto_util.writeUByte(ms, 3);

            return ms;
        }

        public static MemoryStream write_22_4()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 22);
            proto_util.writeUByte(ms, 4);

            return ms;
        }

        public static MemoryStream write_22_7()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 22);
            proto_util.writeUByte(ms, 7);

            return ms;
        }
    }
}
