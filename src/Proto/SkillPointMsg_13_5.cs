/*
 * Has no fields, and read takes no bytes from the stream, so the stream position stays where it
 * was.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillPointMsg_13_5 : BaseProto
	{
		
		public SkillPointMsg_13_5()
		{
		}
		
		/// <summary>
		/// 13*256 + 5 = 3333.
		/// </summary>
		public static int getCode()
		{
			return 3333;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
