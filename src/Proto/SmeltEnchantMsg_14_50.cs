/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltEnchantMsg_14_50 : BaseProto
	{
		public ushort code;
		
		public SmeltEnchantMsg_14_50()
		{
		}
		
		/// <summary>
		/// 14*256 + 50 = 3634.
		/// </summary>
		public static int getCode()
		{
			return 3634;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
