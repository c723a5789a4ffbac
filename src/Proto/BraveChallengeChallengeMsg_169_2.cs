/*
 * Decodes message 43266 as a ushort code followed by a list of PRobot entries, read into enemy,
 * which is allocated with the instance.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BraveChallengeChallengeMsg_169_2 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PRobot> enemy = new List<PCustomDataType.PRobot>();
		
		public BraveChallengeChallengeMsg_169_2()
		{
		}
		
		/// <summary>
		/// 169*256 + 2 = 43266.
		/// </summary>
		public static int getCode()
		{
			return 43266;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PRobot.readLoop(msdata, this.enemy);
		}
	}
}
