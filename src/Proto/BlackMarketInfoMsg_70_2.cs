/*
 * Decodes message 17922 as three ushorts followed by a list of PBlackMarket entries. Message 17924
 * has the same layout, except that its first ushort goes into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BlackMarketInfoMsg_70_2 : BaseProto
	{
		/// <summary>
		/// Held as a ushort, so its value can range only from 0 to 65535.
		/// </summary>
		public ushort nextTimeRe;
		public ushort diamRefreshCount;
		public ushort diamRefreshMaxCount;
		public List<PCustomDataType.PBlackMarket> posInfo = new List<PCustomDataType.PBlackMarket>();
		
		public BlackMarketInfoMsg_70_2()
		{
		}
		
		/// <summary>
		/// 70*256 + 2 = 17922.
		/// </summary>
		public static int getCode()
		{
			return 17922;
		}

		public void read(MemoryStream msdata)
		{
			this.nextTimeRe = proto_util.readUShort(msdata);
			this.diamRefreshCount = proto_util.readUShort(msdata);
			this.diamRefreshMaxCount = proto_util.readUShort(msdata);
			PCustomDataType.PBlackMarket.readLoop(msdata, this.posInfo);
		}
	}
}
