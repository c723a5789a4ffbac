/*
 * Decodes reply 33026 by reading four values in fixed order: code as a ushort, then exp, level and
 * dailyExp as uints. Changing the order would misread every field after the change.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MonsterBookUpLevelMsg_129_2 : BaseProto
	{
		public ushort code;
		public uint exp;
		public uint level;
		public uint dailyExp;
		
		public MonsterBookUpLevelMsg_129_2()
		{
		}
		
		/// <summary>
		/// 129*256 + 2 = 33026.
		/// </summary>
		public static int getCode()
		{
			return 33026;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.level = proto_util.readUInt(msdata);
			this.dailyExp = proto_util.readUInt(msdata);
		}
	}
}
