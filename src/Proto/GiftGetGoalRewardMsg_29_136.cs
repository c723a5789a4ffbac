/*
 * Decodes a reply made of a 16-bit code followed by two unsigned 32-bit values, goalId and
 * rankType. The two same-width values are told apart only by their read order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetGoalRewardMsg_29_136 : BaseProto
	{
		public ushort code;
		public uint goalId;
		public uint rankType;
		
		public GiftGetGoalRewardMsg_29_136()
		{
		}
		
		/// <summary>
		/// 29*256 + 136 = 7560.
		/// </summary>
		public static int getCode()
		{
			return 7560;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.goalId = proto_util.readUInt(msdata);
			this.rankType = proto_util.readUInt(msdata);
		}
	}
}
