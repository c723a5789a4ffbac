/*
 * Decodes message 83/3 as one ushort read into code; nothing else is read from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MeditationStopMsg_83_3 : BaseProto
	{
		public ushort code;
		
		public MeditationStopMsg_83_3()
		{
		}
		
		/// <summary>
		/// 83*256 + 3 = 21251.
		/// </summary>
		public static int getCode()
		{
			return 21251;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
