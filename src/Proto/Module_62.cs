/*
 * Builds module 62 requests as new MemoryStreams headed by byte 62 and a request id. Only
 * write_62_1 has a body: a type byte followed by a uint id.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_62
    {
        public Module_62()
        {

        }

		/// <summary>
		/// The type byte is written before the id. Both go out untagged, so this order is the whole
		/// layout.
		/// </summary>
		public static MemoryStream write_62_1(byte type, uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 62);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeUByte(_stream, type);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}

		public static MemoryStream write_62_2()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 62);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		public static MemoryStream write_62_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 62);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}
	}
}
