/*
 * Builds the two argument-free module 75 requests, sub-ids 3 and 4. Each is a new MemoryStream
 * holding just the module byte 75 and the sub-id byte.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_75
    {
        public Module_75()
        {

        }

		public static MemoryStream write_75_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 75);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		public static MemoryStream write_75_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 75);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}
	}
}
