/*
 * Decodes one ushort result code; read takes no other field, so code stays 0 until read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FamilyBossInspireMsg_161_4 : BaseProto
	{
		public ushort code;
		
		public FamilyBossInspireMsg_161_4()
		{
		}
		
		/// <summary>
		/// 161*256 + 4 = 41220.
		/// </summary>
		public static int getCode()
		{
			return 41220;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
