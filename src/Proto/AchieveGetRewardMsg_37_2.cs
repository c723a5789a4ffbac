/*
 * Decodes message 9474 as a ushort followed by a uint. Swapping the two reads would misalign both
 * values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AchieveGetRewardMsg_37_2 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public AchieveGetRewardMsg_37_2()
		{
		}
		
		/// <summary>
		/// 37*256 + 2 = 9474.
		/// </summary>
		public static int getCode()
		{
			return 9474;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
