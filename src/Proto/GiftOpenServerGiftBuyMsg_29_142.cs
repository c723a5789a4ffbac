/*
 * Decodes message 7566: a ushort code followed by three uint fields, id, type and remainTimes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftOpenServerGiftBuyMsg_29_142 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint type;
		public uint remainTimes;
		
		public GiftOpenServerGiftBuyMsg_29_142()
		{
		}
		
		/// <summary>
		/// 29*256 + 142 = 7566.
		/// </summary>
		public static int getCode()
		{
			return 7566;
		}

		/// <summary>
		/// The reads run in field order; swapping any two of the uint reads would put one value
		/// into the other's field.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.type = proto_util.readUInt(msdata);
			this.remainTimes = proto_util.readUInt(msdata);
		}
	}
}
