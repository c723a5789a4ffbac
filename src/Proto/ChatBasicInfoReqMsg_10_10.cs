/*
 * Decodes a role's chat profile card: ten fields read one after another, mixing fixed-width
 * numbers, a bool and two strings.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChatBasicInfoReqMsg_10_10 : BaseProto
	{
		public uint roleId;
		public string roleName = string.Empty;
		public byte roleJob;
		public ushort roleLvl;
		public bool isOnline;
		public byte roleVip;
		public uint fightPoint;
		public string customIcon = string.Empty;
		public uint turnLvl;
		public uint sex;
		
		public ChatBasicInfoReqMsg_10_10()
		{
		}
		
		/// <summary>
		/// 10*256 + 10 = 2570.
		/// </summary>
		public static int getCode()
		{
			return 2570;
		}

		public void read(MemoryStream msdata)
		{
			this.roleId = proto_util.readUInt(msdata);
			// Each readString call must take exactly its string's bytes, because roleJob and every
			// field after it are read from wherever that call stops.
			this.roleName = proto_util.readString(msdata);
			this.roleJob = proto_util.readUByte(msdata);
			this.roleLvl = proto_util.readUShort(msdata);
			this.isOnline = proto_util.readBool(msdata);
			this.roleVip = proto_util.readUByte(msdata);
			this.fightPoint = proto_util.readUInt(msdata);
			this.customIcon = proto_util.readString(msdata);
			this.turnLvl = proto_util.readUInt(msdata);
			this.sex = proto_util.readUInt(msdata);
		}
	}
}
