/*
 * Decodes message 36358 as two single bytes, roleNum and then roleNeed, so each value is limited
 * to 0 through 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireJoinInfoMsg_142_6 : BaseProto
	{
		public byte roleNum;
		public byte roleNeed;
		
		public CampfireJoinInfoMsg_142_6()
		{
		}
		
		/// <summary>
		/// 142*256 + 6 = 36358.
		/// </summary>
		public static int getCode()
		{
			return 36358;
		}

		public void read(MemoryStream msdata)
		{
			this.roleNum = proto_util.readUByte(msdata);
			this.roleNeed = proto_util.readUByte(msdata);
		}
	}
}
