/*
 * Decodes a message whose whole body is one uint, which read stores in taskType.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskFinishMsg_6_8 : BaseProto
	{
		public uint taskType;
		
		public TaskFinishMsg_6_8()
		{
		}
		
		/// <summary>
		/// 6*256 + 8 = 1544.
		/// </summary>
		public static int getCode()
		{
			return 1544;
		}

		public void read(MemoryStream msdata)
		{
			this.taskType = proto_util.readUInt(msdata);
		}
	}
}
