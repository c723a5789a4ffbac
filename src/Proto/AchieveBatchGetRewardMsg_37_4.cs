/*
 * Decodes message 9476 as a single list of uints, filled into a list that is created with the
 * instance.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AchieveBatchGetRewardMsg_37_4 : BaseProto
	{
		public List<uint> list = new List<uint>();
		
		public AchieveBatchGetRewardMsg_37_4()
		{
		}
		
		/// <summary>
		/// 37*256 + 4 = 9476.
		/// </summary>
		public static int getCode()
		{
			return 9476;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.list);
		}
	}
}
