/*
 * Decodes two uints, taskId and then star, in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskRefreshStarMsg_6_24 : BaseProto
	{
		public uint taskId;
		public uint star;
		
		public TaskRefreshStarMsg_6_24()
		{
		}
		
		/// <summary>
		/// 6*256 + 24 = 1560.
		/// </summary>
		public static int getCode()
		{
			return 1560;
		}

		public void read(MemoryStream msdata)
		{
			this.taskId = proto_util.readUInt(msdata);
			this.star = proto_util.readUInt(msdata);
		}
	}
}
