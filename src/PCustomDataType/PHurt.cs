/*
 * Encodes and decodes a damage record that mixes four ulong fields with uint and int fields, and
 * frames lists with a short count. read and write follow one order: actorId, force, hurt,
 * actorType, id, petId, type.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHurt : BaseProto
	{
		public ulong actorId;
		public uint force;
		public ulong hurt;
		public int actorType;
		public ulong id;
		public ulong petId;
		public uint type;
		
		public PHurt()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// Each ulong uses readULong and each uint uses readUInt; mixing them up shifts all
			// later fields.
			actorId = proto_util.readULong(msdata);
			force = proto_util.readUInt(msdata);
			hurt = proto_util.readULong(msdata);
			actorType = proto_util.readInt(msdata);
			id = proto_util.readULong(msdata);
			petId = proto_util.readULong(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeULong(msdata, actorId);
			proto_util.writeUInt(msdata, force);
			proto_util.writeULong(msdata, hurt);
			// actorType is signed, and the (uint) cast keeps its bits, so -3 goes out as
			// 4294967293. read takes it back with readInt.
			proto_util.writeUInt(msdata, (uint)actorType);
			proto_util.writeULong(msdata, id);
			proto_util.writeULong(msdata, petId);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PHurt> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHurt _v = new PHurt();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PHurt> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHurt _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
