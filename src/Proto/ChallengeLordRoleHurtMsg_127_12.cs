/*
 * Describes a challenge lord role hurt message that carries no body. read leaves the stream
 * position untouched.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordRoleHurtMsg_127_12 : BaseProto
	{
		
		public ChallengeLordRoleHurtMsg_127_12()
		{
		}
		
		/// <summary>
		/// 127*256 + 12 = 32524.
		/// </summary>
		public static int getCode()
		{
			return 32524;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
