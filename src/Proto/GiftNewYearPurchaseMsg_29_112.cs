/*
 * Decodes message 7536 as two single bytes, isOpen then isClose, followed by a uint endTime. Both
 * flags stay raw bytes rather than bools.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftNewYearPurchaseMsg_29_112 : BaseProto
	{
		public byte isOpen;
		public byte isClose;
		public uint endTime;
		
		public GiftNewYearPurchaseMsg_29_112()
		{
		}
		
		/// <summary>
		/// 29*256 + 112 = 7536.
		/// </summary>
		public static int getCode()
		{
			return 7536;
		}

		/// <summary>
		/// The two byte reads come first, so endTime begins right after isClose.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.isOpen = proto_util.readUByte(msdata);
			this.isClose = proto_util.readUByte(msdata);
			this.endTime = proto_util.readUInt(msdata);
		}
	}
}
