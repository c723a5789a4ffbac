/*
 * Reads exactly one ushort from the stream into code and nothing more, so any trailing bytes stay
 * unread.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillStudyMsg_13_3 : BaseProto
	{
		public ushort code;
		
		public SkillStudyMsg_13_3()
		{
		}
		
		/// <summary>
		/// 13*256 + 3 = 3331.
		/// </summary>
		public static int getCode()
		{
			return 3331;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
