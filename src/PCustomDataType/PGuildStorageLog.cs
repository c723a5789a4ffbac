/*
 * Encodes and decodes a guild storage log entry, four unsigned ints followed by a role name
 * string, and frames lists of entries with a short count. read and write must keep that order
 * because the stream has no field markers.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildStorageLog : BaseProto
	{
		public uint logTime;
		public uint opType;
		public uint itemId;
		public uint itemNum;
		/// <summary>
		/// Starts empty so write has a non-null string before any read.
		/// </summary>
		public string roleName = string.Empty;
		
		public PGuildStorageLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			logTime = proto_util.readUInt(msdata);
			opType = proto_util.readUInt(msdata);
			itemId = proto_util.readUInt(msdata);
			itemNum = proto_util.readUInt(msdata);
			roleName = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, logTime);
			proto_util.writeUInt(msdata, opType);
			proto_util.writeUInt(msdata, itemId);
			proto_util.writeUInt(msdata, itemNum);
			proto_util.writeString(msdata, roleName);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildStorageLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildStorageLog _v = new PGuildStorageLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildStorageLog> p )
		{
			// Counts above 32767 do not survive the short cast.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildStorageLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
