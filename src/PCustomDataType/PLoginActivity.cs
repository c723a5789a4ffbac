/*
 * Describes an activity with its per-day states, timings and a description. read decodes the
 * nested PLoginActivityState list first, then the scalar fields, then the string, and write emits
 * the same sequence. The state list must therefore be fully consumed before restTime can be found.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLoginActivity : BaseProto
	{
		public List<PLoginActivityState> status = new List<PLoginActivityState>();
		public uint restTime;
		public int endTime;
		public byte type;
		public int startTime;
		public uint id;
		public string desc = string.Empty;
		
		public PLoginActivity()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			PLoginActivityState.readLoop(msdata, status);
			restTime = proto_util.readUInt(msdata);
			endTime = proto_util.readInt(msdata);
			type = proto_util.readUByte(msdata);
			startTime = proto_util.readInt(msdata);
			id = proto_util.readUInt(msdata);
			desc = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			PLoginActivityState.writeLoop(msdata, status);
			proto_util.writeUInt(msdata, restTime);
			// endTime and startTime are signed ints written through writeUInt with a
			// bit-preserving cast, and read takes them back with readInt.
			proto_util.writeUInt(msdata, (uint)endTime);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, (uint)startTime);
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, desc);
		}
		
		/// <summary>
		/// Each PLoginActivity that is read reads a nested list of its own, and each state in that
		/// list reads its own reward list, so one count here can pull in several levels of framed
		/// data.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PLoginActivity> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLoginActivity _v = new PLoginActivity();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLoginActivity> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLoginActivity _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
