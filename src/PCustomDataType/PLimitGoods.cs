/*
 * Encodes one limited-sale goods record as a flat run of fields, with a nested PGoodsSimple list
 * in the middle. read and write walk the fields in one identical order. The stream has no tags, so
 * the two methods must stay in step with each other and with the peer. readLoop and writeLoop put
 * a 16-bit count in front of many records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLimitGoods : BaseProto
	{
		public uint price;
		public byte moneyType;
		public uint id;
		public uint lvlLimit;
		/// <summary>
		/// Starts as an empty list so read has a non-null target for PGoodsSimple.readLoop and
		/// write always has a list to frame.
		/// </summary>
		public List<PGoodsSimple> items = new List<PGoodsSimple>();
		public byte saleType;
		public uint count;
		public uint sum;
		public byte vipLimit;
		public int startTime;
		public int endTime;
		public uint value;
		public string name = string.Empty;
		public uint giveMax;
		public uint order;
		public uint isClose;
		public string describe = string.Empty;
		public uint tag;
		public uint effect;
		
		public PLimitGoods()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			price = proto_util.readUInt(msdata);
			moneyType = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			lvlLimit = proto_util.readUInt(msdata);
			// The nested list sits between lvlLimit and saleType, so every field after it can be
			// read only once the whole item list has been consumed.
			PGoodsSimple.readLoop(msdata, items);
			saleType = proto_util.readUByte(msdata);
			count = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			vipLimit = proto_util.readUByte(msdata);
			startTime = proto_util.readInt(msdata);
			endTime = proto_util.readInt(msdata);
			value = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			giveMax = proto_util.readUInt(msdata);
			order = proto_util.readUInt(msdata);
			isClose = proto_util.readUInt(msdata);
			describe = proto_util.readString(msdata);
			tag = proto_util.readUInt(msdata);
			effect = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, price);
			proto_util.writeUByte(msdata, moneyType);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, lvlLimit);
			PGoodsSimple.writeLoop(msdata, items);
			proto_util.writeUByte(msdata, saleType);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUInt(msdata, sum);
			proto_util.writeUByte(msdata, vipLimit);
			// startTime and endTime are signed but go out through writeUInt. The cast keeps the
			// bits, so -1 is written as 4294967295, and read takes the field back with readInt.
			proto_util.writeUInt(msdata, (uint)startTime);
			proto_util.writeUInt(msdata, (uint)endTime);
			proto_util.writeUInt(msdata, value);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, giveMax);
			proto_util.writeUInt(msdata, order);
			proto_util.writeUInt(msdata, isClose);
			proto_util.writeString(msdata, describe);
			proto_util.writeUInt(msdata, tag);
			proto_util.writeUInt(msdata, effect);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLimitGoods> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLimitGoods _v = new PLimitGoods();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLimitGoods> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLimitGoods _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
