/*
 * Holds six uint fields, exp, count, breakThrough, lvl, isOur and isOpp, serialized through
 * proto_util in exactly that order. read and write must list them identically, since the fields
 * are told apart only by position.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBestWish : BaseProto
	{
		public uint exp;
		public uint count;
		public uint breakThrough;
		public uint lvl;
		public uint isOur;
		public uint isOpp;
		
		public PBestWish()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			exp = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			breakThrough = proto_util.readUInt(msdata);
			lvl = proto_util.readUInt(msdata);
			isOur = proto_util.readUInt(msdata);
			isOpp = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUInt(msdata, breakThrough);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeUInt(msdata, isOur);
			proto_util.writeUInt(msdata, isOpp);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBestWish> p )
		{
			// A short count prefixes the list. Each record's six fields are read before the next
			// record starts, and p is appended to rather than replaced.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBestWish _v = new PBestWish();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBestWish> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBestWish _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
