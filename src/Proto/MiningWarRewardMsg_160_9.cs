/*
 * Decodes message 160/9 as a ushort code followed by a uint opType, read in that order with no
 * other fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarRewardMsg_160_9 : BaseProto
	{
		public ushort code;
		public uint opType;
		
		public MiningWarRewardMsg_160_9()
		{
		}
		
		/// <summary>
		/// 160*256 + 9 = 40969.
		/// </summary>
		public static int getCode()
		{
			return 40969;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.opType = proto_util.readUInt(msdata);
		}
	}
}
