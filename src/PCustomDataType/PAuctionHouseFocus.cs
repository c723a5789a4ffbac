/*
 * Holds a filter, job and type followed by two lists, a uint goods list and a byte subtype list,
 * serialized in that order. readLoop and writeLoop carry whole lists of these records behind a
 * short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PAuctionHouseFocus : BaseProto
	{
		public uint filter;
		public uint job;
		public uint type;
		public List<uint> goodsList = new List<uint>();
		public List<byte> subtypeList = new List<byte>();
		
		public PAuctionHouseFocus()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			filter = proto_util.readUInt(msdata);
			job = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, goodsList);
			proto_util.readLoopUByte(msdata, subtypeList);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, filter);
			proto_util.writeUInt(msdata, job);
			proto_util.writeUInt(msdata, type);
			proto_util.writeLoopUInt(msdata, goodsList);
			// The byte list is written by hand: a ushort count, then one byte per entry through
			// writeUByte. A list with more than ushort.MaxValue entries doesn't fit that count.
			proto_util.writeUShort(msdata, (ushort)subtypeList.Count);
			foreach (byte _v in subtypeList)
			{
				proto_util.writeUByte(msdata, _v);
			}
		}
		
		public static void readLoop( MemoryStream msdata, List<PAuctionHouseFocus> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PAuctionHouseFocus _v = new PAuctionHouseFocus();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PAuctionHouseFocus> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAuctionHouseFocus _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
