/*
 * No fields are declared and read consumes no bytes; only message id 12564 identifies this
 * message.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonResultMsg_49_20 : BaseProto
	{
		
		public TeamDungeonResultMsg_49_20()
		{
		}
		
		/// <summary>
		/// 49*256 + 20 = 12564.
		/// </summary>
		public static int getCode()
		{
			return 12564;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
