namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PubgInfoMsg_130_1 : BaseProto
	{
		public List<uint> finalWinner = new List<uint>();
		
		public PubgInfoMsg_130_1()
		{
		}
		
		/// <summary>
		/// 130*256 + 1 = 33281.
		/// </summary>
		public static int getCode()
		{
			return 33281;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.finalWinner);
		}
	}
}
