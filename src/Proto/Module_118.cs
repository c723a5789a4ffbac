/*
 * Builds outgoing module 118 requests. Each static method allocates a fresh MemoryStream, writes
 * module byte 118, then its request id byte, then any arguments, and returns the stream to the
 * caller. The methods share no state, so they can be called in any order.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_118
    {
        public Module_118()
        {

        }

		public static MemoryStream write_118_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 118);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		/// <summary>
		/// The id and num values go out as single bytes ahead of p2. Fields carry no tags, so this
		/// order is the whole layout.
		/// </summary>
		public static MemoryStream write_118_2(byte id, byte num, uint p2)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 118);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUByte(_stream, id);
			proto_util.writeUByte(_stream, num);
			proto_util.writeUInt(_stream, p2);
			return _stream;
		}

		public static MemoryStream write_118_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 118);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		public static MemoryStream write_118_4(byte moneyType)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 118);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, moneyType);
			return _stream;
		}
	}
}
