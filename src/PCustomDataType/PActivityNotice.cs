/*
 * Holds one notice record: a ushort order followed by the content, title and tag strings,
 * serialized through proto_util in that order.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActivityNotice : BaseProto
	{
		public ushort order;
		/// <summary>
		/// The strings start empty, so an instance that was never read still has non-null text.
		/// </summary>
		public string content = string.Empty;
		public string title = string.Empty;
		public string tag = string.Empty;
		
		public PActivityNotice()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			order = proto_util.readUShort(msdata);
			content = proto_util.readString(msdata);
			title = proto_util.readString(msdata);
			tag = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, order);
			proto_util.writeString(msdata, content);
			proto_util.writeString(msdata, title);
			proto_util.writeString(msdata, tag);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActivityNotice> p )
		{
			// The count is a short prefix, and each record is read fully, strings included, before
			// the next one starts.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActivityNotice _v = new PActivityNotice();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActivityNotice> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActivityNotice _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
