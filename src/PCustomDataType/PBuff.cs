/*
 * One buff entry with a short level, an id, a byte type, a value, a debuff flag, a last effect
 * time, args and a signed overlap. read and write list the fields in the same order with the same
 * proto_util type on each side, except for overlap. The static helpers frame a list with a short
 * count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBuff : BaseProto
	{
		public ushort lvl;
		public uint id;
		public byte type;
		public uint val;
		public uint isDebuff;
		public uint lastEffectTime;
		public uint args;
		public int overlap;
		
		public PBuff()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			lvl = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			val = proto_util.readUInt(msdata);
			isDebuff = proto_util.readUInt(msdata);
			lastEffectTime = proto_util.readUInt(msdata);
			args = proto_util.readUInt(msdata);
			// overlap is read with readInt but written with writeUInt after a cast that keeps the
			// bits, so a value of -3 is sent as 4294967293.
			overlap = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, val);
			proto_util.writeUInt(msdata, isDebuff);
			proto_util.writeUInt(msdata, lastEffectTime);
			proto_util.writeUInt(msdata, args);
			proto_util.writeUInt(msdata, (uint)overlap);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBuff> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBuff _v = new PBuff();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBuff> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBuff _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
