/*
 * Decodes a message carrying one unsigned byte, state, read from the current position of the
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftFiveStarClickMsg_29_53 : BaseProto
	{
		public byte state;
		
		public GiftFiveStarClickMsg_29_53()
		{
		}
		
		/// <summary>
		/// 29*256 + 53 = 7477.
		/// </summary>
		public static int getCode()
		{
			return 7477;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
		}
	}
}
