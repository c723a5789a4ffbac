/*
 * Decodes a message whose body is a list of single-byte values, which proto_util.readLoopUByte
 * fills into typeList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLevelGiftMsg_29_7 : BaseProto
	{
		public List<byte> typeList = new List<byte>();
		
		public GiftLevelGiftMsg_29_7()
		{
		}
		
		/// <summary>
		/// 29*256 + 7 = 7431.
		/// </summary>
		public static int getCode()
		{
			return 7431;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUByte(msdata, this.typeList);
		}
	}
}
