/*
 * Decodes a message made of a one-byte state, a string url and a PGoodsSimple reward list, read in
 * that order. url starts as an empty string and keeps that value until read assigns it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftFiveStarInfoMsg_29_52 : BaseProto
	{
		public byte state;
		public string url = string.Empty;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public GiftFiveStarInfoMsg_29_52()
		{
		}
		
		/// <summary>
		/// 29*256 + 52 = 7476.
		/// </summary>
		public static int getCode()
		{
			return 7476;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
			this.url = proto_util.readString(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
