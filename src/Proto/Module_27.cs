using System;
using System.IO;

namespace Proto
{
    public class Module_27
    {
        public static MemoryStream write_27_0()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 27);
            proto_util.writeUByte(ms, 0);

            return ms;
        }
        
        public static MemoryStream write_27_1(
            Byte takeid
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 27);
            proto_util.writeUByte(ms, 1);

            // takeid is sent as a single byte after the header, while commands 0 and 2 send the
            // header alone.
            proto_util.writeUByte(ms, takeid);
            return ms;
        }

        public static MemoryStream write_27_2()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 27);
            proto_util.writeUByte(ms, 2);

            return ms;
        }
    }
}
