/*
 * Decodes a dark boss enemy lock message whose body is a single unsigned int id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossEnemyLockMsg_157_13 : BaseProto
	{
		public uint id;
		
		public DarkBossEnemyLockMsg_157_13()
		{
		}
		
		/// <summary>
		/// 157*256 + 13 = 40205.
		/// </summary>
		public static int getCode()
		{
			return 40205;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
		}
	}
}
