/*
 * Serializes one result row: a name followed by five unsigned 32-bit counters, read and written in
 * matching order, plus list helpers that frame rows with a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMdResult : BaseProto
	{
		/// <summary>
		/// Starts as an empty string so a freshly built row never holds null before read runs.
		/// </summary>
		public string name = string.Empty;
		public uint lvl;
		public uint kill;
		public uint die;
		public uint coinTimes;
		public uint crossCoin;
		
		public PMdResult()
		{
		}
		
		/// <summary>
		/// Any change to field order or type here needs the same change in write, since neither
		/// side tags its fields.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			lvl = proto_util.readUInt(msdata);
			kill = proto_util.readUInt(msdata);
			die = proto_util.readUInt(msdata);
			coinTimes = proto_util.readUInt(msdata);
			crossCoin = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeUInt(msdata, kill);
			proto_util.writeUInt(msdata, die);
			proto_util.writeUInt(msdata, coinTimes);
			proto_util.writeUInt(msdata, crossCoin);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMdResult> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMdResult _v = new PMdResult();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// The count goes out before any row, and readLoop uses it as its loop bound, so it must
		/// equal the number of rows that follow.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PMdResult> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMdResult _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
