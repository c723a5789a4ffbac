/*
 * Decodes a market listing: a 16-bit code, then three unsigned 32-bit values (endTime,
 * nextRefreshTime and refreshDiam), then two lists. The scalars must be read before the lists.
 * buyLog's PKeyValue entries and list's PGiftBlackMarket entries are read from wherever the stream
 * stands once the scalars are consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftBlackMarketMsg_29_114 : BaseProto
	{
		public ushort code;
		public uint endTime;
		public uint nextRefreshTime;
		public uint refreshDiam;
		public List<PCustomDataType.PKeyValue> buyLog = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PGiftBlackMarket> list = new List<PCustomDataType.PGiftBlackMarket>();
		
		public GiftBlackMarketMsg_29_114()
		{
		}
		
		/// <summary>
		/// 29*256 + 114 = 7538.
		/// </summary>
		public static int getCode()
		{
			return 7538;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.endTime = proto_util.readUInt(msdata);
			this.nextRefreshTime = proto_util.readUInt(msdata);
			this.refreshDiam = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.buyLog);
			PCustomDataType.PGiftBlackMarket.readLoop(msdata, this.list);
		}
	}
}
