/*
 * Decodes six fields in order: signed int code, a string name via readString, uint lvl, byte job,
 * uint flower and uint charm. Every field after name sits at an offset set by the string's encoded
 * length.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerRoleFlowerInfoMsg_52_4 : BaseProto
	{
		public int code;
		public string name = string.Empty;
		public uint lvl;
		public byte job;
		public uint flower;
		public uint charm;
		
		public FlowerRoleFlowerInfoMsg_52_4()
		{
		}
		
		/// <summary>
		/// 52*256 + 4 = 13316.
		/// </summary>
		public static int getCode()
		{
			return 13316;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readInt(msdata);
			this.name = proto_util.readString(msdata);
			this.lvl = proto_util.readUInt(msdata);
			this.job = proto_util.readUByte(msdata);
			this.flower = proto_util.readUInt(msdata);
			this.charm = proto_util.readUInt(msdata);
		}
	}
}
