/*
 * Empty body: read does nothing to the stream, so the message id 12554 carries all its meaning.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonKickOtherMsg_49_10 : BaseProto
	{
		
		public TeamDungeonKickOtherMsg_49_10()
		{
		}
		
		/// <summary>
		/// 49*256 + 10 = 12554.
		/// </summary>
		public static int getCode()
		{
			return 12554;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
