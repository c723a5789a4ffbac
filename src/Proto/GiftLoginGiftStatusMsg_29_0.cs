/*
 * Decodes a message made of a one-byte day followed by a list of byte values.
 * proto_util.readLoopUByte reads the list into status, which must come after day.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLoginGiftStatusMsg_29_0 : BaseProto
	{
		public byte day;
		public List<byte> status = new List<byte>();
		
		public GiftLoginGiftStatusMsg_29_0()
		{
		}
		
		/// <summary>
		/// 29*256 + 0 = 7424.
		/// </summary>
		public static int getCode()
		{
			return 7424;
		}

		public void read(MemoryStream msdata)
		{
			this.day = proto_util.readUByte(msdata);
			proto_util.readLoopUByte(msdata, this.status);
		}
	}
}
