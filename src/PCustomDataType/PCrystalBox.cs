/*
 * Holds four unsigned values, fatalism, otherFatalism, isReward and isPurchase, read and written
 * in that order. The two is-prefixed values are plain uints on the stream, not bools, so any
 * nonzero value comes through unchanged.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PCrystalBox : BaseProto
	{
		public uint fatalism;
		public uint otherFatalism;
		public uint isReward;
		public uint isPurchase;
		
		public PCrystalBox()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			fatalism = proto_util.readUInt(msdata);
			otherFatalism = proto_util.readUInt(msdata);
			isReward = proto_util.readUInt(msdata);
			isPurchase = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, fatalism);
			proto_util.writeUInt(msdata, otherFatalism);
			proto_util.writeUInt(msdata, isReward);
			proto_util.writeUInt(msdata, isPurchase);
		}
		
		public static void readLoop( MemoryStream msdata, List<PCrystalBox> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PCrystalBox _v = new PCrystalBox();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCrystalBox> p )
		{
			// The list size must stay within short range, at most 32767, for readLoop to read back
			// the same number.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PCrystalBox _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
