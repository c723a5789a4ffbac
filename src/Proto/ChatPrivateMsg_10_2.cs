namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// A private chat line (the answer to request 10-2), sent to both sides, each seeing it from
	/// its own end: roleId and the role fields are the partner, isSelf says I wrote the line.
	/// </summary>
	public class ChatPrivateMsg_10_2 : BaseProto
	{
		public ulong roleId;
		public string name = string.Empty;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public string customIcon = string.Empty;
		public byte turnLvl;
		public bool isSelf;
		public uint bubble;
		public string content = string.Empty;
		public string soundId = string.Empty;
		public byte soundLen;
		public uint time;

		public ChatPrivateMsg_10_2()
		{
		}

		/// <summary>
		/// 10*256 + 2 = 2562.
		/// </summary>
		public static int getCode()
		{
			return 2562;
		}

		public void read(MemoryStream msdata)
		{
			this.roleId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			this.sex = proto_util.readUByte(msdata);
			this.job = proto_util.readUByte(msdata);
			this.lvl = proto_util.readUShort(msdata);
			this.vip = proto_util.readUByte(msdata);
			this.customIcon = proto_util.readString(msdata);
			this.turnLvl = proto_util.readUByte(msdata);
			this.isSelf = proto_util.readBool(msdata);
			this.bubble = proto_util.readUInt(msdata);
			this.content = proto_util.readString(msdata);
			this.soundId = proto_util.readString(msdata);
			this.soundLen = proto_util.readUByte(msdata);
			this.time = proto_util.readUInt(msdata);
		}
	}
}
