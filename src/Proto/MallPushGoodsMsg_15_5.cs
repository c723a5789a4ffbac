/*
 * Decodes message 15/5 as a uint id, a byte page and a uint countdown, in that order; with no
 * sequences in it, the layout never changes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallPushGoodsMsg_15_5 : BaseProto
	{
		public uint id;
		public byte page;
		public uint countdown;
		
		public MallPushGoodsMsg_15_5()
		{
		}
		
		/// <summary>
		/// 15*256 + 5 = 3845.
		/// </summary>
		public static int getCode()
		{
			return 3845;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.page = proto_util.readUByte(msdata);
			this.countdown = proto_util.readUInt(msdata);
		}
	}
}
