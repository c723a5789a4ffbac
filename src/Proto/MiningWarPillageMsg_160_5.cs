/*
 * Decodes message 160/5: a ushort code, a PRobot sequence into vsInfo via PRobot.readLoop, then a
 * uint targetId, whose position therefore follows however many entries the sequence held.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarPillageMsg_160_5 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PRobot> vsInfo = new List<PCustomDataType.PRobot>();
		public uint targetId;
		
		public MiningWarPillageMsg_160_5()
		{
		}
		
		/// <summary>
		/// 160*256 + 5 = 40965.
		/// </summary>
		public static int getCode()
		{
			return 40965;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PRobot.readLoop(msdata, this.vsInfo);
			this.targetId = proto_util.readUInt(msdata);
		}
	}
}
