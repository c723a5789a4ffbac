namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGiftWechatFollowList : BaseProto
	{
		public uint desc;
		public uint goods;
		public uint qrCode;
		
		public PGiftWechatFollowList()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			desc = proto_util.readUInt(msdata);
			goods = proto_util.readUInt(msdata);
			qrCode = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, desc);
			proto_util.writeUInt(msdata, goods);
			proto_util.writeUInt(msdata, qrCode);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGiftWechatFollowList> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGiftWechatFollowList _v = new PGiftWechatFollowList();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGiftWechatFollowList> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGiftWechatFollowList _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
