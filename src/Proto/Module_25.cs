/*
 * Builds module 25 messages in a new MemoryStream per call, using writeUByte to write 25 and then
 * a command number. Commands 0 to 3 send only that header, and write_25_4 appends one byte.
 */
using System.IO;

namespace Proto
{
    public class Module_25
    {
        public static MemoryStream write_25_0()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 25);
            proto_util.writeUByte(ms, 0);

            return ms;
        }

        public static MemoryStream write_25_1()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 25);
            proto_util.writeUByte(ms, 1);

            return ms;
        }

        public static MemoryStream write_25_2()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 25);
            proto_util.writeUByte(ms, 2);

            return ms;
        }
		
		
		public static MemoryStream write_25_3()
		{
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 25);
            proto_util.writeUByte(ms, 3);

            return ms;
		
		}
		
		public static MemoryStream write_25_4(byte index)
		{
			MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 25);
            proto_util.writeUByte(ms, 4);
			// index is appended after the header as a single byte, so only values from 0 to 255
			// can be sent.
			proto_util.writeUByte(ms , index);
			return ms ;
		
		}
    }
}
