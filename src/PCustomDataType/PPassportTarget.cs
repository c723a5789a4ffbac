/*
 * Serializes a passport target as actId and id, a 16-bit rate and a one-byte state, and frames
 * lists of targets with a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPassportTarget : BaseProto
	{
		public uint actId;
		public uint id;
		public ushort rate;
		/// <summary>
		/// state is a single unsigned byte, so it can hold only 0 to 255.
		/// </summary>
		public byte state;
		
		public PPassportTarget()
		{
		}
		
		/// <summary>
		/// Because the widths are mixed, read must call the same helper type as write for each
		/// field, not just keep the same order.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			actId = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			rate = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, actId);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUShort(msdata, rate);
			proto_util.writeUByte(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPassportTarget> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPassportTarget _v = new PPassportTarget();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// Targets are written in list order, which is the order readLoop will rebuild them in.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PPassportTarget> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPassportTarget _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
