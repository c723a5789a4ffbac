/*
 * Decodes taskId and nextId, then a block of uints into visible through readLoopUInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskCommitMsg_6_4 : BaseProto
	{
		public uint taskId;
		public uint nextId;
		public List<uint> visible = new List<uint>();
		
		public TaskCommitMsg_6_4()
		{
		}
		
		/// <summary>
		/// 6*256 + 4 = 1540.
		/// </summary>
		public static int getCode()
		{
			return 1540;
		}

		public void read(MemoryStream msdata)
		{
			this.taskId = proto_util.readUInt(msdata);
			this.nextId = proto_util.readUInt(msdata);
			// This is the same uint-list read that TaskInfoMsg_6_1 and TaskVisibleMsg_6_6 use for
			// their visible fields.
			proto_util.readLoopUInt(msdata, this.visible);
		}
	}
}
