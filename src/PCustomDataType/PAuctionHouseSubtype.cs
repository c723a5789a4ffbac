/*
 * Holds one subtype entry: an int subtype, a name string and a uint count, serialized in that
 * order, with the short-counted list helpers.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PAuctionHouseSubtype : BaseProto
	{
		public int subtype;
		/// <summary>
		/// name starts empty, so an unread instance still has non-null text.
		/// </summary>
		public string name = string.Empty;
		public uint count;
		
		public PAuctionHouseSubtype()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			subtype = proto_util.readInt(msdata);
			name = proto_util.readString(msdata);
			count = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// subtype is sent through writeUInt as its uint cast and read back with readInt.
			proto_util.writeUInt(msdata, (uint)subtype);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, count);
		}
		
		public static void readLoop( MemoryStream msdata, List<PAuctionHouseSubtype> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PAuctionHouseSubtype _v = new PAuctionHouseSubtype();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PAuctionHouseSubtype> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAuctionHouseSubtype _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
