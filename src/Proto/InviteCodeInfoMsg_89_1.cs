/*
 * Decodes message 89/1: myCode, friendId and friendName are read in that order, then
 * PGoodsSimple.readLoop fills reward. The strings start as empty strings and the list as a new
 * empty list, so an instance never holds null there before read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InviteCodeInfoMsg_89_1 : BaseProto
	{
		public string myCode = string.Empty;
		public uint friendId;
		public string friendName = string.Empty;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public InviteCodeInfoMsg_89_1()
		{
		}
		
		/// <summary>
		/// 89*256 + 1 = 22785.
		/// </summary>
		public static int getCode()
		{
			return 22785;
		}

		public void read(MemoryStream msdata)
		{
			this.myCode = proto_util.readString(msdata);
			this.friendId = proto_util.readUInt(msdata);
			this.friendName = proto_util.readString(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
