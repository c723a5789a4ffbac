/*
 * Encodes and decodes a fixed sequence of seven numeric guild settings, and frames lists of them
 * with a short count. read and write must keep the same order and helpers: three unsigned ints,
 * the signed activeValue, fightPoint, then two single bytes.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildBasicInfoOther : BaseProto
	{
		public uint applyAutoFlag;
		public uint applyAutoData;
		public uint fund;
		public int activeValue;
		public uint fightPoint;
		public byte lvlLimit;
		public byte autoAcceptStudent;
		
		public PGuildBasicInfoOther()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			applyAutoFlag = proto_util.readUInt(msdata);
			applyAutoData = proto_util.readUInt(msdata);
			fund = proto_util.readUInt(msdata);
			activeValue = proto_util.readInt(msdata);
			fightPoint = proto_util.readUInt(msdata);
			// lvlLimit and autoAcceptStudent are single bytes, read with readUByte to match
			// writeUByte.
			lvlLimit = proto_util.readUByte(msdata);
			autoAcceptStudent = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, applyAutoFlag);
			proto_util.writeUInt(msdata, applyAutoData);
			proto_util.writeUInt(msdata, fund);
			// The (uint) cast keeps the bits, so an activeValue of -5 goes out as 4294967291, and
			// read takes it back with readInt.
			proto_util.writeUInt(msdata, (uint)activeValue);
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUByte(msdata, lvlLimit);
			proto_util.writeUByte(msdata, autoAcceptStudent);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildBasicInfoOther> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildBasicInfoOther _v = new PGuildBasicInfoOther();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildBasicInfoOther> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildBasicInfoOther _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
