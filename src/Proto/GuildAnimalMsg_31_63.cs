/*
 * Decodes message 7999, whose body is one unsigned byte that read stores as lvl.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildAnimalMsg_31_63 : BaseProto
	{
		public byte lvl;
		
		public GuildAnimalMsg_31_63()
		{
		}
		
		/// <summary>
		/// 31*256 + 63 = 7999.
		/// </summary>
		public static int getCode()
		{
			return 7999;
		}

		public void read(MemoryStream msdata)
		{
			this.lvl = proto_util.readUByte(msdata);
		}
	}
}
