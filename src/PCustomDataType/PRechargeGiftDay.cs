/*
 * Holds one day of a recharge gift: a PRechargeGiftIndex list read first, then the day byte,
 * matching the order write uses.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRechargeGiftDay : BaseProto
	{
		public List<PRechargeGiftIndex> list = new List<PRechargeGiftIndex>();
		public byte day;
		
		public PRechargeGiftDay()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// The index list comes before day, so that byte sits after all of this day's entries
			// in the stream.
			PRechargeGiftIndex.readLoop(msdata, list);
			day = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			PRechargeGiftIndex.writeLoop(msdata, list);
			proto_util.writeUByte(msdata, day);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRechargeGiftDay> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRechargeGiftDay _v = new PRechargeGiftDay();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRechargeGiftDay> p )
		{
			// The short cast wraps for lists over 32767 entries, giving a negative count.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRechargeGiftDay _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
