/*
 * Decodes message 89/2, whose whole payload is a sequence of PInviteCodeTarget entries that
 * PInviteCodeTarget.readLoop puts into list, which starts as an empty list rather than null.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InviteCodeTargetMsg_89_2 : BaseProto
	{
		public List<PCustomDataType.PInviteCodeTarget> list = new List<PCustomDataType.PInviteCodeTarget>();
		
		public InviteCodeTargetMsg_89_2()
		{
		}
		
		/// <summary>
		/// 89*256 + 2 = 22786.
		/// </summary>
		public static int getCode()
		{
			return 22786;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PInviteCodeTarget.readLoop(msdata, this.list);
		}
	}
}
