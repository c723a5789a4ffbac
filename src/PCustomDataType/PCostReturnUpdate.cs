/*
 * Three unsigned values, an id, a position and a reward count, are read and written in that order.
 * The list helpers put a short count before the records and read exactly that many back.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PCostReturnUpdate : BaseProto
	{
		public uint id;
		public uint pos;
		public uint rewardNum;
		
		public PCostReturnUpdate()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			pos = proto_util.readUInt(msdata);
			rewardNum = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUInt(msdata, rewardNum);
		}
		
		public static void readLoop( MemoryStream msdata, List<PCostReturnUpdate> p )
		{
			// Exactly s records are read, and they are added to the end of p.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PCostReturnUpdate _v = new PCostReturnUpdate();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCostReturnUpdate> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PCostReturnUpdate _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
