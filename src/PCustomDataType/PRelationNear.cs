/*
 * Serializes a shorter relation record: the first seven fields of PRelationApply in the same order
 * and widths, without turnLvl and sex. read and write walk roleId, name, job, lvl, vip, fightpoint
 * and customIcon identically, and readLoop and writeLoop add a short count for lists.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRelationNear : BaseProto
	{
		public uint roleId;
		public string name = string.Empty;
		public byte job;
		public ushort lvl;
		public byte vip;
		public uint fightpoint;
		public string customIcon = string.Empty;
		
		public PRelationNear()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			roleId = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
			fightpoint = proto_util.readUInt(msdata);
			// customIcon is the last field, so nothing follows it within one record.
			customIcon = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUInt(msdata, fightpoint);
			proto_util.writeString(msdata, customIcon);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRelationNear> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRelationNear _v = new PRelationNear();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRelationNear> p )
		{
			// Counts above 32767 wrap negative when cast to short.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRelationNear _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
