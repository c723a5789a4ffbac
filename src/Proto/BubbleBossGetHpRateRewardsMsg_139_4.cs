/*
 * Decodes message 35588 as a ushort code followed by a uint id, read in that order from the same
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BubbleBossGetHpRateRewardsMsg_139_4 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public BubbleBossGetHpRateRewardsMsg_139_4()
		{
		}
		
		/// <summary>
		/// 139*256 + 4 = 35588.
		/// </summary>
		public static int getCode()
		{
			return 35588;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
