/*
 * Decodes a ushort code followed by a block of PGoodsSimple entries, which PGoodsSimple.readLoop
 * reads into reward.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeExchangeMsg_74_3 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public StarMazeExchangeMsg_74_3()
		{
		}
		
		/// <summary>
		/// 74*256 + 3 = 18947.
		/// </summary>
		public static int getCode()
		{
			return 18947;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// Has to run after the code read, because the reward entries start where the ushort
			// ends.
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
