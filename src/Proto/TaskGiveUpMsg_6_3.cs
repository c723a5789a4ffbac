/*
 * Decodes a single uint into taskId, and read takes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskGiveUpMsg_6_3 : BaseProto
	{
		public uint taskId;
		
		public TaskGiveUpMsg_6_3()
		{
		}
		
		/// <summary>
		/// 6*256 + 3 = 1539.
		/// </summary>
		public static int getCode()
		{
			return 1539;
		}

		public void read(MemoryStream msdata)
		{
			this.taskId = proto_util.readUInt(msdata);
		}
	}
}
