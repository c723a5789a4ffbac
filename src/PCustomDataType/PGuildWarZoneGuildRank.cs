/*
 * Defines a record with no fields whose read and write touch no bytes; only the list count from
 * readLoop and writeLoop reaches the stream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildWarZoneGuildRank : BaseProto
	{
		
		public PGuildWarZoneGuildRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildWarZoneGuildRank> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildWarZoneGuildRank _v = new PGuildWarZoneGuildRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// The list's length is all that survives a round trip, and the short cast caps it at
		/// 32767.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PGuildWarZoneGuildRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarZoneGuildRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
