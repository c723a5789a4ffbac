/*
 * Decodes message 37379 as a ushort code followed by a uint starId, read in that order from the
 * same stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ActCarnivalStarRewardMsg_146_3 : BaseProto
	{
		public ushort code;
		public uint starId;
		
		public ActCarnivalStarRewardMsg_146_3()
		{
		}
		
		/// <summary>
		/// 146*256 + 3 = 37379.
		/// </summary>
		public static int getCode()
		{
			return 37379;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.starId = proto_util.readUInt(msdata);
		}
	}
}
