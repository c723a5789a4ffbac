/*
 * Decodes a message numbered 1313 into a ushort code and two lists of PKeyValue pairs, list then
 * secondList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsCalcFightMsg_5_33 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PKeyValue> secondList = new List<PCustomDataType.PKeyValue>();
		
		public GoodsCalcFightMsg_5_33()
		{
		}
		
		/// <summary>
		/// 5*256 + 33 = 1313.
		/// </summary>
		public static int getCode()
		{
			return 1313;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
			// Both lists use the same reader, so only their order tells them apart: the first run
			// fills list and the next fills secondList.
			PCustomDataType.PKeyValue.readLoop(msdata, this.secondList);
		}
	}
}
