/*
 * Carries no fields, so read and write move no data and a list of these is only its short count.
 * readLoop still creates one empty instance per counted entry and appends it to p.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDailyRewardInfo : BaseProto
	{
		
		public PDailyRewardInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PDailyRewardInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDailyRewardInfo _v = new PDailyRewardInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDailyRewardInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDailyRewardInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
