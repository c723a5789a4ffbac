/*
 * Serializes one relation entry with mixed widths: bytes for vigourStatus, job, vip and sex, a
 * ushort lvl, uints for roleId, isOnline, intimate, fightpoint and turnLvl, and two strings. read
 * and write list the fields in the same order. It carries the PRelationApply fields plus
 * vigourStatus, isOnline and intimate.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRelationInfo : BaseProto
	{
		public uint roleId;
		public byte vigourStatus;
		public string name = string.Empty;
		public byte job;
		public ushort lvl;
		/// <summary>
		/// isOnline is a uint rather than a byte, so it goes through readUInt and writeUInt like
		/// roleId.
		/// </summary>
		public uint isOnline;
		public byte vip;
		public uint intimate;
		public uint fightpoint;
		public string customIcon = string.Empty;
		public uint turnLvl;
		public byte sex;
		
		public PRelationInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			roleId = proto_util.readUInt(msdata);
			// vigourStatus comes right after roleId and before name, whereas in PRelationApply
			// name follows roleId directly.
			vigourStatus = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			isOnline = proto_util.readUInt(msdata);
			vip = proto_util.readUByte(msdata);
			intimate = proto_util.readUInt(msdata);
			fightpoint = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
			turnLvl = proto_util.readUInt(msdata);
			sex = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeUByte(msdata, vigourStatus);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUInt(msdata, isOnline);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUInt(msdata, intimate);
			proto_util.writeUInt(msdata, fightpoint);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUInt(msdata, turnLvl);
			proto_util.writeUByte(msdata, sex);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRelationInfo> p )
		{
			// Records are appended to p in stream order.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRelationInfo _v = new PRelationInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRelationInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRelationInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
