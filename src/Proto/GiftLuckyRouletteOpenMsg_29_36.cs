/*
 * Decodes the gift-module message 7460 into six fields: a ushort code, followed by five uint
 * values (id, goodsid, num, showid and shownum).
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLuckyRouletteOpenMsg_29_36 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint goodsid;
		public uint num;
		public uint showid;
		public uint shownum;
		
		public GiftLuckyRouletteOpenMsg_29_36()
		{
		}
		
		/// <summary>
		/// 29*256 + 36 = 7460.
		/// </summary>
		public static int getCode()
		{
			return 7460;
		}

		/// <summary>
		/// Reads strictly in field order. Each call advances the stream, so a change of order on
		/// either side shifts every later field.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.goodsid = proto_util.readUInt(msdata);
			this.num = proto_util.readUInt(msdata);
			this.showid = proto_util.readUInt(msdata);
			this.shownum = proto_util.readUInt(msdata);
		}
	}
}
