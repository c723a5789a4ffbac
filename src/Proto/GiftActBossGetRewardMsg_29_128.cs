/*
 * Decodes a ushort code followed by a uint id, in that order; code must be read first because it
 * comes before id in the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActBossGetRewardMsg_29_128 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public GiftActBossGetRewardMsg_29_128()
		{
		}
		
		/// <summary>
		/// 29*256 + 128 = 7552.
		/// </summary>
		public static int getCode()
		{
			return 7552;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
