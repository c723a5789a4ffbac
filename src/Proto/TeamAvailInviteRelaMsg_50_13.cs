namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamAvailInviteRelaMsg_50_13 : BaseProto
	{
		public List<uint> idList = new List<uint>();
		
		public TeamAvailInviteRelaMsg_50_13()
		{
		}
		
		/// <summary>
		/// 50*256 + 13 = 12813.
		/// </summary>
		public static int getCode()
		{
			return 12813;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.idList);
		}
	}
}
