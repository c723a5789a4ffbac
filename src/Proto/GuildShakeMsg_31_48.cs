/*
 * Decodes message 7984: read takes the uints count and roll, then passes the stream on to
 * PGoodsSimple.readLoop, which fills gift from the bytes after them.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildShakeMsg_31_48 : BaseProto
	{
		public uint count;
		public uint roll;
		public List<PCustomDataType.PGoodsSimple> gift = new List<PCustomDataType.PGoodsSimple>();
		
		public GuildShakeMsg_31_48()
		{
		}
		
		/// <summary>
		/// 31*256 + 48 = 7984.
		/// </summary>
		public static int getCode()
		{
			return 7984;
		}

		public void read(MemoryStream msdata)
		{
			this.count = proto_util.readUInt(msdata);
			this.roll = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.gift);
		}
	}
}
