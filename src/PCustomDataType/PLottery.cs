namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLottery : BaseProto
	{
		public int expire;
		public int type;
		public uint id;
		public List<PKeyValue64> drawReward = new List<PKeyValue64>();
		public List<PKeyValue64> finalReward = new List<PKeyValue64>();
		public PKeyValue64 cost = new PKeyValue64();
		
		public PLottery()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			expire = proto_util.readInt(msdata);
			type = proto_util.readInt(msdata);
			id = proto_util.readUInt(msdata);
			PKeyValue64.readLoop(msdata, drawReward);
			PKeyValue64.readLoop(msdata, finalReward);
			cost.read(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, (uint)expire);
			proto_util.writeUInt(msdata, (uint)type);
			proto_util.writeUInt(msdata, id);
			PKeyValue64.writeLoop(msdata, drawReward);
			PKeyValue64.writeLoop(msdata, finalReward);
			cost.write(msdata);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLottery> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLottery _v = new PLottery();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLottery> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLottery _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
