/*
 * Decodes a ushort code followed by a uint id. This is the same layout as the message with code
 * 7552, although the two have distinct codes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActBloodGetRewardMsg_29_132 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public GiftActBloodGetRewardMsg_29_132()
		{
		}
		
		/// <summary>
		/// 29*256 + 132 = 7556.
		/// </summary>
		public static int getCode()
		{
			return 7556;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
