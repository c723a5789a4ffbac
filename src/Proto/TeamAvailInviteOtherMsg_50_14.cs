/*
 * Decodes a block of PTeamApply entries into list; it has the same element type as
 * TeamApplyListMsg_50_9 but no code field in front.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamAvailInviteOtherMsg_50_14 : BaseProto
	{
		public List<PCustomDataType.PTeamApply> list = new List<PCustomDataType.PTeamApply>();
		
		public TeamAvailInviteOtherMsg_50_14()
		{
		}
		
		/// <summary>
		/// 50*256 + 14 = 12814.
		/// </summary>
		public static int getCode()
		{
			return 12814;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTeamApply.readLoop(msdata, this.list);
		}
	}
}
