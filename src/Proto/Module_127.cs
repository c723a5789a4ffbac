/*
 * Builds module 127 request streams, each a new MemoryStream that starts with byte 127 and a
 * request id byte. Only write_127_3 carries a body, a single ulong role id; the rest are
 * header-only, and none of them share state.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_127
    {
        public Module_127()
        {

        }

		public static MemoryStream write_127_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		public static MemoryStream write_127_9()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 9);
			return _stream;
		}

		public static MemoryStream write_127_2()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		/// <summary>
		/// The roleId goes through writeULong right after the two header bytes, so the whole
		/// request is the header plus one role id.
		/// </summary>
		public static MemoryStream write_127_3(ulong roleId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeULong(_stream, roleId);
			return _stream;
		}

		public static MemoryStream write_127_13()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 13);
			return _stream;
		}

		public static MemoryStream write_127_14()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 14);
			return _stream;
		}
	}
}
