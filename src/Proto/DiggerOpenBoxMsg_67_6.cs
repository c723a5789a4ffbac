/*
 * Decodes a digger open box reply: a ushort result code, then a looped list of simple goods
 * rewards.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DiggerOpenBoxMsg_67_6 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public DiggerOpenBoxMsg_67_6()
		{
		}
		
		/// <summary>
		/// 67*256 + 6 = 17158.
		/// </summary>
		public static int getCode()
		{
			return 17158;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
