namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The flower log of the asked type and page (52_11): the gifts as the server's flower history
	/// (FlowerGlobalHistoryMsg_52_8) lists them, the same PFlowerGlobal record.
	/// </summary>
	public class FlowerFlowerLogMsg_52_11 : BaseProto
	{
		public List<PCustomDataType.PFlowerGlobal> list = new List<PCustomDataType.PFlowerGlobal>();
		
		public FlowerFlowerLogMsg_52_11()
		{
		}
		
		/// <summary>
		/// 52*256 + 11 = 13323.
		/// </summary>
		public static int getCode()
		{
			return 13323;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PFlowerGlobal.readLoop(msdata, list);
		}
	}
}
