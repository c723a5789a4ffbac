/*
 * Builds outgoing request packets for module 70. Every static method allocates a new MemoryStream
 * and writes the module byte 70, then its own sub-id byte, then any argument. It returns the
 * stream for the caller to send or dispose.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_70
    {
        public Module_70()
        {

        }

		public static MemoryStream write_70_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 70);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		public static MemoryStream write_70_2()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 70);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		/// <summary>
		/// The packet is exactly three byte writes: 70, 3, then pos.
		/// </summary>
		public static MemoryStream write_70_3(byte pos)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 70);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUByte(_stream, pos);
			return _stream;
		}

		public static MemoryStream write_70_4(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 70);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}
	}
}
