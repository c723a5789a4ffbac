/*
 * Decodes a ushort code followed by a uint equipId, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltTransMsg_14_19 : BaseProto
	{
		public ushort code;
		public uint equipId;
		
		public SmeltTransMsg_14_19()
		{
		}
		
		/// <summary>
		/// 14*256 + 19 = 3603.
		/// </summary>
		public static int getCode()
		{
			return 3603;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.equipId = proto_util.readUInt(msdata);
		}
	}
}
