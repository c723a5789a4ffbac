/*
 * Holds one auction listing of ten fields, read and written in a fixed order: price, goodsId, the
 * ulong curBidderId, id, count, status, endTime, expireTime, buyerName and isBidder. Only
 * curBidderId uses the ulong helpers; every other field is a uint. Moving or retyping any field
 * shifts every field after it in the stream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PAuctionHouse : BaseProto
	{
		public uint price;
		public uint goodsId;
		public ulong curBidderId;
		public uint id;
		public uint count;
		public uint status;
		public uint endTime;
		public uint expireTime;
		public uint buyerName;
		public uint isBidder;
		
		public PAuctionHouse()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			price = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
			curBidderId = proto_util.readULong(msdata);
			id = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			status = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			expireTime = proto_util.readUInt(msdata);
			buyerName = proto_util.readUInt(msdata);
			isBidder = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, price);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeULong(msdata, curBidderId);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUInt(msdata, status);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeUInt(msdata, expireTime);
			proto_util.writeUInt(msdata, buyerName);
			proto_util.writeUInt(msdata, isBidder);
		}
		
		public static void readLoop( MemoryStream msdata, List<PAuctionHouse> p )
		{
			// Reads the short count and appends that many listings to p; a count of 0 or below
			// adds none.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PAuctionHouse _v = new PAuctionHouse();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PAuctionHouse> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAuctionHouse _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
