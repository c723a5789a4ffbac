/*
 * Holds one marry-room record of time, roomId and state, and moves it to and from a MemoryStream.
 * read and write handle the fields in one fixed order, and the static loops handle a list prefixed
 * by a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMarryRoom : BaseProto
	{
		public ushort time;
		public ushort roomId;
		public uint state;
		
		public PMarryRoom()
		{
		}
		
		/// <summary>
		/// Fields must be read in the same order and widths that write uses, or every later field
		/// lands on the wrong bytes.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			time = proto_util.readUShort(msdata);
			roomId = proto_util.readUShort(msdata);
			state = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, time);
			proto_util.writeUShort(msdata, roomId);
			proto_util.writeUInt(msdata, state);
		}
		
		/// <summary>
		/// Reads the count first, then decodes that many rooms one after another from the stream's
		/// current position.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PMarryRoom> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMarryRoom _v = new PMarryRoom();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMarryRoom> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMarryRoom _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
