/*
 * Serializes one trade log entry: a name string followed by two unsigned values, price and time,
 * in that order on both read and write. readLoop and writeLoop carry a list behind a short count
 * prefix.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTradeLog : BaseProto
	{
		public string name = string.Empty;
		public uint price;
		public uint time;
		
		public PTradeLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			price = proto_util.readUInt(msdata);
			time = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, price);
			proto_util.writeUInt(msdata, time);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTradeLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTradeLog _v = new PTradeLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTradeLog> p )
		{
			// p.Count is narrowed to short ahead of the records, and readLoop relies on that count
			// to know how many records follow.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTradeLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
