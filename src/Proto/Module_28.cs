/*
 * Builds the module 28 message: write_28_1 returns a new MemoryStream holding only the header
 * values 28 and 1 written by writeUByte.
 */
using System.IO;

namespace Proto
{
    public class Module_28
    {
        public static MemoryStream write_28_1()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 28);
            proto_util.writeUByte(ms, 1);

            return ms;
        }

       
    }
}
