/*
 * Holds one activity's actId, endTime, id and startTime as uints. The stream order is actId,
 * endTime, id, startTime, with the end before the start, so read and write must keep exactly this
 * sequence.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActivityStatus : BaseProto
	{
		public uint actId;
		public uint endTime;
		public uint id;
		public uint startTime;
		
		public PActivityStatus()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			actId = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			startTime = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, actId);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, startTime);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActivityStatus> p )
		{
			// Appends s records to p; an s of 0 or less adds none.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActivityStatus _v = new PActivityStatus();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActivityStatus> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActivityStatus _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
