/*
 * Builds module 6 requests. Each method opens a new MemoryStream, writes module byte 6 and its
 * request id, then its arguments in signature order, and returns the stream. Most bodies are task
 * and npc ids as uints, and no method keeps state.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_6
    {
        public Module_6()
        {

        }

		public static MemoryStream write_6_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		/// <summary>
		/// The taskId comes before npcId. write_6_10 sends the same two uints under id 10, and
		/// write_6_4 adds a goodsId after them.
		/// </summary>
		public static MemoryStream write_6_2(uint taskId, uint npcId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUInt(_stream, taskId);
			proto_util.writeUInt(_stream, npcId);
			return _stream;
		}

		public static MemoryStream write_6_3(uint taskId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUInt(_stream, taskId);
			return _stream;
		}

		/// <summary>
		/// The field order taskId, npcId, goodsId extends the layout of write_6_2 by one trailing
		/// uint.
		/// </summary>
		public static MemoryStream write_6_4(uint taskId, uint npcId, uint goodsId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUInt(_stream, taskId);
			proto_util.writeUInt(_stream, npcId);
			proto_util.writeUInt(_stream, goodsId);
			return _stream;
		}

		/// <summary>
		/// The body is taskType then type, two single bytes. write_6_21 has the same two-byte
		/// shape, with type first and n second.
		/// </summary>
		public static MemoryStream write_6_8(byte taskType, byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 8);
			proto_util.writeUByte(_stream, taskType);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		public static MemoryStream write_6_10(uint taskId, uint npcId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 10);
			proto_util.writeUInt(_stream, taskId);
			proto_util.writeUInt(_stream, npcId);
			return _stream;
		}

		/// <summary>
		/// The n value is a byte, so counts above 255 cannot be sent. A caller holding an int must
		/// cast it, and (byte)256 would go out as 0.
		/// </summary>
		public static MemoryStream write_6_21(byte type, byte n)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 21);
			proto_util.writeUByte(_stream, type);
			proto_util.writeUByte(_stream, n);
			return _stream;
		}

		public static MemoryStream write_6_24(uint taskId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 24);
			proto_util.writeUInt(_stream, taskId);
			return _stream;
		}

		/// <summary>
		/// The p1 value follows taskId as a second uint, and its meaning is not named here.
		/// </summary>
		public static MemoryStream write_6_26(uint taskId, uint p1)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 26);
			proto_util.writeUInt(_stream, taskId);
			proto_util.writeUInt(_stream, p1);
			return _stream;
		}

		public static MemoryStream write_6_29(uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 29);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}

		/// <summary>
		/// The id is a byte here, unlike the uint id of write_6_29, so only values 0 through 255
		/// fit.
		/// </summary>
		public static MemoryStream write_6_31(byte id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, id);
			return _stream;
		}
	}
}
