/*
 * Converts one box entry of three uint fields to and from a MemoryStream; PSilkRoads reads and
 * writes lists of these through readLoop and writeLoop. readLoop appends to the list it is given,
 * so PSilkRoads.read adds to whatever boxes already holds.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSilkRoadsBox : BaseProto
	{
		public uint goodsId;
		public uint nowNum;
		public uint num;
		
		public PSilkRoadsBox()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			goodsId = proto_util.readUInt(msdata);
			nowNum = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, nowNum);
			proto_util.writeUInt(msdata, num);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSilkRoadsBox> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSilkRoadsBox _v = new PSilkRoadsBox();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSilkRoadsBox> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSilkRoadsBox _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
