/*
 * Has no fields, so read and write touch nothing and a list of these is just its short count.
 * readLoop still builds that many empty instances and appends them to p, and writeLoop emits only
 * the count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PChatGoods : BaseProto
	{
		
		public PChatGoods()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PChatGoods> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PChatGoods _v = new PChatGoods();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChatGoods> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PChatGoods _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
