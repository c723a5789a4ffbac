/*
 * Encodes one passport level reward as lvl, type and actId, three unsigned 32-bit values, and
 * moves single rewards or counted lists through a MemoryStream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPassportLvlReward : BaseProto
	{
		public uint lvl;
		public uint type;
		public uint actId;
		
		public PPassportLvlReward()
		{
		}
		
		/// <summary>
		/// Order is lvl, type, actId on both sides; the stream carries no field names to recover
		/// from a mismatch.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			lvl = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
			actId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, actId);
		}
		
		/// <summary>
		/// Each element is a new object added to the end of p.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PPassportLvlReward> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPassportLvlReward _v = new PPassportLvlReward();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPassportLvlReward> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPassportLvlReward _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
