/*
 * Encodes and decodes an invite target entry of four unsigned ints: targetId, state, n and sum.
 * Lists of entries are framed with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PInviteCodeTarget : BaseProto
	{
		public uint targetId;
		public uint state;
		public uint n;
		public uint sum;
		
		public PInviteCodeTarget()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			targetId = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
			n = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, targetId);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, n);
			proto_util.writeUInt(msdata, sum);
		}
		
		/// <summary>
		/// Appends to p without clearing it.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PInviteCodeTarget> p )
		{
			short s = proto_util.readShort(msdata);
			// The loop counter n is a local, and this static method cannot touch the instance
			// field n, so the names do not clash.
			for (int n = 0; n < s; n++)
			{
				PInviteCodeTarget _v = new PInviteCodeTarget();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PInviteCodeTarget> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PInviteCodeTarget _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
