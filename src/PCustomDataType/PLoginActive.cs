/*
 * Packs three unsigned 32-bit fields (id, state and fatalism) in that order and unpacks them in
 * the same order. The list helpers put a 16-bit count first and then each element back to back.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLoginActive : BaseProto
	{
		public uint id;
		public uint state;
		public uint fatalism;
		
		public PLoginActive()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
			fatalism = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, fatalism);
		}
		
		/// <summary>
		/// Appends to p rather than replacing it, so the caller must pass an empty list to get only
		/// the decoded entries.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PLoginActive> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLoginActive _v = new PLoginActive();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLoginActive> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLoginActive _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
