/*
 * Encodes a mail as an unsigned id, a content string and a PGoodsSimple attachment list framed by
 * its own count, in that order for both read and write.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// A mail as it is read (10_13): its id, its text and the goods attached to it.
	/// </summary>
	[System.Serializable]
	public class PMail : BaseProto
	{
		public uint id;
		public string content = string.Empty;
		/// <summary>
		/// Starts empty so write always has a list to pass to PGoodsSimple.writeLoop and read has
		/// one to fill.
		/// </summary>
		public List<PGoodsSimple> attachments = new List<PGoodsSimple>();
		
		public PMail()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			content = proto_util.readString(msdata);
			PGoodsSimple.readLoop(msdata, attachments);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, content);
			PGoodsSimple.writeLoop(msdata, attachments);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMail> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMail _v = new PMail();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMail> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMail _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
