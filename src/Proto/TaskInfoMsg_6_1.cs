/*
 * Decodes a uint nextId, then a block of PTaskDoing entries into taskDoing, then a block of uints
 * into visible.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskInfoMsg_6_1 : BaseProto
	{
		public uint nextId;
		public List<PCustomDataType.PTaskDoing> taskDoing = new List<PCustomDataType.PTaskDoing>();
		public List<uint> visible = new List<uint>();
		
		public TaskInfoMsg_6_1()
		{
		}
		
		/// <summary>
		/// 6*256 + 1 = 1537.
		/// </summary>
		public static int getCode()
		{
			return 1537;
		}

		public void read(MemoryStream msdata)
		{
			this.nextId = proto_util.readUInt(msdata);
			PCustomDataType.PTaskDoing.readLoop(msdata, this.taskDoing);
			// The visible block follows taskDoing, so it lines up only once every PTaskDoing entry
			// has been read.
			proto_util.readLoopUInt(msdata, this.visible);
		}
	}
}
