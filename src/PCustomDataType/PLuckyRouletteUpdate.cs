/*
 * Holds the first four fields of PLuckyRoulette (id, count, sum and free) in the same order that
 * type encodes them. It has no reward list and none of the descriptive fields.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLuckyRouletteUpdate : BaseProto
	{
		public uint id;
		public uint count;
		public uint sum;
		public uint free;
		
		public PLuckyRouletteUpdate()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			free = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUInt(msdata, sum);
			proto_util.writeUInt(msdata, free);
		}
		
		/// <summary>
		/// The count is a signed short. If it reads as zero or negative, the loop body never runs
		/// and p is left as it was passed in.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PLuckyRouletteUpdate> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLuckyRouletteUpdate _v = new PLuckyRouletteUpdate();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLuckyRouletteUpdate> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLuckyRouletteUpdate _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
