/*
 * Builds module 68 requests, each a new MemoryStream headed by module byte 68 and a request id,
 * followed by any arguments in signature order. Requests 1, 3, 4 and 6 are header-only. No method
 * keeps state, and each returned stream belongs to its caller.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_68
    {
        public Module_68()
        {

        }

		public static MemoryStream write_68_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		/// <summary>
		/// The oneKey value goes out as a full byte after the uint forageId, not through writeBool,
		/// so any value from 0 to 255 is sent as given.
		/// </summary>
		public static MemoryStream write_68_2(uint forageId, byte oneKey)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUInt(_stream, forageId);
			proto_util.writeUByte(_stream, oneKey);
			return _stream;
		}

		public static MemoryStream write_68_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		public static MemoryStream write_68_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}

		/// <summary>
		/// The body is mountId alone, as a uint. The same mountId also leads the bodies of
		/// write_68_10 and write_68_11.
		/// </summary>
		public static MemoryStream write_68_5(uint mountId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeUInt(_stream, mountId);
			return _stream;
		}

		public static MemoryStream write_68_6()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 6);
			return _stream;
		}

		public static MemoryStream write_68_9(byte opt)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 9);
			proto_util.writeUByte(_stream, opt);
			return _stream;
		}

		/// <summary>
		/// write_68_10 and write_68_11 send identical bodies, mountId then id, both uints; only the
		/// id byte, 10 or 11, tells them apart.
		/// </summary>
		public static MemoryStream write_68_10(uint mountId, uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 10);
			proto_util.writeUInt(_stream, mountId);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}

		public static MemoryStream write_68_11(uint mountId, uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 68);
			proto_util.writeUByte(_stream, 11);
			proto_util.writeUInt(_stream, mountId);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}
	}
}
