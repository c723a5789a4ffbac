/*
 * Serializes a role attribute record to and from a MemoryStream via proto_util, with read
 * mirroring write field for field. The nested POtherDefAttr is read into the instance already held
 * in attr, so readLoop creates a fresh PRoleAttr for each record rather than reusing one.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRoleAttr : BaseProto
	{
		public uint loveId;
		public string loveName = string.Empty;
		public uint charm;
		public uint loveIntimate;
		public POtherDefAttr attr = new POtherDefAttr();
		public uint id;
		
		public PRoleAttr()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			loveId = proto_util.readUInt(msdata);
			loveName = proto_util.readString(msdata);
			charm = proto_util.readUInt(msdata);
			loveIntimate = proto_util.readUInt(msdata);
			attr.read(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, loveId);
			proto_util.writeString(msdata, loveName);
			proto_util.writeUInt(msdata, charm);
			proto_util.writeUInt(msdata, loveIntimate);
			attr.write(msdata);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRoleAttr> p )
		{
			// A count of zero or less yields no iterations; new records are appended after
			// whatever p already holds.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRoleAttr _v = new PRoleAttr();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRoleAttr> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRoleAttr _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
