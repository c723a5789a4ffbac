/*
 * Reads and writes a ranking entry: position, a PRoleDisplay list, user id, name, a list of
 * unsigned values, the classify string and job. The two nested lists and two strings are
 * interleaved in an order that read and write must keep.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRank : BaseProto
	{
		public uint pos;
		public List<PRoleDisplay> display = new List<PRoleDisplay>();
		public uint userid;
		public string name = string.Empty;
		public List<uint> data = new List<uint>();
		public string classify = string.Empty;
		public uint job;
		
		public PRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUInt(msdata);
			// The display list is read right after pos and appended to the existing list.
			PRoleDisplay.readLoop(msdata, display);
			userid = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			// data uses proto_util's list helper for plain uints rather than a per-type readLoop.
			proto_util.readLoopUInt(msdata, data);
			classify = proto_util.readString(msdata);
			job = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, pos);
			PRoleDisplay.writeLoop(msdata, display);
			proto_util.writeUInt(msdata, userid);
			proto_util.writeString(msdata, name);
			proto_util.writeLoopUInt(msdata, data);
			proto_util.writeString(msdata, classify);
			proto_util.writeUInt(msdata, job);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRank> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRank _v = new PRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
