/*
 * Decodes message 76_37: result code, 64-bit role id, moment id, chat type, job, level, name, sex,
 * turn level and vip, read strictly in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMomentsShowMsg_76_37 : BaseProto
	{
		public ushort code;
		public ulong roleId;
		public uint momentId;
		public uint chatType;
		public byte job;
		public uint lvl;
		/// <summary>
		/// name has no initializer, so it stays null until read assigns it, unlike the string
		/// fields of 76_1, which start as string.Empty.
		/// </summary>
		public string name;
		public byte sex;
		public byte turnLvl;
		public uint vip;
		
		public ZoneMomentsShowMsg_76_37()
		{
		}
		
		/// <summary>
		/// 76*256 + 37 = 19493.
		/// </summary>
		public static int getCode()
		{
			return 19493;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.momentId = proto_util.readUInt(msdata);
			this.chatType = proto_util.readUInt(msdata);
			this.job = proto_util.readUByte(msdata);
			this.lvl = proto_util.readUInt(msdata);
			this.name = proto_util.readString(msdata);
			this.sex = proto_util.readUByte(msdata);
			this.turnLvl = proto_util.readUByte(msdata);
			this.vip = proto_util.readUInt(msdata);
		}
	}
}
