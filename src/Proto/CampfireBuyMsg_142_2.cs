/*
 * Decodes message 36354, whose payload is one ushort stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireBuyMsg_142_2 : BaseProto
	{
		public ushort code;
		
		public CampfireBuyMsg_142_2()
		{
		}
		
		/// <summary>
		/// 142*256 + 2 = 36354.
		/// </summary>
		public static int getCode()
		{
			return 36354;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
