/*
 * Moves a five-field record through a stream, mixing 16-bit and 32-bit values. count and
 * totalTimes use the short form and the other fields use four bytes. read and write share one
 * field order, which must match the peer's layout.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLiveness : BaseProto
	{
		public ushort count;
		public int value;
		public ushort totalTimes;
		public uint isReward;
		public uint id;
		
		public PLiveness()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			count = proto_util.readUShort(msdata);
			value = proto_util.readInt(msdata);
			totalTimes = proto_util.readUShort(msdata);
			isReward = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, count);
			// value is signed and sent with writeUInt. The cast leaves the bits as they are, and
			// read uses readInt for the same slot.
			proto_util.writeUInt(msdata, (uint)value);
			proto_util.writeUShort(msdata, totalTimes);
			proto_util.writeUInt(msdata, isReward);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLiveness> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLiveness _v = new PLiveness();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLiveness> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLiveness _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
