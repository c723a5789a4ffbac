/*
 * Decodes an eighteen-field record by reading each field in declaration order. The fields are a
 * mix of uints, unsigned bytes, two strings, a ushort and a ulong. name and customIcon start as
 * empty strings until readString replaces them.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamInviteMsg_50_4 : BaseProto
	{
		public uint mapId;
		public string name = string.Empty;
		public uint lvl;
		public string customIcon = string.Empty;
		public byte job;
		public uint roleId;
		public byte sex;
		public byte turnLvl;
		public uint teamId;
		public ushort code;
		public uint channel;
		public ulong invitedId;
		public uint fight;
		public uint maxLvl;
		public uint minLvl;
		public uint teamMemberNum;
		public uint bubble;
		public uint vip;
		
		public TeamInviteMsg_50_4()
		{
		}
		
		/// <summary>
		/// 50*256 + 4 = 12804.
		/// </summary>
		public static int getCode()
		{
			return 12804;
		}

		public void read(MemoryStream msdata)
		{
			this.mapId = proto_util.readUInt(msdata);
			this.name = proto_util.readString(msdata);
			this.lvl = proto_util.readUInt(msdata);
			this.customIcon = proto_util.readString(msdata);
			this.job = proto_util.readUByte(msdata);
			this.roleId = proto_util.readUInt(msdata);
			this.sex = proto_util.readUByte(msdata);
			this.turnLvl = proto_util.readUByte(msdata);
			this.teamId = proto_util.readUInt(msdata);
			// In this layout code sits in the middle, after teamId, rather than first.
			this.code = proto_util.readUShort(msdata);
			this.channel = proto_util.readUInt(msdata);
			// invitedId is the only 64-bit field; reading it with a narrower reader would shift
			// every field after it.
			this.invitedId = proto_util.readULong(msdata);
			this.fight = proto_util.readUInt(msdata);
			// maxLvl is read before minLvl; keep that order, because the reads must follow the
			// stream layout.
			this.maxLvl = proto_util.readUInt(msdata);
			this.minLvl = proto_util.readUInt(msdata);
			this.teamMemberNum = proto_util.readUInt(msdata);
			this.bubble = proto_util.readUInt(msdata);
			this.vip = proto_util.readUInt(msdata);
		}
	}
}
