/*
 * Encodes and decodes a guild war match state of round, stage and betStatus, and frames lists of
 * them with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildWarMatch : BaseProto
	{
		public uint round;
		/// <summary>
		/// stage is a single byte, read with readUByte and written with writeUByte between two uint
		/// fields, so its width fixes where betStatus starts.
		/// </summary>
		public byte stage;
		public uint betStatus;
		
		public PGuildWarMatch()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			round = proto_util.readUInt(msdata);
			stage = proto_util.readUByte(msdata);
			betStatus = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, round);
			proto_util.writeUByte(msdata, stage);
			proto_util.writeUInt(msdata, betStatus);
		}
		
		/// <summary>
		/// Appends to p without clearing it.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PGuildWarMatch> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildWarMatch _v = new PGuildWarMatch();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildWarMatch> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarMatch _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
