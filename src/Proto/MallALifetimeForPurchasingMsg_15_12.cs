/*
 * Decodes message 15/12: a uint isClose, a single byte page, then a uint id. page sits between the
 * two uints, so its read must stay in the middle.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallALifetimeForPurchasingMsg_15_12 : BaseProto
	{
		public uint isClose;
		public byte page;
		public uint id;
		
		public MallALifetimeForPurchasingMsg_15_12()
		{
		}
		
		/// <summary>
		/// 15*256 + 12 = 3852.
		/// </summary>
		public static int getCode()
		{
			return 3852;
		}

		public void read(MemoryStream msdata)
		{
			this.isClose = proto_util.readUInt(msdata);
			this.page = proto_util.readUByte(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
