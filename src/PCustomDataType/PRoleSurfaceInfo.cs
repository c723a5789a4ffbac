/*
 * Holds a role's appearance snapshot plus name, id and turnLvl, and serializes it through
 * proto_util. The record starts with a nested list of PKeyValue entries handled by PKeyValue's own
 * loop helpers, so the fixed fields only begin after that list has been fully consumed. read and
 * write must keep the same field order for the layout to match.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRoleSurfaceInfo : BaseProto
	{
		/// <summary>
		/// Created empty so read can pass it straight to PKeyValue.readLoop and write can pass it
		/// to PKeyValue.writeLoop.
		/// </summary>
		public List<PKeyValue> other = new List<PKeyValue>();
		public byte job;
		public byte sex;
		public uint fashion;
		public uint head;
		public uint hair;
		public uint hat;
		public uint glasses;
		public uint wing;
		public uint weapon;
		public string name = string.Empty;
		public uint id;
		public byte turnLvl;
		
		public PRoleSurfaceInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			PKeyValue.readLoop(msdata, other);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			fashion = proto_util.readUInt(msdata);
			head = proto_util.readUInt(msdata);
			hair = proto_util.readUInt(msdata);
			hat = proto_util.readUInt(msdata);
			glasses = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			weapon = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			id = proto_util.readUInt(msdata);
			turnLvl = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			PKeyValue.writeLoop(msdata, other);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUInt(msdata, head);
			proto_util.writeUInt(msdata, hair);
			proto_util.writeUInt(msdata, hat);
			proto_util.writeUInt(msdata, glasses);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, turnLvl);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRoleSurfaceInfo> p )
		{
			// readLoop gives each record its own instance, so each one starts with its own empty
			// other list.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRoleSurfaceInfo _v = new PRoleSurfaceInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRoleSurfaceInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRoleSurfaceInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
