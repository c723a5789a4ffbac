/*
 * One log line with a win flag, a role id, a role name and a score, all unsigned except the name,
 * serialised in that order. Lists of log lines carry a short count, which readLoop uses to decide
 * how many records to read.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PChallengeLordSnatchLog : BaseProto
	{
		public uint isWin;
		/// <summary>
		/// This roleId is a uint, unlike the ulong roleId in PChallengeLordSnatch, so the two are
		/// not interchangeable on the stream.
		/// </summary>
		public uint roleId;
		public string roleName = string.Empty;
		public uint score;
		
		public PChallengeLordSnatchLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			isWin = proto_util.readUInt(msdata);
			roleId = proto_util.readUInt(msdata);
			roleName = proto_util.readString(msdata);
			score = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, isWin);
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeString(msdata, roleName);
			proto_util.writeUInt(msdata, score);
		}
		
		public static void readLoop( MemoryStream msdata, List<PChallengeLordSnatchLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PChallengeLordSnatchLog _v = new PChallengeLordSnatchLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChallengeLordSnatchLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PChallengeLordSnatchLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
