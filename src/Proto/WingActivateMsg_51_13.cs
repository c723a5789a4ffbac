/*
 * Decodes message 51_13: an unsigned short result code and then the wing id, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingActivateMsg_51_13 : BaseProto
	{
		public ushort code;
		public uint wingId;
		
		public WingActivateMsg_51_13()
		{
		}
		
		/// <summary>
		/// 51*256 + 13 = 13069.
		/// </summary>
		public static int getCode()
		{
			return 13069;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.wingId = proto_util.readUInt(msdata);
		}
	}
}
