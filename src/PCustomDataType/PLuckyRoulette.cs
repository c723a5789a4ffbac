/*
 * Describes a roulette event: counters, a reward list, price and limit, a name and description,
 * and a time window. read and write process the thirteen fields in one shared order. The
 * PGoodsSimple list, framed by its own count, comes right after free.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLuckyRoulette : BaseProto
	{
		public uint id;
		public uint count;
		public uint sum;
		public uint free;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		public uint type;
		/// <summary>
		/// price and sweetPrompt are signed. write casts them to uint so the bits go out unchanged
		/// (a price of -1 becomes 4294967295), and read uses readInt for both.
		/// </summary>
		public int price;
		public uint limit;
		public string name = string.Empty;
		/// <summary>
		/// Unlike the signed time fields of PLimitGoods and PLoginActivity, endTime and startTime
		/// here are unsigned and read with readUInt. endTime comes before startTime on the wire.
		/// </summary>
		public uint endTime;
		public uint startTime;
		public string desc = string.Empty;
		public int sweetPrompt;
		
		public PLuckyRoulette()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			free = proto_util.readUInt(msdata);
			PGoodsSimple.readLoop(msdata, reward);
			type = proto_util.readUInt(msdata);
			price = proto_util.readInt(msdata);
			limit = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			endTime = proto_util.readUInt(msdata);
			startTime = proto_util.readUInt(msdata);
			desc = proto_util.readString(msdata);
			sweetPrompt = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUInt(msdata, sum);
			proto_util.writeUInt(msdata, free);
			PGoodsSimple.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, (uint)price);
			proto_util.writeUInt(msdata, limit);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeString(msdata, desc);
			proto_util.writeUInt(msdata, (uint)sweetPrompt);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLuckyRoulette> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLuckyRoulette _v = new PLuckyRoulette();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLuckyRoulette> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLuckyRoulette _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
