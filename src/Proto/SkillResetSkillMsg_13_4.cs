/*
 * Decodes a message holding a single ushort, read into code; read consumes nothing else from the
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillResetSkillMsg_13_4 : BaseProto
	{
		public ushort code;
		
		public SkillResetSkillMsg_13_4()
		{
		}
		
		/// <summary>
		/// 13*256 + 4 = 3332.
		/// </summary>
		public static int getCode()
		{
			return 3332;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
