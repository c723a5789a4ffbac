/*
 * Serializes a status value followed by a nested list of PSilkRoadsBox records. The box list is
 * written by PSilkRoadsBox.writeLoop as a short count and the boxes, and read back from the same
 * position by PSilkRoadsBox.readLoop, so both read and write handle it after status.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSilkRoads : BaseProto
	{
		public uint status;
		public List<PSilkRoadsBox> boxes = new List<PSilkRoadsBox>();
		
		public PSilkRoads()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			status = proto_util.readUInt(msdata);
			PSilkRoadsBox.readLoop(msdata, boxes);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, status);
			PSilkRoadsBox.writeLoop(msdata, boxes);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSilkRoads> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSilkRoads _v = new PSilkRoads();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSilkRoads> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSilkRoads _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
