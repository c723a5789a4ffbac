/*
 * Decodes message 32770, whose payload is one ushort stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BabelTowerTransferMsg_128_2 : BaseProto
	{
		public ushort code;
		
		public BabelTowerTransferMsg_128_2()
		{
		}
		
		/// <summary>
		/// 128*256 + 2 = 32770.
		/// </summary>
		public static int getCode()
		{
			return 32770;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
