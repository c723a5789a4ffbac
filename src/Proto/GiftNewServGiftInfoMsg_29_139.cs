/*
 * Decodes message 7563: a uint expire, followed by a list of byte values read into typeList by
 * readLoopUByte.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftNewServGiftInfoMsg_29_139 : BaseProto
	{
		public uint expire;
		/// <summary>
		/// Created with the object, so readLoopUByte always receives a list to fill.
		/// </summary>
		public List<byte> typeList = new List<byte>();
		
		public GiftNewServGiftInfoMsg_29_139()
		{
		}
		
		/// <summary>
		/// 29*256 + 139 = 7563.
		/// </summary>
		public static int getCode()
		{
			return 7563;
		}

		public void read(MemoryStream msdata)
		{
			this.expire = proto_util.readUInt(msdata);
			proto_util.readLoopUByte(msdata, this.typeList);
		}
	}
}
