/*
 * Decodes message 7433: a byte list read into vipIds by readLoopUByte, then a single byte
 * firstPayState.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftVipPayInfoMsg_29_9 : BaseProto
	{
		public List<byte> vipIds = new List<byte>();
		public byte firstPayState;
		
		public GiftVipPayInfoMsg_29_9()
		{
		}
		
		/// <summary>
		/// 29*256 + 9 = 7433.
		/// </summary>
		public static int getCode()
		{
			return 7433;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUByte(msdata, this.vipIds);
			// Read after the list, so it lands correctly only when the list reader stops at its
			// last byte.
			this.firstPayState = proto_util.readUByte(msdata);
		}
	}
}
