/*
 * Serializes a subjob record made of a uint list, an id and a nested list of PSubjobSkill entries.
 * The two lists sit on either side of id and each has its own loop helper, so read must call
 * readLoopUInt, readUInt and PSubjobSkill.readLoop in exactly the order write uses.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSubjob : BaseProto
	{
		public List<uint> productList = new List<uint>();
		public uint id;
		public List<PSubjobSkill> skills = new List<PSubjobSkill>();
		
		public PSubjob()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			proto_util.readLoopUInt(msdata, productList);
			id = proto_util.readUInt(msdata);
			PSubjobSkill.readLoop(msdata, skills);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeLoopUInt(msdata, productList);
			proto_util.writeUInt(msdata, id);
			PSubjobSkill.writeLoop(msdata, skills);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSubjob> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSubjob _v = new PSubjob();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSubjob> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSubjob _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
