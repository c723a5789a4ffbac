/*
 * Decodes message 83/5 as a single uint read into state, a wider field than the ushort codes of
 * 83/2 and 83/3.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MeditationStateMsg_83_5 : BaseProto
	{
		public uint state;
		
		public MeditationStateMsg_83_5()
		{
		}
		
		/// <summary>
		/// 83*256 + 5 = 21253.
		/// </summary>
		public static int getCode()
		{
			return 21253;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUInt(msdata);
		}
	}
}
