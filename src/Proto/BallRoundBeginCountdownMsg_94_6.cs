/*
 * Decodes message 24070, whose payload is one signed int stored in time.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BallRoundBeginCountdownMsg_94_6 : BaseProto
	{
		public int time;
		
		public BallRoundBeginCountdownMsg_94_6()
		{
		}
		
		/// <summary>
		/// 94*256 + 6 = 24070.
		/// </summary>
		public static int getCode()
		{
			return 24070;
		}

		public void read(MemoryStream msdata)
		{
			this.time = proto_util.readInt(msdata);
		}
	}
}
