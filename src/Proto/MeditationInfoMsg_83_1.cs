/*
 * Decodes message 83/1 as three consecutive uints: time, exp and spirit. Unlike 83/2, 83/3 and
 * 83/4, it carries no leading code field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MeditationInfoMsg_83_1 : BaseProto
	{
		public uint time;
		public uint exp;
		public uint spirit;
		
		public MeditationInfoMsg_83_1()
		{
		}
		
		/// <summary>
		/// 83*256 + 1 = 21249.
		/// </summary>
		public static int getCode()
		{
			return 21249;
		}

		public void read(MemoryStream msdata)
		{
			this.time = proto_util.readUInt(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.spirit = proto_util.readUInt(msdata);
		}
	}
}
