/*
 * Encodes and decodes a kill log entry of mapId, mTime and roleName, in that order, and frames
 * lists of entries with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKilledLog : BaseProto
	{
		public uint mapId;
		public uint mTime;
		/// <summary>
		/// Starts empty so writeString gets a non-null value on a fresh entry.
		/// </summary>
		public string roleName = string.Empty;
		
		public PKilledLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			mapId = proto_util.readUInt(msdata);
			mTime = proto_util.readUInt(msdata);
			roleName = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUInt(msdata, mTime);
			proto_util.writeString(msdata, roleName);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKilledLog> p )
		{
			// Decoded entries are appended to p without clearing it.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKilledLog _v = new PKilledLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKilledLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKilledLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
