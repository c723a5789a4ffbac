/*
 * Decodes message 7541: a ushort code followed by a list of PGiftTeilTribute entries, the same
 * entry type that message 7540 carries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftTeilTributeBuyMsg_29_117 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// Created before read, so the loop reader always has a list to fill.
		/// </summary>
		public List<PCustomDataType.PGiftTeilTribute> list = new List<PCustomDataType.PGiftTeilTribute>();
		
		public GiftTeilTributeBuyMsg_29_117()
		{
		}
		
		/// <summary>
		/// 29*256 + 117 = 7541.
		/// </summary>
		public static int getCode()
		{
			return 7541;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGiftTeilTribute.readLoop(msdata, this.list);
		}
	}
}
