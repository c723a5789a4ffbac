/*
 * Decodes message 151/2 as byte code, uint isAid, uint remainTime and byte ore. The two bytes
 * bracket the uints, so the four reads must keep this order to stay aligned.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerDigOreMsg_151_2 : BaseProto
	{
		public byte code;
		public uint isAid;
		public uint remainTime;
		public byte ore;
		
		public MinerDigOreMsg_151_2()
		{
		}
		
		/// <summary>
		/// 151*256 + 2 = 38658.
		/// </summary>
		public static int getCode()
		{
			return 38658;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			this.isAid = proto_util.readUInt(msdata);
			this.remainTime = proto_util.readUInt(msdata);
			this.ore = proto_util.readUByte(msdata);
		}
	}
}
