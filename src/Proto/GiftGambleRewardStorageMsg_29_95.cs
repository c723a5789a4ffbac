/*
 * Decodes a message whose only content is a list of unsigned 32-bit values, which
 * proto_util.readLoopUInt fills into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGambleRewardStorageMsg_29_95 : BaseProto
	{
		public List<uint> list = new List<uint>();
		
		public GiftGambleRewardStorageMsg_29_95()
		{
		}
		
		/// <summary>
		/// 29*256 + 95 = 7519.
		/// </summary>
		public static int getCode()
		{
			return 7519;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.list);
		}
	}
}
