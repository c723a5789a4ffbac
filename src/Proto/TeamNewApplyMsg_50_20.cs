/*
 * Hands the whole body to newApply.read, which fills the PTeamApply instance created with this
 * message.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamNewApplyMsg_50_20 : BaseProto
	{
		public PCustomDataType.PTeamApply newApply = new PCustomDataType.PTeamApply();
		
		public TeamNewApplyMsg_50_20()
		{
		}
		
		/// <summary>
		/// 50*256 + 20 = 12820.
		/// </summary>
		public static int getCode()
		{
			return 12820;
		}

		public void read(MemoryStream msdata)
		{
			this.newApply.read(msdata);
		}
	}
}
