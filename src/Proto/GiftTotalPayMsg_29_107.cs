/*
 * Decodes message 7531: three uint values (id, diam and rate), followed by a list of
 * PTotalPayGrade entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftTotalPayMsg_29_107 : BaseProto
	{
		public uint id;
		public uint diam;
		public uint rate;
		public List<PCustomDataType.PTotalPayGrade> list = new List<PCustomDataType.PTotalPayGrade>();
		
		public GiftTotalPayMsg_29_107()
		{
		}
		
		/// <summary>
		/// 29*256 + 107 = 7531.
		/// </summary>
		public static int getCode()
		{
			return 7531;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.diam = proto_util.readUInt(msdata);
			this.rate = proto_util.readUInt(msdata);
			// The list comes last, so nothing more is read once its entries are done, and the
			// three fixed uints sit at the start of the body.
			PCustomDataType.PTotalPayGrade.readLoop(msdata, this.list);
		}
	}
}
