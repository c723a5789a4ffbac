namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRoleChallenge : BaseProto
	{
		public string name = string.Empty;
		public uint fightpoint;
		public uint popularity;
		public uint customIcon;
		public uint job;
		public uint roleId;
		public uint sex;
		public uint turnLvl;
		
		public PRoleChallenge()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			fightpoint = proto_util.readUInt(msdata);
			popularity = proto_util.readUInt(msdata);
			customIcon = proto_util.readUInt(msdata);
			job = proto_util.readUInt(msdata);
			roleId = proto_util.readUInt(msdata);
			sex = proto_util.readUInt(msdata);
			turnLvl = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, fightpoint);
			proto_util.writeUInt(msdata, popularity);
			proto_util.writeUInt(msdata, customIcon);
			proto_util.writeUInt(msdata, job);
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeUInt(msdata, sex);
			proto_util.writeUInt(msdata, turnLvl);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRoleChallenge> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRoleChallenge _v = new PRoleChallenge();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRoleChallenge> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRoleChallenge _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
