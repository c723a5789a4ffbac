/*
 * Serializes an auction entry of eleven fields in a fixed order: goodsId, a state byte, several
 * unsigned price and count values, a ulong currRoleId, and closing unsigned fields. The widths
 * differ (byte, uint, ulong), so each read must use the same width helper as the matching write,
 * or every later field shifts. Lists of entries are framed by a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildAuction : BaseProto
	{
		public uint goodsId;
		public byte state;
		public uint fixedPrice;
		public uint num;
		public uint auctionId;
		/// <summary>
		/// This is the only 64-bit field, and it pairs readULong with writeULong.
		/// </summary>
		public ulong currRoleId;
		public uint perPrice;
		public uint price;
		public uint isBidder;
		public uint buyerName;
		public uint endTime;
		
		public PGuildAuction()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			goodsId = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			fixedPrice = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
			auctionId = proto_util.readUInt(msdata);
			currRoleId = proto_util.readULong(msdata);
			perPrice = proto_util.readUInt(msdata);
			price = proto_util.readUInt(msdata);
			isBidder = proto_util.readUInt(msdata);
			buyerName = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, fixedPrice);
			proto_util.writeUInt(msdata, num);
			proto_util.writeUInt(msdata, auctionId);
			proto_util.writeULong(msdata, currRoleId);
			proto_util.writeUInt(msdata, perPrice);
			proto_util.writeUInt(msdata, price);
			proto_util.writeUInt(msdata, isBidder);
			proto_util.writeUInt(msdata, buyerName);
			proto_util.writeUInt(msdata, endTime);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildAuction> p )
		{
			// With s = 4, four new entries are read in stream order and appended after anything
			// already in p.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildAuction _v = new PGuildAuction();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildAuction> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildAuction _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
