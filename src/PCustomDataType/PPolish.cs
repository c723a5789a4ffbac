/*
 * Serializes four attribute values, three unsigned and a signed slot, in one fixed order used by
 * both read and write. readLoop and writeLoop frame lists of them with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPolish : BaseProto
	{
		public uint attrId;
		public uint attrVal;
		public uint attrKey;
		public int slot;
		
		public PPolish()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			attrId = proto_util.readUInt(msdata);
			attrVal = proto_util.readUInt(msdata);
			attrKey = proto_util.readUInt(msdata);
			slot = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, attrId);
			proto_util.writeUInt(msdata, attrVal);
			proto_util.writeUInt(msdata, attrKey);
			// slot goes through writeUInt after a bit-preserving cast, so a slot of -1 goes out as
			// 4294967295, while read uses readInt for it.
			proto_util.writeUInt(msdata, (uint)slot);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPolish> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPolish _v = new PPolish();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPolish> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPolish _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
