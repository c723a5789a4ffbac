/*
 * Holds a boss id, a reborn time and a focus value as three unsigned fields, read and written in
 * the same order. readLoop and writeLoop add a short count before a list.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBossSimple : BaseProto
	{
		public uint bossId;
		public uint rebornTime;
		public uint focus;
		
		public PBossSimple()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			bossId = proto_util.readUInt(msdata);
			rebornTime = proto_util.readUInt(msdata);
			focus = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, bossId);
			proto_util.writeUInt(msdata, rebornTime);
			proto_util.writeUInt(msdata, focus);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBossSimple> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBossSimple _v = new PBossSimple();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBossSimple> p )
		{
			// Counts above 32767 do not fit the short cast, so lists must stay within that size
			// for readLoop to see the same number.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBossSimple _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
