/*
 * Decodes message 17924 as three ushorts and a list of PBlackMarket entries. This is the layout of
 * message 17922, except that the first ushort lands in code instead of nextTimeRe.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BlackMarketRefreshMsg_70_4 : BaseProto
	{
		public ushort code;
		public ushort diamRefreshCount;
		public ushort diamRefreshMaxCount;
		public List<PCustomDataType.PBlackMarket> posInfo = new List<PCustomDataType.PBlackMarket>();
		
		public BlackMarketRefreshMsg_70_4()
		{
		}
		
		/// <summary>
		/// 70*256 + 4 = 17924.
		/// </summary>
		public static int getCode()
		{
			return 17924;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.diamRefreshCount = proto_util.readUShort(msdata);
			this.diamRefreshMaxCount = proto_util.readUShort(msdata);
			// Uses the same PBlackMarket.readLoop as message 17922, so changing that entry format
			// changes how both messages decode.
			PCustomDataType.PBlackMarket.readLoop(msdata, this.posInfo);
		}
	}
}
