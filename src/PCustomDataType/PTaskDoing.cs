/*
 * Describes one task in progress and serializes it with two nested lists in the middle: PTaskTrack
 * entries and then PTaskNpc entries, each framed by its own loop helper. Fixed fields sit before
 * and after those lists, so remainTime and star are only reached once both lists are fully read.
 * read and write must keep this order.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTaskDoing : BaseProto
	{
		public uint taskId;
		public byte state;
		/// <summary>
		/// Both lists start empty, so each new PTaskDoing from readLoop gets its own entries.
		/// </summary>
		public List<PTaskTrack> track = new List<PTaskTrack>();
		public List<PTaskNpc> npcInfo = new List<PTaskNpc>();
		public uint remainTime;
		public uint star;
		
		public PTaskDoing()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			taskId = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			PTaskTrack.readLoop(msdata, track);
			PTaskNpc.readLoop(msdata, npcInfo);
			remainTime = proto_util.readUInt(msdata);
			star = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, taskId);
			proto_util.writeUByte(msdata, state);
			PTaskTrack.writeLoop(msdata, track);
			PTaskNpc.writeLoop(msdata, npcInfo);
			proto_util.writeUInt(msdata, remainTime);
			proto_util.writeUInt(msdata, star);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTaskDoing> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTaskDoing _v = new PTaskDoing();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTaskDoing> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTaskDoing _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
