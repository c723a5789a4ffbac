/*
 * Decodes message 53/1 in three steps: a ushort value, then a sequence of PLiveness entries into
 * info via PLiveness.readLoop, then a sequence of ushorts into rewardInfo via
 * proto_util.readLoopUShort. Both lists start empty.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LivenessInfoMsg_53_1 : BaseProto
	{
		public ushort value;
		public List<PCustomDataType.PLiveness> info = new List<PCustomDataType.PLiveness>();
		public List<ushort> rewardInfo = new List<ushort>();
		
		public LivenessInfoMsg_53_1()
		{
		}
		
		/// <summary>
		/// 53*256 + 1 = 13569.
		/// </summary>
		public static int getCode()
		{
			return 13569;
		}

		public void read(MemoryStream msdata)
		{
			this.value = proto_util.readUShort(msdata);
			PCustomDataType.PLiveness.readLoop(msdata, this.info);
			proto_util.readLoopUShort(msdata, this.rewardInfo);
		}
	}
}
