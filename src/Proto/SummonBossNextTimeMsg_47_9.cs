/*
 * Decodes a message whose whole body is a block of PSummonNextTime entries, which
 * PSummonNextTime.readLoop reads into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SummonBossNextTimeMsg_47_9 : BaseProto
	{
		public List<PCustomDataType.PSummonNextTime> list = new List<PCustomDataType.PSummonNextTime>();
		
		public SummonBossNextTimeMsg_47_9()
		{
		}
		
		/// <summary>
		/// 47*256 + 9 = 12041.
		/// </summary>
		public static int getCode()
		{
			return 12041;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PSummonNextTime.readLoop(msdata, this.list);
		}
	}
}
