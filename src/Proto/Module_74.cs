/*
 * Builds outgoing request packets for module 74. Each static method starts a fresh MemoryStream
 * with the module byte 74 and a fixed sub-id byte. It then writes its single byte argument if it
 * has one, so every packet is two or three byte writes long.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_74
    {
        public Module_74()
        {

        }

		public static MemoryStream write_74_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		public static MemoryStream write_74_2(byte pos)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUByte(_stream, pos);
			return _stream;
		}

		public static MemoryStream write_74_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		public static MemoryStream write_74_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}

		public static MemoryStream write_74_5()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUByte(_stream, 5);
			return _stream;
		}

		/// <summary>
		/// The sub-ids here are fixed wire values that skip 6, 7 and 9. Changing one sends a
		/// different request rather than renumbering the list.
		/// </summary>
		public static MemoryStream write_74_8()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUByte(_stream, 8);
			return _stream;
		}

		/// <summary>
		/// times is a byte, so it is limited to 0..255 and written after the header. For example,
		/// times 3 gives the bytes 74, 10, 3.
		/// </summary>
		public static MemoryStream write_74_10(byte times)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUByte(_stream, 10);
			proto_util.writeUByte(_stream, times);
			return _stream;
		}
	}
}
