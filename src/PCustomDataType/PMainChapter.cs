/*
 * Encodes the progress on one chapter target: a 16-bit id, then state, rate and max as unsigned
 * 32-bit values. read and write use the same order.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMainChapter : BaseProto
	{
		/// <summary>
		/// 目标id (SysChapterTargetVo.id)
		/// </summary>
		public ushort id;
		/// <summary>
		/// 0: not done, 1: done and claimable, 2: claimed
		/// </summary>
		public uint state;
		public uint rate;
		public uint max;
		
		public PMainChapter()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// id is read with readUShort, not readUInt, so it takes the short form on the wire and
			// must stay within 0 to 65535.
			id = proto_util.readUShort(msdata);
			state = proto_util.readUInt(msdata);
			rate = proto_util.readUInt(msdata);
			max = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, rate);
			proto_util.writeUInt(msdata, max);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMainChapter> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMainChapter _v = new PMainChapter();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMainChapter> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMainChapter _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
