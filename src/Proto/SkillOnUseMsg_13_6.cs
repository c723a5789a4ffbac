/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillOnUseMsg_13_6 : BaseProto
	{
		public ushort code;
		
		public SkillOnUseMsg_13_6()
		{
		}
		
		/// <summary>
		/// 13*256 + 6 = 3334.
		/// </summary>
		public static int getCode()
		{
			return 3334;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
