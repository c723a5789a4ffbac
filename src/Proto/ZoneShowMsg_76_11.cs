/*
 * Decodes message 76_11 with the layout of 76_37, except that its third field is a signed showType
 * in place of a moment id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneShowMsg_76_11 : BaseProto
	{
		public ushort code;
		public ulong roleId;
		public int showType;
		public uint chatType;
		public byte job;
		public uint lvl;
		public string name;
		public byte sex;
		public byte turnLvl;
		public uint vip;
		
		public ZoneShowMsg_76_11()
		{
		}
		
		/// <summary>
		/// 76*256 + 11 = 19467.
		/// </summary>
		public static int getCode()
		{
			return 19467;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			// showType is read as a signed int with readInt, so unlike the uint moment id in 76_37
			// it can hold negative values.
			this.showType = proto_util.readInt(msdata);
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
