/*
 * Decodes reply 33027: code as a ushort, then isSucc, star and level as uints, read in that order.
 * isSucc is carried as a uint, not a bool.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MonsterBookUpStarMsg_129_3 : BaseProto
	{
		public ushort code;
		public uint isSucc;
		public uint star;
		public uint level;
		
		public MonsterBookUpStarMsg_129_3()
		{
		}
		
		/// <summary>
		/// 129*256 + 3 = 33027.
		/// </summary>
		public static int getCode()
		{
			return 33027;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isSucc = proto_util.readUInt(msdata);
			this.star = proto_util.readUInt(msdata);
			this.level = proto_util.readUInt(msdata);
		}
	}
}
