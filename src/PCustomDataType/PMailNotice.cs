/*
 * Carries three unsigned 32-bit values (id, link and title), written and read in that order. title
 * and link are numbers, not text, so the record has a fixed width and a list of them is just a
 * 16-bit count followed by the elements.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMailNotice : BaseProto
	{
		public uint id;
		public uint link;
		public uint title;
		
		public PMailNotice()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			link = proto_util.readUInt(msdata);
			title = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, link);
			proto_util.writeUInt(msdata, title);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMailNotice> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMailNotice _v = new PMailNotice();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMailNotice> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMailNotice _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
