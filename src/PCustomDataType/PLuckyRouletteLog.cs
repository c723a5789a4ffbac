/*
 * Carries one roulette log line: a name string, then goodsId and num as unsigned 32-bit values.
 * read and write use the same order. The list helpers put a 16-bit count first, and readLoop uses
 * it to append that many entries to p.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLuckyRouletteLog : BaseProto
	{
		public string name = string.Empty;
		public uint goodsId;
		public uint num;
		
		public PLuckyRouletteLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, num);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLuckyRouletteLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLuckyRouletteLog _v = new PLuckyRouletteLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLuckyRouletteLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLuckyRouletteLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
