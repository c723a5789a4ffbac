/*
 * Carries two strings around a list of PKeyValue pairs: qrCode, then goods, then desc. The goods
 * list is written with its own count in the middle, so desc begins only after the last pair.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGiftWechatFollowList : BaseProto
	{
		/// <summary>
		/// Both strings default to string.Empty so that a new instance passes writeString a string
		/// rather than null.
		/// </summary>
		public string qrCode = string.Empty;
		public List<PKeyValue> goods = new List<PKeyValue>();
		public string desc = string.Empty;
		
		public PGiftWechatFollowList()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			qrCode = proto_util.readString(msdata);
			PKeyValue.readLoop(msdata, goods);
			desc = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, qrCode);
			PKeyValue.writeLoop(msdata, goods);
			proto_util.writeString(msdata, desc);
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
