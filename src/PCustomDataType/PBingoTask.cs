/*
 * Holds five unsigned values and moves them to and from a MemoryStream through proto_util, and
 * read consumes them in exactly the order write produces them. readLoop and writeLoop frame a list
 * as a short count followed by that many records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBingoTask : BaseProto
	{
		public uint id;
		public uint sum;
		public uint propId;
		public uint itemNum;
		public uint type;
		
		public PBingoTask()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			propId = proto_util.readUInt(msdata);
			itemNum = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, sum);
			proto_util.writeUInt(msdata, propId);
			proto_util.writeUInt(msdata, itemNum);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBingoTask> p )
		{
			// A zero or negative count reads nothing. Records are appended to p without clearing
			// it first.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBingoTask _v = new PBingoTask();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBingoTask> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBingoTask _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
