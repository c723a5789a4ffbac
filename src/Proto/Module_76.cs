/*
 * Builds outgoing request packets for module 76. Each static method creates its own MemoryStream,
 * writes the module byte 76 and a fixed sub-id byte, then writes its parameters in declaration
 * order. Each parameter uses the proto_util writer that matches its type: byte, ushort, uint,
 * ulong, string or string list. No state is shared between calls, and the returned stream belongs
 * to the caller. The order of the write calls is the packet layout, so reordering parameters
 * changes what is sent.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_76
    {
        public Module_76()
        {

        }

		/// <summary>
		/// The header 76, 1 is followed by roleId as a ulong. write_76_5 and write_76_32 share this
		/// layout and differ only in the sub-id byte.
		/// </summary>
		public static MemoryStream write_76_1(ulong roleId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeULong(_stream, roleId);
			return _stream;
		}

		/// <summary>
		/// roleId is written before page. Swapping the two calls would put the byte page where a
		/// ulong is expected.
		/// </summary>
		public static MemoryStream write_76_2(ulong roleId, byte page)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeULong(_stream, roleId);
			proto_util.writeUByte(_stream, page);
			return _stream;
		}

		/// <summary>
		/// info is passed straight to writeString with no check here, so null or empty handling
		/// rests entirely on writeString.
		/// </summary>
		public static MemoryStream write_76_4(string info)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeString(_stream, info);
			return _stream;
		}

		public static MemoryStream write_76_5(ulong roleId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeULong(_stream, roleId);
			return _stream;
		}

		/// <summary>
		/// Three fields follow the header in this order: roleId as a ulong, id as a uint, then
		/// content as a string.
		/// </summary>
		public static MemoryStream write_76_6(ulong roleId, uint id, string content)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 6);
			proto_util.writeULong(_stream, roleId);
			proto_util.writeUInt(_stream, id);
			proto_util.writeString(_stream, content);
			return _stream;
		}

		/// <summary>
		/// write_76_7, write_76_9, write_76_14 and write_76_16 each send one uint after the header.
		/// Only the sub-id byte tells them apart.
		/// </summary>
		public static MemoryStream write_76_7(uint num)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 7);
			proto_util.writeUInt(_stream, num);
			return _stream;
		}

		public static MemoryStream write_76_8()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 8);
			return _stream;
		}

		public static MemoryStream write_76_9(uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 9);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}

		/// <summary>
		/// sex is written as a single byte right after sub-id 13.
		/// </summary>
		public static MemoryStream write_76_13(byte sex)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 13);
			proto_util.writeUByte(_stream, sex);
			return _stream;
		}

		public static MemoryStream write_76_14(uint city)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 14);
			proto_util.writeUInt(_stream, city);
			return _stream;
		}

		/// <summary>
		/// birthday is written as a raw uint with no conversion, so whatever value the caller holds
		/// is sent as is.
		/// </summary>
		public static MemoryStream write_76_16(uint birthday)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 16);
			proto_util.writeUInt(_stream, birthday);
			return _stream;
		}

		public static MemoryStream write_76_20()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 20);
			return _stream;
		}

		/// <summary>
		/// tag is a byte and page a ushort, so page can reach 65535 here, while write_76_2 limits
		/// its page to a byte.
		/// </summary>
		public static MemoryStream write_76_21(byte tag, ushort page)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 21);
			proto_util.writeUByte(_stream, tag);
			proto_util.writeUShort(_stream, page);
			return _stream;
		}

		/// <summary>
		/// content comes first, then the whole pictures list in one writeLoopString call.
		/// </summary>
		public static MemoryStream write_76_22(string content, List<string> pictures)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 22);
			proto_util.writeString(_stream, content);
			proto_util.writeLoopString(_stream, pictures);
			return _stream;
		}

		/// <summary>
		/// Sub-ids 23, 24, 29 and 36 each carry only a uint momentId, so these packets differ only
		/// in their second byte.
		/// </summary>
		public static MemoryStream write_76_23(uint momentId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 23);
			proto_util.writeUInt(_stream, momentId);
			return _stream;
		}

		public static MemoryStream write_76_24(uint momentId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 24);
			proto_util.writeUInt(_stream, momentId);
			return _stream;
		}

		/// <summary>
		/// This has the same layout as write_76_26 and write_76_31: a uint followed by a string,
		/// told apart only by sub-id 25.
		/// </summary>
		public static MemoryStream write_76_25(uint momentId, string content)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 25);
			proto_util.writeUInt(_stream, momentId);
			proto_util.writeString(_stream, content);
			return _stream;
		}

		/// <summary>
		/// rep_momentId fills the same uint slot that momentId fills in write_76_25.
		/// </summary>
		public static MemoryStream write_76_26(uint rep_momentId, string content)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 26);
			proto_util.writeUInt(_stream, rep_momentId);
			proto_util.writeString(_stream, content);
			return _stream;
		}

		public static MemoryStream write_76_27()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 27);
			return _stream;
		}

		/// <summary>
		/// Like write_76_21, this sends a ushort page, but it is preceded by a ulong roleId instead
		/// of a byte tag.
		/// </summary>
		public static MemoryStream write_76_28(ulong roleId, ushort page)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 28);
			proto_util.writeULong(_stream, roleId);
			proto_util.writeUShort(_stream, page);
			return _stream;
		}

		public static MemoryStream write_76_29(uint momentId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 29);
			proto_util.writeUInt(_stream, momentId);
			return _stream;
		}

		/// <summary>
		/// The reason byte sits between the uint momentId and the string content, and must stay
		/// there for the layout to hold.
		/// </summary>
		public static MemoryStream write_76_30(uint momentId, byte reason, string content)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 30);
			proto_util.writeUInt(_stream, momentId);
			proto_util.writeUByte(_stream, reason);
			proto_util.writeString(_stream, content);
			return _stream;
		}

		public static MemoryStream write_76_31(uint momentId, string content)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUInt(_stream, momentId);
			proto_util.writeString(_stream, content);
			return _stream;
		}

		public static MemoryStream write_76_32(ulong roleId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 32);
			proto_util.writeULong(_stream, roleId);
			return _stream;
		}

		/// <summary>
		/// page is the only argument and is written as a ushort after the bytes 76, 33.
		/// </summary>
		public static MemoryStream write_76_33(ushort page)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 33);
			proto_util.writeUShort(_stream, page);
			return _stream;
		}

		public static MemoryStream write_76_36(uint momentId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 36);
			proto_util.writeUInt(_stream, momentId);
			return _stream;
		}

		/// <summary>
		/// Here the byte comes before the uint, the reverse of write_76_30's field order, so type
		/// and momentId cannot be swapped.
		/// </summary>
		public static MemoryStream write_76_37(byte type, uint momentId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 76);
			proto_util.writeUByte(_stream, 37);
			proto_util.writeUByte(_stream, type);
			proto_util.writeUInt(_stream, momentId);
			return _stream;
		}
	}
}
