/*
 * Serializes one ranking activity: id, rankType, endTime, a signed myRank, then a
 * PRankActivityRole list, state and a PKeyValue list, in the same order in read and write. Each
 * nested list is handed to its element type's own loop, which writes the short count first.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRankActivity : BaseProto
	{
		public uint id;
		public uint rankType;
		public uint endTime;
		public int myRank;
		public List<PRankActivityRole> role = new List<PRankActivityRole>();
		public uint state;
		public List<PKeyValue> goalReward = new List<PKeyValue>();
		
		public PRankActivity()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			rankType = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			myRank = proto_util.readInt(msdata);
			PRankActivityRole.readLoop(msdata, role);
			state = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, goalReward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, rankType);
			proto_util.writeUInt(msdata, endTime);
			// myRank is signed; the cast to uint keeps its bits, so -1 leaves as 4294967295.
			proto_util.writeUInt(msdata, (uint)myRank);
			PRankActivityRole.writeLoop(msdata, role);
			proto_util.writeUInt(msdata, state);
			PKeyValue.writeLoop(msdata, goalReward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRankActivity> p )
		{
			// A fresh instance per element means role and goalReward start empty before each read.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRankActivity _v = new PRankActivity();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRankActivity> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRankActivity _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
