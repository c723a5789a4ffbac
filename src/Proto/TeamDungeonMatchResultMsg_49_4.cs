/*
 * Declares no fields, and read consumes no bytes, so receiving id 12548 is the whole message.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonMatchResultMsg_49_4 : BaseProto
	{
		
		public TeamDungeonMatchResultMsg_49_4()
		{
		}
		
		/// <summary>
		/// 49*256 + 4 = 12548.
		/// </summary>
		public static int getCode()
		{
			return 12548;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
