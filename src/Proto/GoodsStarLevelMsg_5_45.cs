/*
 * Decodes message 1325, whose body is a single uint star that read takes from the current stream
 * position.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsStarLevelMsg_5_45 : BaseProto
	{
		public uint star;
		
		public GoodsStarLevelMsg_5_45()
		{
		}
		
		/// <summary>
		/// 5*256 + 45 = 1325.
		/// </summary>
		public static int getCode()
		{
			return 1325;
		}

		public void read(MemoryStream msdata)
		{
			this.star = proto_util.readUInt(msdata);
		}
	}
}
