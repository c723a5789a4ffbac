/*
 * Carries a rank entry of position, a name string and a record value, written and read in that
 * fixed order through proto_util. Its list helpers put a short count in front.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDungeonLiveRank : BaseProto
	{
		public uint pos;
		/// <summary>
		/// Starts as string.Empty so that a freshly built entry hands writeString a string rather
		/// than null.
		/// </summary>
		public string name = string.Empty;
		public uint record;
		
		public PDungeonLiveRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			record = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, pos);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, record);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDungeonLiveRank> p )
		{
			// Each iteration builds a fresh instance, so the entries added to p never share state.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDungeonLiveRank _v = new PDungeonLiveRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDungeonLiveRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDungeonLiveRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
