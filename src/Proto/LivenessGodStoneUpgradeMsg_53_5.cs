/*
 * Decodes message 53/5, whose payload is just a single ushort read straight into the code field
 * and nothing else.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LivenessGodStoneUpgradeMsg_53_5 : BaseProto
	{
		public ushort code;
		
		public LivenessGodStoneUpgradeMsg_53_5()
		{
		}
		
		/// <summary>
		/// 53*256 + 5 = 13573.
		/// </summary>
		public static int getCode()
		{
			return 13573;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
