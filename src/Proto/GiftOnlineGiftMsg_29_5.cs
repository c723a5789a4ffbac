/*
 * Decodes message 7429: a uint remainTime, a list of byte values, then a trailing byte type.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftOnlineGiftMsg_29_5 : BaseProto
	{
		public uint remainTime;
		public List<byte> list = new List<byte>();
		public byte type;
		
		public GiftOnlineGiftMsg_29_5()
		{
		}
		
		/// <summary>
		/// 29*256 + 5 = 7429.
		/// </summary>
		public static int getCode()
		{
			return 7429;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTime = proto_util.readUInt(msdata);
			proto_util.readLoopUByte(msdata, this.list);
			// type follows the list, so it lands correctly only if the list reader consumed
			// exactly its own entries.
			this.type = proto_util.readUByte(msdata);
		}
	}
}
