/*
 * A gift entry with an id, a nested list of PCostReturnGoods, desc, an end time, a start time and
 * a tag string. read and write follow the same order. The nested list sits right after id, so its
 * count and rows must be consumed before desc.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PCostReturnGift : BaseProto
	{
		public uint id;
		/// <summary>
		/// read fills this list by appending, so reusing an instance keeps earlier rows.
		/// </summary>
		public List<PCostReturnGoods> list = new List<PCostReturnGoods>();
		public uint desc;
		public uint endTime;
		public uint startTime;
		public string tag = string.Empty;
		
		public PCostReturnGift()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			PCostReturnGoods.readLoop(msdata, list);
			desc = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			startTime = proto_util.readUInt(msdata);
			tag = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			PCostReturnGoods.writeLoop(msdata, list);
			proto_util.writeUInt(msdata, desc);
			// endTime is written before startTime, and read keeps that same order. Swapping either
			// side alone would exchange the two values.
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeString(msdata, tag);
		}
		
		public static void readLoop( MemoryStream msdata, List<PCostReturnGift> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PCostReturnGift _v = new PCostReturnGift();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCostReturnGift> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PCostReturnGift _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
