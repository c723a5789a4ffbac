/*
 * Message holding a list of PTaskCount entries, which read fills from the given stream through
 * that type's readLoop.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{	
	public class TaskTaskCountMsg_6_9 : BaseProto
	{
		public List<PCustomDataType.PTaskCount> list = new List<PCustomDataType.PTaskCount>();

		public TaskTaskCountMsg_6_9()
		{
		}

		public static int getCode()
		{
			// 1545 is 6*256+9, matching the _6_9 suffix of the class name.
			return 1545;
		}


		public void read(MemoryStream msdata)
		{
            PCustomDataType.PTaskCount.readLoop(msdata,list);
		}
	}//end class TaskTaskCountMsg_6_9
}//end namespace Proto
