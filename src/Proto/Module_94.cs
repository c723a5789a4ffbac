/*
 * Builds the single module 94 request: a new MemoryStream holding only the bytes 94 and 4.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_94
    {
        public Module_94()
        {

        }

		public static MemoryStream write_94_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 94);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}
	}
}
