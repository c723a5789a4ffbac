/*
 * Encodes and decodes a uint key paired with a string value, key first, and frames lists of pairs
 * with a short count. read and write must keep that order.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKeyString : BaseProto
	{
		public uint key;
		/// <summary>
		/// Empty by default, so a new pair has a non-null value for writeString.
		/// </summary>
		public string val = string.Empty;
		
		public PKeyString()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			key = proto_util.readUInt(msdata);
			val = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeString(msdata, val);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKeyString> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKeyString _v = new PKeyString();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKeyString> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKeyString _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
