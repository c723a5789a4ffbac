/*
 * Carries one challenge entry and converts it to and from a MemoryStream through proto_util.
 * Strings and integers are interleaved, so read must take them in the exact order write puts them;
 * a mismatch would misread every field after it. Lists are prefixed with a short count by
 * writeLoop and rebuilt by readLoop.
 */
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
		public string customIcon = string.Empty;
		public byte job;
		public uint roleId;
		public byte sex;
		public byte turnLvl;
		
		public PRoleChallenge()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			fightpoint = proto_util.readUInt(msdata);
			popularity = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			roleId = proto_util.readUInt(msdata);
			sex = proto_util.readUByte(msdata);
			turnLvl = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, fightpoint);
			proto_util.writeUInt(msdata, popularity);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, turnLvl);
		}
		
		/// <summary>
		/// Each iteration builds a new PRoleChallenge so entries never share state; items are
		/// appended, so p keeps its earlier contents.
		/// </summary>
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
