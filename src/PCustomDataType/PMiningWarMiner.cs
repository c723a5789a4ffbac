/*
 * Carries a mining-war miner as minerId, employerName and a 16-bit minerLevel, all fixed-width,
 * and moves single entries or counted lists of them through a MemoryStream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMiningWarMiner : BaseProto
	{
		public uint minerId;
		public uint employerName;
		/// <summary>
		/// minerLevel is an unsigned 16-bit value, so it holds 0 to 65535.
		/// </summary>
		public ushort minerLevel;
		
		public PMiningWarMiner()
		{
		}
		
		/// <summary>
		/// No field has a variable length, so every entry occupies the same number of bytes in the
		/// stream.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			minerId = proto_util.readUInt(msdata);
			employerName = proto_util.readUInt(msdata);
			minerLevel = proto_util.readUShort(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, minerId);
			proto_util.writeUInt(msdata, employerName);
			proto_util.writeUShort(msdata, minerLevel);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMiningWarMiner> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMiningWarMiner _v = new PMiningWarMiner();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// writeLoop and readLoop must be used as a pair: the list has no end marker besides the
		/// leading count.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PMiningWarMiner> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMiningWarMiner _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
