/*
 * Serializes trial progress: two ushort wave counters, a map id and two signed values, grade and
 * energy cost. read and write keep one field order, and readLoop and writeLoop frame lists with a
 * short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTrialInfo : BaseProto
	{
		public ushort wave;
		public ushort waveSum;
		public uint mapid;
		public int grade;
		public int energyCost;
		
		public PTrialInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			wave = proto_util.readUShort(msdata);
			waveSum = proto_util.readUShort(msdata);
			mapid = proto_util.readUInt(msdata);
			grade = proto_util.readInt(msdata);
			energyCost = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, wave);
			proto_util.writeUShort(msdata, waveSum);
			proto_util.writeUInt(msdata, mapid);
			// grade and energyCost are signed but go through the unsigned writer; the cast keeps
			// the bits, so a grade of -2 is passed on as 4294967294.
			proto_util.writeUInt(msdata, (uint)grade);
			proto_util.writeUInt(msdata, (uint)energyCost);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTrialInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTrialInfo _v = new PTrialInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTrialInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTrialInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
