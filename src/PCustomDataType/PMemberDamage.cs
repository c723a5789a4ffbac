/*
 * Encodes a member's damage entry as damage, a 64-bit id and a name, in that order, and moves
 * lists of entries with a 16-bit count prefix.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMemberDamage : BaseProto
	{
		public uint damage;
		/// <summary>
		/// The id is the only 64-bit field; read and write both use the ULong helpers so the two
		/// sides agree on its width.
		/// </summary>
		public ulong id;
		public string name = string.Empty;
		
		public PMemberDamage()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			damage = proto_util.readUInt(msdata);
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, damage);
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
		}
		
		/// <summary>
		/// p must not be null, since each decoded entry is added to it.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PMemberDamage> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMemberDamage _v = new PMemberDamage();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMemberDamage> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMemberDamage _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
