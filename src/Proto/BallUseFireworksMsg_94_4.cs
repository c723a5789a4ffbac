/*
 * Decodes message 24068, whose payload is one ushort stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BallUseFireworksMsg_94_4 : BaseProto
	{
		public ushort code;
		
		public BallUseFireworksMsg_94_4()
		{
		}
		
		/// <summary>
		/// 94*256 + 4 = 24068.
		/// </summary>
		public static int getCode()
		{
			return 24068;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
