/*
 * Decodes a message by reading expire, lucky, the reward list and maxLucky, in that order, from
 * one stream. lucky and maxLucky are read as signed and expire as unsigned. reward starts empty
 * and is filled by PGoodsSimple.readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActRouletteInfoMsg_29_137 : BaseProto
	{
		public uint expire;
		public int lucky;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		public int maxLucky;
		
		public GiftActRouletteInfoMsg_29_137()
		{
		}
		
		/// <summary>
		/// 29*256 + 137 = 7561.
		/// </summary>
		public static int getCode()
		{
			return 7561;
		}

		public void read(MemoryStream msdata)
		{
			this.expire = proto_util.readUInt(msdata);
			this.lucky = proto_util.readInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
			this.maxLucky = proto_util.readInt(msdata);
		}
	}
}
