/*
 * Decodes reply 11551: a ushort code followed by a uint productId, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayGpPayMsg_45_31 : BaseProto
	{
		public ushort code;
		public uint productId;
		
		public PayGpPayMsg_45_31()
		{
		}
		
		/// <summary>
		/// 45*256 + 31 = 11551.
		/// </summary>
		public static int getCode()
		{
			return 11551;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.productId = proto_util.readUInt(msdata);
		}
	}
}
