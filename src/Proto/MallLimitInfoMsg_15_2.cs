/*
 * Decodes message 15/2: first a single byte page, then a sequence of PLimitGoods entries that
 * PLimitGoods.readLoop puts into limit, which is initialised empty before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallLimitInfoMsg_15_2 : BaseProto
	{
		public byte page;
		public List<PCustomDataType.PLimitGoods> limit = new List<PCustomDataType.PLimitGoods>();
		
		public MallLimitInfoMsg_15_2()
		{
		}
		
		/// <summary>
		/// 15*256 + 2 = 3842.
		/// </summary>
		public static int getCode()
		{
			return 3842;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUByte(msdata);
			PCustomDataType.PLimitGoods.readLoop(msdata, this.limit);
		}
	}
}
