/*
 * Decodes message 7982: read takes a uint count, then passes the stream to PGoodsSimple.readLoop
 * to fill gift, so the goods entries follow the count.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildGetGiftMsg_31_46 : BaseProto
	{
		public uint count;
		public List<PCustomDataType.PGoodsSimple> gift = new List<PCustomDataType.PGoodsSimple>();
		
		public GuildGetGiftMsg_31_46()
		{
		}
		
		/// <summary>
		/// 31*256 + 46 = 7982.
		/// </summary>
		public static int getCode()
		{
			return 7982;
		}

		public void read(MemoryStream msdata)
		{
			this.count = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.gift);
		}
	}
}
