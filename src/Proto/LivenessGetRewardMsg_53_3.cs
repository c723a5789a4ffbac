/*
 * Decodes message 53/3 as two consecutive ushorts, code then id; unlike 53/6, id here is read as a
 * ushort rather than a uint.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LivenessGetRewardMsg_53_3 : BaseProto
	{
		public ushort code;
		public ushort id;
		
		public LivenessGetRewardMsg_53_3()
		{
		}
		
		/// <summary>
		/// 53*256 + 3 = 13571.
		/// </summary>
		public static int getCode()
		{
			return 13571;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
		}
	}
}
