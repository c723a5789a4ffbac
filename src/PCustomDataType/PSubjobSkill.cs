/*
 * Converts one skill entry of three uint fields, exp, id and level, to and from a MemoryStream.
 * PSubjob reads and writes its skills list through readLoop and writeLoop, which put a short count
 * before the entries and append parsed entries to the target list.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSubjobSkill : BaseProto
	{
		public uint exp;
		public uint id;
		public uint level;
		
		public PSubjobSkill()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			exp = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			level = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, level);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSubjobSkill> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSubjobSkill _v = new PSubjobSkill();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSubjobSkill> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSubjobSkill _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
