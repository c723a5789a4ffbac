/*
 * Decodes a message whose whole body is a block of PKeyValue entries, which PKeyValue.readLoop
 * reads into times.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskFreeRefreshTimesMsg_6_25 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> times = new List<PCustomDataType.PKeyValue>();
		
		public TaskFreeRefreshTimesMsg_6_25()
		{
		}
		
		/// <summary>
		/// 6*256 + 25 = 1561.
		/// </summary>
		public static int getCode()
		{
			return 1561;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.times);
		}
	}
}
