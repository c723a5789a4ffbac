/*
 * Decodes a reply made of just an unsigned 16-bit code, read from the stream in a single call.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLotteryDrawMsg_29_98 : BaseProto
	{
		public ushort code;
		
		public GiftLotteryDrawMsg_29_98()
		{
		}
		
		/// <summary>
		/// 29*256 + 98 = 7522.
		/// </summary>
		public static int getCode()
		{
			return 7522;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
