/*
 * Serializes one wardrobe suit as eight unsigned values: seven appearance slots (head, fashion,
 * weapon, hair, glasses, mouth and bubble) followed by the suit id. Nothing on the wire names the
 * slots, so read and write depend on the identical order to match each value to its field.
 * readLoop and writeLoop add a short count for lists.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PWardrobeSuit : BaseProto
	{
		public uint head;
		public uint fashion;
		public uint weapon;
		public uint hair;
		public uint glasses;
		public uint mouth;
		public uint bubble;
		public uint id;
		
		public PWardrobeSuit()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			head = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			weapon = proto_util.readUInt(msdata);
			hair = proto_util.readUInt(msdata);
			glasses = proto_util.readUInt(msdata);
			mouth = proto_util.readUInt(msdata);
			bubble = proto_util.readUInt(msdata);
			// id is the eighth value, after all seven slots, matching its last position in write.
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, head);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUInt(msdata, hair);
			proto_util.writeUInt(msdata, glasses);
			proto_util.writeUInt(msdata, mouth);
			proto_util.writeUInt(msdata, bubble);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PWardrobeSuit> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PWardrobeSuit _v = new PWardrobeSuit();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PWardrobeSuit> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWardrobeSuit _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
