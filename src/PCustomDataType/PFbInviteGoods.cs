/*
 * Writes and reads an id and state pair of unsigned integers in a fixed order, and lists of these
 * pairs behind a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PFbInviteGoods : BaseProto
	{
		public uint id;
		public uint state;
		
		public PFbInviteGoods()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PFbInviteGoods> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFbInviteGoods _v = new PFbInviteGoods();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PFbInviteGoods> p )
		{
			// The count goes out as a short before any element, which is the framing readLoop
			// expects when it reads the list back.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFbInviteGoods _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
