/*
 * Decodes a message of an unsigned 16-bit hasInviteCount followed by a list of PFbInviteGoods
 * entries. The count field is read first, then PFbInviteGoods.readLoop fills inviteGoodsList from
 * the bytes that follow.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftFbInviteGoodsInfoMsg_29_49 : BaseProto
	{
		public ushort hasInviteCount;
		public List<PCustomDataType.PFbInviteGoods> inviteGoodsList = new List<PCustomDataType.PFbInviteGoods>();
		
		public GiftFbInviteGoodsInfoMsg_29_49()
		{
		}
		
		/// <summary>
		/// 29*256 + 49 = 7473.
		/// </summary>
		public static int getCode()
		{
			return 7473;
		}

		public void read(MemoryStream msdata)
		{
			this.hasInviteCount = proto_util.readUShort(msdata);
			PCustomDataType.PFbInviteGoods.readLoop(msdata, this.inviteGoodsList);
		}
	}
}
