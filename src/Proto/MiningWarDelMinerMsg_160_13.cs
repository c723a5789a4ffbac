namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarDelMinerMsg_160_13 : BaseProto
	{
		public List<uint> del = new List<uint>();
		
		public MiningWarDelMinerMsg_160_13()
		{
		}
		
		/// <summary>
		/// 160*256 + 13 = 40973.
		/// </summary>
		public static int getCode()
		{
			return 40973;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.del);
		}
	}
}
