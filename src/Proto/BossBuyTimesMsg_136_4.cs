/*
 * Decodes message 34820, whose payload is one ushort stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BossBuyTimesMsg_136_4 : BaseProto
	{
		public ushort code;
		
		public BossBuyTimesMsg_136_4()
		{
		}
		
		/// <summary>
		/// 136*256 + 4 = 34820.
		/// </summary>
		public static int getCode()
		{
			return 34820;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
