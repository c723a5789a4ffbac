/*
 * Decodes message 1308: read takes two uints, type first and id second, so swapping the two calls
 * would exchange their values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsTreasurePopUpMsg_5_28 : BaseProto
	{
		public uint type;
		public uint id;
		
		public GoodsTreasurePopUpMsg_5_28()
		{
		}
		
		/// <summary>
		/// 5*256 + 28 = 1308.
		/// </summary>
		public static int getCode()
		{
			return 1308;
		}

		public void read(MemoryStream msdata)
		{
			this.type = proto_util.readUInt(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
