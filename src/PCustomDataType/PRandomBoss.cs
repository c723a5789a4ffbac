/*
 * Serializes a record of unsigned and signed values plus a list of unsigned ids, all in one order
 * shared by read and write. The list sits in the middle and is handled by proto_util's
 * readLoopUInt and writeLoopUInt, so every field after it depends on how that list is encoded.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRandomBoss : BaseProto
	{
		public uint id;
		public uint bossState;
		public uint bornBoss;
		public int betRate;
		public uint restEnterTimes;
		public uint rewardState;
		public List<uint> betBoss = new List<uint>();
		public uint rewardInfo;
		public int bornHour;
		public int bornMin;
		
		public PRandomBoss()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			bossState = proto_util.readUInt(msdata);
			bornBoss = proto_util.readUInt(msdata);
			betRate = proto_util.readInt(msdata);
			restEnterTimes = proto_util.readUInt(msdata);
			rewardState = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, betBoss);
			rewardInfo = proto_util.readUInt(msdata);
			bornHour = proto_util.readInt(msdata);
			bornMin = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, bossState);
			proto_util.writeUInt(msdata, bornBoss);
			// betRate, bornHour and bornMin are signed and pass through an unchecked cast to uint
			// that keeps their bits, so -1 goes out as 4294967295.
			proto_util.writeUInt(msdata, (uint)betRate);
			proto_util.writeUInt(msdata, restEnterTimes);
			proto_util.writeUInt(msdata, rewardState);
			proto_util.writeLoopUInt(msdata, betBoss);
			proto_util.writeUInt(msdata, rewardInfo);
			proto_util.writeUInt(msdata, (uint)bornHour);
			proto_util.writeUInt(msdata, (uint)bornMin);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRandomBoss> p )
		{
			// Each iteration builds a fresh PRandomBoss, so its betBoss list starts empty before
			// read fills it.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRandomBoss _v = new PRandomBoss();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRandomBoss> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRandomBoss _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
