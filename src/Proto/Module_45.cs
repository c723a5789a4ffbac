/*
 * Builds module 45 requests as fresh MemoryStreams headed by byte 45 and a request id. Requests 3,
 * 5 and 34 are header-only, while the others append their arguments in signature order.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_45
    {
        public Module_45()
        {

        }

		public static MemoryStream write_45_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 45);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		public static MemoryStream write_45_5()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 45);
			proto_util.writeUByte(_stream, 5);
			return _stream;
		}

		public static MemoryStream write_45_6(uint amount)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 45);
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUInt(_stream, amount);
			return _stream;
		}

		/// <summary>
		/// The p0 string goes first, then the p1 uint. The names give no hint of meaning, so
		/// callers must match the arguments by position.
		/// </summary>
		public static MemoryStream write_45_30(string p0, uint p1)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 45);
			proto_util.writeUByte(_stream, 30);
			proto_util.writeString(_stream, p0);
			proto_util.writeUInt(_stream, p1);
			return _stream;
		}

		/// <summary>
		/// The whole string list goes to writeLoopString, which decides how its length and entries
		/// follow the header.
		/// </summary>
		public static MemoryStream write_45_31(List<string> list)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 45);
			proto_util.writeUByte(_stream, 31);
			proto_util.writeLoopString(_stream, list);
			return _stream;
		}

		public static MemoryStream write_45_34()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 45);
			proto_util.writeUByte(_stream, 34);
			return _stream;
		}
	}
}
