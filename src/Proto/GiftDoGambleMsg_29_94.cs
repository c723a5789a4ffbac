/*
 * Decodes a result made of a 16-bit code, a list of unsigned 32-bit reward values, an unsigned id,
 * then a list of PGoodsSimple entries. id sits between the two lists, so the reward list must be
 * fully consumed before id is read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftDoGambleMsg_29_94 : BaseProto
	{
		public ushort code;
		public List<uint> reward = new List<uint>();
		public uint id;
		public List<PCustomDataType.PGoodsSimple> goodsList = new List<PCustomDataType.PGoodsSimple>();
		
		public GiftDoGambleMsg_29_94()
		{
		}
		
		/// <summary>
		/// 29*256 + 94 = 7518.
		/// </summary>
		public static int getCode()
		{
			return 7518;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			proto_util.readLoopUInt(msdata, this.reward);
			this.id = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.goodsList);
		}
	}
}
