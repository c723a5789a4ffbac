namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsCalcFightMsg_5_33 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue64> list = new List<PCustomDataType.PKeyValue64>();
		public List<PCustomDataType.PKeyValue64> secondList = new List<PCustomDataType.PKeyValue64>();
		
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
			PCustomDataType.PKeyValue64.readLoop(msdata, this.list);
			PCustomDataType.PKeyValue64.readLoop(msdata, this.secondList);
		}
	}
}
