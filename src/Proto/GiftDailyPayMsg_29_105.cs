/*
 * Decodes a message of two unsigned 32-bit values, id and hasPay, followed by a list of
 * PDailyPayGrade entries. The two scalars must be read first so that the list starts at the right
 * byte.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftDailyPayMsg_29_105 : BaseProto
	{
		public uint id;
		public uint hasPay;
		public List<PCustomDataType.PDailyPayGrade> list = new List<PCustomDataType.PDailyPayGrade>();
		
		public GiftDailyPayMsg_29_105()
		{
		}
		
		/// <summary>
		/// 29*256 + 105 = 7529.
		/// </summary>
		public static int getCode()
		{
			return 7529;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.hasPay = proto_util.readUInt(msdata);
			PCustomDataType.PDailyPayGrade.readLoop(msdata, this.list);
		}
	}
}
