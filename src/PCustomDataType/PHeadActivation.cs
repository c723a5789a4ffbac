/*
 * Encodes and decodes a record of four unsigned ints: id, isActivation, isClose and print. Lists
 * of records are framed with a short count. The two is-prefixed fields are uints on the wire, not
 * bools, so they are written with writeUInt like the rest.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHeadActivation : BaseProto
	{
		public uint id;
		public uint isActivation;
		public uint isClose;
		public uint print;
		
		public PHeadActivation()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			isActivation = proto_util.readUInt(msdata);
			isClose = proto_util.readUInt(msdata);
			print = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, isActivation);
			proto_util.writeUInt(msdata, isClose);
			proto_util.writeUInt(msdata, print);
		}
		
		/// <summary>
		/// Appends to p without clearing it.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PHeadActivation> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHeadActivation _v = new PHeadActivation();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PHeadActivation> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHeadActivation _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
