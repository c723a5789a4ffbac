/*
 * Decodes the campfire quiz state message, whose whole body is a single unsigned byte read into
 * state.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireQuizStateMsg_142_10 : BaseProto
	{
		public byte state;
		
		public CampfireQuizStateMsg_142_10()
		{
		}
		
		/// <summary>
		/// 142*256 + 10 = 36362.
		/// </summary>
		public static int getCode()
		{
			return 36362;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
		}
	}
}
