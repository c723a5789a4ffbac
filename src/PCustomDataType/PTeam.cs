/*
 * Serializes a team with its map, member list, level bounds, autoJoin flag, state and id. The
 * members come right after mapId through PTeamMember's loop helpers, so every later field is
 * positioned after the whole member list. read and write use the same order and the same widths,
 * ushort for the level bounds and bool for autoJoin.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTeam : BaseProto
	{
		public uint mapId;
		public List<PTeamMember> list = new List<PTeamMember>();
		public ushort maxLvl;
		public ushort minLvl;
		public bool autoJoin;
		public uint state;
		public uint teamId;
		
		public PTeam()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			mapId = proto_util.readUInt(msdata);
			PTeamMember.readLoop(msdata, list);
			// No check ties minLvl to maxLvl; the values are stored as received.
			maxLvl = proto_util.readUShort(msdata);
			minLvl = proto_util.readUShort(msdata);
			autoJoin = proto_util.readBool(msdata);
			state = proto_util.readUInt(msdata);
			teamId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, mapId);
			PTeamMember.writeLoop(msdata, list);
			proto_util.writeUShort(msdata, maxLvl);
			proto_util.writeUShort(msdata, minLvl);
			proto_util.writeBool(msdata, autoJoin);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, teamId);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTeam> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTeam _v = new PTeam();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTeam> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTeam _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
