/*
 * Decodes message 83/4 as a ushort code followed by uints exp and spirit; the exp and spirit pair
 * is read in the same order as in 83/1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MeditationGetRewardMsg_83_4 : BaseProto
	{
		public ushort code;
		public uint exp;
		public uint spirit;
		
		public MeditationGetRewardMsg_83_4()
		{
		}
		
		/// <summary>
		/// 83*256 + 4 = 21252.
		/// </summary>
		public static int getCode()
		{
			return 21252;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.spirit = proto_util.readUInt(msdata);
		}
	}
}
