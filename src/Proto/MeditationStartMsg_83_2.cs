/*
 * Decodes message 83/2, whose entire payload is one ushort read into code; the layout matches
 * 83/3.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MeditationStartMsg_83_2 : BaseProto
	{
		public ushort code;
		
		public MeditationStartMsg_83_2()
		{
		}
		
		/// <summary>
		/// 83*256 + 2 = 21250.
		/// </summary>
		public static int getCode()
		{
			return 21250;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
