/*
 * Holds a boss's hp, refresh time and id as unsigned values, plus a focus flag, read and written
 * in that order. The list helpers frame records with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDarkBoss : BaseProto
	{
		public uint hp;
		public uint refreshTime;
		public uint bossId;
		public bool isFocus;
		
		public PDarkBoss()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			hp = proto_util.readUInt(msdata);
			refreshTime = proto_util.readUInt(msdata);
			bossId = proto_util.readUInt(msdata);
			isFocus = proto_util.readBool(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, hp);
			proto_util.writeUInt(msdata, refreshTime);
			proto_util.writeUInt(msdata, bossId);
			proto_util.writeBool(msdata, isFocus);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDarkBoss> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDarkBoss _v = new PDarkBoss();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDarkBoss> p )
		{
			// Casting the count to short limits a list to 32767 records if the count is to match.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDarkBoss _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
