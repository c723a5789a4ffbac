/*
 * Decodes taskId, a one-byte state, star, a block of PTaskNpc entries into npcInfo, and finally
 * remainTime.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskAcceptMsg_6_2 : BaseProto
	{
		public uint taskId;
		public byte state;
		public uint star;
		public List<PCustomDataType.PTaskNpc> npcInfo = new List<PCustomDataType.PTaskNpc>();
		public uint remainTime;
		
		public TaskAcceptMsg_6_2()
		{
		}
		
		/// <summary>
		/// 6*256 + 2 = 1538.
		/// </summary>
		public static int getCode()
		{
			return 1538;
		}

		public void read(MemoryStream msdata)
		{
			this.taskId = proto_util.readUInt(msdata);
			// state is a single byte read with readUByte, between two uints.
			this.state = proto_util.readUByte(msdata);
			this.star = proto_util.readUInt(msdata);
			PCustomDataType.PTaskNpc.readLoop(msdata, this.npcInfo);
			// remainTime comes after the npcInfo block, so it lines up only once every PTaskNpc
			// entry has been read.
			this.remainTime = proto_util.readUInt(msdata);
		}
	}
}
