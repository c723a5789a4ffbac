/*
 * Decodes a challenge lord stimulate reply: a ushort result code, then the updated stimulateTimes
 * count as an unsigned int.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordStimulateMsg_127_9 : BaseProto
	{
		public ushort code;
		public uint stimulateTimes;
		
		public ChallengeLordStimulateMsg_127_9()
		{
		}
		
		/// <summary>
		/// 127*256 + 9 = 32521.
		/// </summary>
		public static int getCode()
		{
			return 32521;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.stimulateTimes = proto_util.readUInt(msdata);
		}
	}
}
