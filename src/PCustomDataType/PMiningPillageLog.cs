/*
 * Stores a pillage log line, a replayId and the pillager string, and serializes it and lists of
 * such lines through a MemoryStream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMiningPillageLog : BaseProto
	{
		public uint replayId;
		public string pillager = string.Empty;
		
		public PMiningPillageLog()
		{
		}
		
		/// <summary>
		/// replayId is read before pillager, and write keeps the same order, so a round trip gives
		/// back equal values.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			replayId = proto_util.readUInt(msdata);
			pillager = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, replayId);
			proto_util.writeString(msdata, pillager);
		}
		
		/// <summary>
		/// A count of zero leaves p unchanged and reads nothing beyond the count itself.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PMiningPillageLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMiningPillageLog _v = new PMiningPillageLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMiningPillageLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMiningPillageLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
