/*
 * Decodes message 76_1, a player's zone profile made of strings, bytes and 32- and 64-bit unsigned
 * values, read one after another into the public fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneInfoMsg_76_1 : BaseProto
	{
		public string guildName = string.Empty;
		public uint lvl;
		public ulong loveId;
		public string loveName = string.Empty;
		public uint flower;
		public ulong roleId;
		public byte sex;
		public uint birthday;
		public uint city;
		public uint hot;
		public uint giftNum;
		public string note = string.Empty;
		public uint isFollow;
		public string name = string.Empty;
		public uint servId;
		public string customIcon = string.Empty;
		public byte job;
		
		public ZoneInfoMsg_76_1()
		{
		}
		
		/// <summary>
		/// 76*256 + 1 = 19457.
		/// </summary>
		public static int getCode()
		{
			return 19457;
		}

		public void read(MemoryStream msdata)
		{
			// Seventeen fields are read back to back with no count or tag, so this order must
			// match the sender field for field, and one misplaced read shifts all that follow.
			this.guildName = proto_util.readString(msdata);
			this.lvl = proto_util.readUInt(msdata);
			// loveId and roleId use 64-bit reads while lvl and servId use 32-bit ones, so changing
			// a reader's type also misaligns the stream.
			this.loveId = proto_util.readULong(msdata);
			this.loveName = proto_util.readString(msdata);
			this.flower = proto_util.readUInt(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.sex = proto_util.readUByte(msdata);
			this.birthday = proto_util.readUInt(msdata);
			this.city = proto_util.readUInt(msdata);
			this.hot = proto_util.readUInt(msdata);
			this.giftNum = proto_util.readUInt(msdata);
			this.note = proto_util.readString(msdata);
			this.isFollow = proto_util.readUInt(msdata);
			this.name = proto_util.readString(msdata);
			this.servId = proto_util.readUInt(msdata);
			this.customIcon = proto_util.readString(msdata);
			this.job = proto_util.readUByte(msdata);
		}
	}
}
