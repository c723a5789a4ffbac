/*
 * Serializes a record of time, a list of PKeyList entries, value, a list of unsigned indexGet
 * entries and id, in that order. The lists are read and written in place by their matching loop
 * helpers, so the length of each list sets where the next scalar starts.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGiftCornucopiaInfo : BaseProto
	{
		public uint time;
		/// <summary>
		/// Both lists are created at declaration so read can fill them directly without a null
		/// check.
		/// </summary>
		public List<PKeyList> indexList = new List<PKeyList>();
		public uint value;
		public List<uint> indexGet = new List<uint>();
		public uint id;
		
		public PGiftCornucopiaInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			time = proto_util.readUInt(msdata);
			PKeyList.readLoop(msdata, indexList);
			value = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, indexGet);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, time);
			PKeyList.writeLoop(msdata, indexList);
			proto_util.writeUInt(msdata, value);
			proto_util.writeLoopUInt(msdata, indexGet);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGiftCornucopiaInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGiftCornucopiaInfo _v = new PGiftCornucopiaInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGiftCornucopiaInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGiftCornucopiaInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
