/*
 * Moves one ranking row (layer, name, fightPointTitle, a 16-bit rank and a customIcon string)
 * through a MemoryStream, with list helpers that frame rows by a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMysteriousPlaceRank : BaseProto
	{
		public uint layer;
		/// <summary>
		/// Declared and transferred as a uint, not a string; read and write both use the UInt
		/// helpers for it.
		/// </summary>
		public uint name;
		public uint fightPointTitle;
		public ushort rank;
		public string customIcon = string.Empty;
		
		public PMysteriousPlaceRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			layer = proto_util.readUInt(msdata);
			name = proto_util.readUInt(msdata);
			fightPointTitle = proto_util.readUInt(msdata);
			// rank is the only 16-bit field here, and customIcon, the only variable-length one,
			// ends the row.
			rank = proto_util.readUShort(msdata);
			customIcon = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, layer);
			proto_util.writeUInt(msdata, name);
			proto_util.writeUInt(msdata, fightPointTitle);
			proto_util.writeUShort(msdata, rank);
			proto_util.writeString(msdata, customIcon);
		}
		
		/// <summary>
		/// Entries are appended after any already in p; a zero or negative count from the stream
		/// reads none.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PMysteriousPlaceRank> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMysteriousPlaceRank _v = new PMysteriousPlaceRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMysteriousPlaceRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMysteriousPlaceRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
