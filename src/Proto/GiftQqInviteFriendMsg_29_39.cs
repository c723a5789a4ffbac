/*
 * Decodes message 7463: a string content read by proto_util.readString, then a list of
 * PGoodsSimple entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftQqInviteFriendMsg_29_39 : BaseProto
	{
		public string content = string.Empty;
		public List<PCustomDataType.PGoodsSimple> goodsList = new List<PCustomDataType.PGoodsSimple>();
		
		public GiftQqInviteFriendMsg_29_39()
		{
		}
		
		/// <summary>
		/// 29*256 + 39 = 7463.
		/// </summary>
		public static int getCode()
		{
			return 7463;
		}

		public void read(MemoryStream msdata)
		{
			this.content = proto_util.readString(msdata);
			// The goods list starts right after the string, so its position varies with how long
			// the string is on the wire.
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.goodsList);
		}
	}
}
