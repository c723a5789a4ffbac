/*
 * Builds every outgoing module 31 request as its own MemoryStream. Each method writes module byte
 * 31, then its request id, then its parameters in signature order, and returns the stream for the
 * caller to send. No method reads or keeps state, so calls may come in any order and each stream
 * belongs to its caller alone. The ids are not contiguous; gaps such as 14, 16, 18 and 19 simply
 * have no writer here. Strings, bools and lists go through proto_util or the PKeyValue writer,
 * which decide their encoding.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_31
    {
        public Module_31()
        {

        }

		/// <summary>
		/// The three fields go out in order: the name string, the icon as a uint, then the
		/// announcement string. There are no tags or field ids, so swapping name and announcement
		/// would still compile and encode, but would send the wrong values.
		/// </summary>
		public static MemoryStream write_31_1(string name, uint icon, string announcement)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeString(_stream, name);
			proto_util.writeUInt(_stream, icon);
			proto_util.writeString(_stream, announcement);
			return _stream;
		}

		public static MemoryStream write_31_2()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		/// <summary>
		/// The operation and pos values are bytes on either side of the ulong roleId. A caller
		/// holding an int must cast it, and (byte)300 would go out as 44, so keeping values in
		/// range is the caller's job.
		/// </summary>
		public static MemoryStream write_31_3(byte operation, ulong roleId, byte pos)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUByte(_stream, operation);
			proto_util.writeULong(_stream, roleId);
			proto_util.writeUByte(_stream, pos);
			return _stream;
		}

		public static MemoryStream write_31_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}

		/// <summary>
		/// Sends only the announcement string, whereas write_31_1 sends the same kind of text
		/// together with a name and an icon.
		/// </summary>
		public static MemoryStream write_31_5(string announcement)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeString(_stream, announcement);
			return _stream;
		}

		/// <summary>
		/// write_31_6, write_31_11 and write_31_20 all send a single guildId uint and differ only
		/// in their request id byte, so that id is what tells them apart.
		/// </summary>
		public static MemoryStream write_31_6(uint guildId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUInt(_stream, guildId);
			return _stream;
		}

		/// <summary>
		/// The nextPage value follows guildId as a single byte, so paging is limited to values 0
		/// through 255.
		/// </summary>
		public static MemoryStream write_31_7(uint guildId, byte nextPage)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 7);
			proto_util.writeUInt(_stream, guildId);
			proto_util.writeUByte(_stream, nextPage);
			return _stream;
		}

		/// <summary>
		/// The page value is a ushort, wider than the byte nextPage used by write_31_7, write_31_15
		/// and write_31_53. The mask value follows it as a bool through writeBool.
		/// </summary>
		public static MemoryStream write_31_8(ushort page, bool mask)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 8);
			proto_util.writeUShort(_stream, page);
			proto_util.writeBool(_stream, mask);
			return _stream;
		}

		/// <summary>
		/// write_31_9 and write_31_10 each send one string, a guild name or an owner name,
		/// distinguished only by request id 9 or 10.
		/// </summary>
		public static MemoryStream write_31_9(string guildName)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 9);
			proto_util.writeString(_stream, guildName);
			return _stream;
		}

		public static MemoryStream write_31_10(string ownerName)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 10);
			proto_util.writeString(_stream, ownerName);
			return _stream;
		}

		public static MemoryStream write_31_11(uint guildId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 11);
			proto_util.writeUInt(_stream, guildId);
			return _stream;
		}

		public static MemoryStream write_31_12()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 12);
			return _stream;
		}

		/// <summary>
		/// The header comes first, then the ulong roleId, then result through writeBool. No other
		/// module 31 request pairs a role id with a bool.
		/// </summary>
		public static MemoryStream write_31_13(ulong roleId, bool result)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 13);
			proto_util.writeULong(_stream, roleId);
			proto_util.writeBool(_stream, result);
			return _stream;
		}

		/// <summary>
		/// The nextPage byte is the only field here; unlike write_31_7, no guildId precedes it.
		/// </summary>
		public static MemoryStream write_31_15(byte nextPage)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 15);
			proto_util.writeUByte(_stream, nextPage);
			return _stream;
		}

		/// <summary>
		/// Both levelLimit and autoAccept are single bytes, so a level limit above 255 cannot be
		/// expressed. write_31_74 sends the same autoAccept byte, but after a uint needFight
		/// instead.
		/// </summary>
		public static MemoryStream write_31_17(byte levelLimit, byte autoAccept)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 17);
			proto_util.writeUByte(_stream, levelLimit);
			proto_util.writeUByte(_stream, autoAccept);
			return _stream;
		}

		public static MemoryStream write_31_20(uint guildId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 20);
			proto_util.writeUInt(_stream, guildId);
			return _stream;
		}

		public static MemoryStream write_31_21()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 21);
			return _stream;
		}

		public static MemoryStream write_31_22()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 22);
			return _stream;
		}

		public static MemoryStream write_31_30()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 30);
			return _stream;
		}

		public static MemoryStream write_31_36()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 36);
			return _stream;
		}

		/// <summary>
		/// The skillId is written as a uint, while requests 36 and 38 around it carry no body.
		/// </summary>
		public static MemoryStream write_31_37(uint skillId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 37);
			proto_util.writeUInt(_stream, skillId);
			return _stream;
		}

		public static MemoryStream write_31_38()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 38);
			return _stream;
		}

		/// <summary>
		/// The applyIds list is handed whole to writeLoopUInt, which decides how the count and each
		/// uint are laid out after the header.
		/// </summary>
		public static MemoryStream write_31_44(List<uint> applyIds)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 44);
			proto_util.writeLoopUInt(_stream, applyIds);
			return _stream;
		}

		public static MemoryStream write_31_45()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 45);
			return _stream;
		}

		public static MemoryStream write_31_49()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 49);
			return _stream;
		}

		/// <summary>
		/// The guild storage's info (GuildMode.GetDepotInfo), answered by GuildStorageInfoMsg_31_51;
		/// no request came with the first commit: no body, chosen.
		/// </summary>
		public static MemoryStream write_31_51()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 51);
			return _stream;
		}

		/// <summary>
		/// The kvs list goes out through PKeyValue.writeLoop, the same list writer write_31_55
		/// uses. The two requests therefore share a body layout and differ only in id byte 52
		/// versus 55.
		/// </summary>
		public static MemoryStream write_31_52(List<PCustomDataType.PKeyValue> kvs)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 52);
			PCustomDataType.PKeyValue.writeLoop(_stream, kvs);
			return _stream;
		}

		/// <summary>
		/// The type byte comes before nextPage, and both are single bytes. write_31_64 and
		/// write_31_83 send a type byte on its own.
		/// </summary>
		public static MemoryStream write_31_53(byte type, byte nextPage)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 53);
			proto_util.writeUByte(_stream, type);
			proto_util.writeUByte(_stream, nextPage);
			return _stream;
		}

		public static MemoryStream write_31_54()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 54);
			return _stream;
		}

		/// <summary>
		/// The guild storage's exchange (31_55, chosen among the module's unused ids: no exchange
		/// request came with the first commit; see GuildStorageExchangeMsg_31_55): storage goods id
		/// and count pairs.
		/// </summary>
		public static MemoryStream write_31_55(List<PCustomDataType.PKeyValue> kvs)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 55);
			PCustomDataType.PKeyValue.writeLoop(_stream, kvs);
			return _stream;
		}

		public static MemoryStream write_31_59(uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 59);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}

		public static MemoryStream write_31_60()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 60);
			return _stream;
		}

		public static MemoryStream write_31_63()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 63);
			return _stream;
		}

		/// <summary>
		/// write_31_64 and write_31_83 share the same one-byte type body, so swapping the id byte
		/// would send the same value to a different request.
		/// </summary>
		public static MemoryStream write_31_64(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 64);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		public static MemoryStream write_31_65()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 65);
			return _stream;
		}

		/// <summary>
		/// The newName string is the only field, written through writeString like the other name
		/// fields in this module.
		/// </summary>
		public static MemoryStream write_31_66(string newName)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 66);
			proto_util.writeString(_stream, newName);
			return _stream;
		}

		/// <summary>
		/// The needFight value is a full uint, so unlike the byte levelLimit of write_31_17 it can
		/// carry values above 255, for example 150000.
		/// </summary>
		public static MemoryStream write_31_74(uint needFight, byte autoAccept)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 74);
			proto_util.writeUInt(_stream, needFight);
			proto_util.writeUByte(_stream, autoAccept);
			return _stream;
		}

		/// <summary>
		/// The time value is sent as a raw uint; nothing here converts its unit.
		/// </summary>
		public static MemoryStream write_31_75(uint time)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 75);
			proto_util.writeUInt(_stream, time);
			return _stream;
		}

		/// <summary>
		/// Requests 78 through 82 and 84 have no body, so each stream ends after its two header
		/// bytes.
		/// </summary>
		public static MemoryStream write_31_78()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 78);
			return _stream;
		}

		public static MemoryStream write_31_79()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 79);
			return _stream;
		}

		public static MemoryStream write_31_80()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 80);
			return _stream;
		}

		public static MemoryStream write_31_81()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 81);
			return _stream;
		}

		public static MemoryStream write_31_82()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 82);
			return _stream;
		}

		/// <summary>
		/// write_31_83 is the only request in the run from 78 to 84 that carries a body, a single
		/// type byte.
		/// </summary>
		public static MemoryStream write_31_83(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 83);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		public static MemoryStream write_31_84()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 31);
			proto_util.writeUByte(_stream, 84);
			return _stream;
		}
	}
}
