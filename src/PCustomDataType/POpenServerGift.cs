/*
 * Serializes an open-server gift entry as five unsigned 32-bit fields in the order remainTimes,
 * endTime, isPayed, id, type, plus helpers that frame lists with a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class POpenServerGift : BaseProto
	{
		public uint remainTimes;
		public uint endTime;
		/// <summary>
		/// Carried as a full uint rather than a flag type, and written back unchanged.
		/// </summary>
		public uint isPayed;
		public uint id;
		public uint type;
		
		public POpenServerGift()
		{
		}
		
		/// <summary>
		/// All fields are fixed-width, so every entry takes the same space, and order is the only
		/// thing read and write must share.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			remainTimes = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			isPayed = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, remainTimes);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeUInt(msdata, isPayed);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, type);
		}
		
		/// <summary>
		/// p must exist beforehand; this method only adds to it.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<POpenServerGift> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				POpenServerGift _v = new POpenServerGift();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<POpenServerGift> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (POpenServerGift _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
