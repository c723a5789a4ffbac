/*
 * Decodes message 35841, whose body is only a sequence of PTaskNpc entries that read passes to
 * PTaskNpc.readLoop to fill npcList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InvasionNpcInfoMsg_140_1 : BaseProto
	{
		public List<PCustomDataType.PTaskNpc> npcList = new List<PCustomDataType.PTaskNpc>();
		
		public InvasionNpcInfoMsg_140_1()
		{
		}
		
		/// <summary>
		/// 140*256 + 1 = 35841.
		/// </summary>
		public static int getCode()
		{
			return 35841;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTaskNpc.readLoop(msdata, this.npcList);
		}
	}
}
