/*
 * Decodes a notice message. read takes an unsigned 32-bit type first, then
 * PActivityNotice.readLoop fills info from the bytes that follow, so type must be read before the
 * list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActivityNoticeMsg_29_40 : BaseProto
	{
		public uint type;
		public List<PCustomDataType.PActivityNotice> info = new List<PCustomDataType.PActivityNotice>();
		
		public GiftActivityNoticeMsg_29_40()
		{
		}
		
		/// <summary>
		/// 29*256 + 40 = 7464.
		/// </summary>
		public static int getCode()
		{
			return 7464;
		}

		public void read(MemoryStream msdata)
		{
			this.type = proto_util.readUInt(msdata);
			PCustomDataType.PActivityNotice.readLoop(msdata, this.info);
		}
	}
}
