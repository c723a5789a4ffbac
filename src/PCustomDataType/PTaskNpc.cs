/*
 * Serializes one task NPC entry that mixes widths: uint coordinates and cd, a byte state, a ushort
 * id, a bool and a uint mapId. Because the widths differ, each field must use the same helper in
 * read and write and stay at the same position; reading id with a different helper would shift
 * isBoss and mapId. PTaskDoing reads and writes lists of these.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTaskNpc : BaseProto
	{
		public uint x;
		public uint y;
		public byte state;
		public uint cd;
		public ushort id;
		public bool isBoss;
		public uint mapId;
		
		public PTaskNpc()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			cd = proto_util.readUInt(msdata);
			id = proto_util.readUShort(msdata);
			isBoss = proto_util.readBool(msdata);
			mapId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, x);
			proto_util.writeUInt(msdata, y);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, cd);
			proto_util.writeUShort(msdata, id);
			proto_util.writeBool(msdata, isBoss);
			proto_util.writeUInt(msdata, mapId);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTaskNpc> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTaskNpc _v = new PTaskNpc();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTaskNpc> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTaskNpc _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
