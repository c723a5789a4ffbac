/*
 * Decodes a digger shake tree reply: a ushort result code, then a looped list of simple goods
 * rewards filled into reward.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DiggerShakeTreeMsg_67_3 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public DiggerShakeTreeMsg_67_3()
		{
		}
		
		/// <summary>
		/// 67*256 + 3 = 17155.
		/// </summary>
		public static int getCode()
		{
			return 17155;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
