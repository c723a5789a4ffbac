/*
 * Decodes a reply made of a 16-bit code followed by two single bytes, day then id. The two bytes
 * are told apart only by the order in which they are read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftInitalChargeRewardMsg_29_77 : BaseProto
	{
		public ushort code;
		public byte day;
		public byte id;
		
		public GiftInitalChargeRewardMsg_29_77()
		{
		}
		
		/// <summary>
		/// 29*256 + 77 = 7501.
		/// </summary>
		public static int getCode()
		{
			return 7501;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.day = proto_util.readUByte(msdata);
			this.id = proto_util.readUByte(msdata);
		}
	}
}
