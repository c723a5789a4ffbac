/*
 * Decodes message 1305, whose body is one ushort code read into code and nothing more.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsOpenAsOneWishGiftMsg_5_25 : BaseProto
	{
		public ushort code;
		
		public GoodsOpenAsOneWishGiftMsg_5_25()
		{
		}
		
		/// <summary>
		/// 5*256 + 25 = 1305.
		/// </summary>
		public static int getCode()
		{
			return 1305;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
