/*
 * Encodes and decodes a gift offer record that nests two lists: a list of uints and a list of
 * PGoodsSimple rewards. These sit between the three strings and the trailing price, id and
 * modelType. read and write must call the nested list helpers at the same point, since those
 * lists' encoded contents come before the trailing fields.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHundredGift : BaseProto
	{
		public int endTime;
		public string words3 = string.Empty;
		public string words2 = string.Empty;
		public string words1 = string.Empty;
		public List<uint> model = new List<uint>();
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		public uint price;
		public uint id;
		public uint modelType;
		
		public PHundredGift()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// endTime is signed and leaves through a (uint) cast in write, which keeps the bits,
			// so -1 is written as 4294967295.
			endTime = proto_util.readInt(msdata);
			words3 = proto_util.readString(msdata);
			words2 = proto_util.readString(msdata);
			words1 = proto_util.readString(msdata);
			// The helpers receive the list objects created with this instance rather than
			// returning new ones.
			proto_util.readLoopUInt(msdata, model);
			PGoodsSimple.readLoop(msdata, reward);
			price = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			modelType = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, (uint)endTime);
			proto_util.writeString(msdata, words3);
			proto_util.writeString(msdata, words2);
			proto_util.writeString(msdata, words1);
			proto_util.writeLoopUInt(msdata, model);
			PGoodsSimple.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, price);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, modelType);
		}
		
		public static void readLoop( MemoryStream msdata, List<PHundredGift> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHundredGift _v = new PHundredGift();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PHundredGift> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHundredGift _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
