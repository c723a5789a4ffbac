/*
 * Builds module 128 requests. write_128_1 sends only the header bytes 128 and 1, while write_128_2
 * appends a single id byte after the header bytes 128 and 2.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_128
    {
        public Module_128()
        {

        }

		public static MemoryStream write_128_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 128);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		public static MemoryStream write_128_2(byte id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 128);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUByte(_stream, id);
			return _stream;
		}
	}
}
