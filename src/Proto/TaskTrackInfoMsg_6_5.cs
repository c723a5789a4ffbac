/*
 * Decodes a uint taskId, a signed int state, and then a block of PTaskTrack entries into track.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskTrackInfoMsg_6_5 : BaseProto
	{
		public uint taskId;
		public int state;
		public List<PCustomDataType.PTaskTrack> track = new List<PCustomDataType.PTaskTrack>();
		
		public TaskTrackInfoMsg_6_5()
		{
		}
		
		/// <summary>
		/// 6*256 + 5 = 1541.
		/// </summary>
		public static int getCode()
		{
			return 1541;
		}

		public void read(MemoryStream msdata)
		{
			this.taskId = proto_util.readUInt(msdata);
			// state is read with readInt and stored as a signed int, unlike the byte state in
			// TaskAcceptMsg_6_2.
			this.state = proto_util.readInt(msdata);
			PCustomDataType.PTaskTrack.readLoop(msdata, this.track);
		}
	}
}
