/*
 * Decodes three ushort counters in order: sumInspire, remainInspire, maxInspire. Each ranges from
 * 0 through 65535, and since they share a type, only the call order keeps each value in its field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FamilyBossSceneInspireMsg_161_3 : BaseProto
	{
		public ushort sumInspire;
		public ushort remainInspire;
		public ushort maxInspire;
		
		public FamilyBossSceneInspireMsg_161_3()
		{
		}
		
		/// <summary>
		/// 161*256 + 3 = 41219.
		/// </summary>
		public static int getCode()
		{
			return 41219;
		}

		public void read(MemoryStream msdata)
		{
			this.sumInspire = proto_util.readUShort(msdata);
			this.remainInspire = proto_util.readUShort(msdata);
			this.maxInspire = proto_util.readUShort(msdata);
		}
	}
}
