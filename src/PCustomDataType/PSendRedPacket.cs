/*
 * Serializes a red packet record of six uint fields, led by type, to and from a MemoryStream. read
 * takes the values in the order write emits them, so a new field has to be added at the same
 * position in both methods.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSendRedPacket : BaseProto
	{
		public uint type;
		public uint packetId;
		public uint money;
		public uint packetNum;
		public uint recvNum;
		public uint time;
		
		public PSendRedPacket()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			type = proto_util.readUInt(msdata);
			packetId = proto_util.readUInt(msdata);
			money = proto_util.readUInt(msdata);
			packetNum = proto_util.readUInt(msdata);
			recvNum = proto_util.readUInt(msdata);
			time = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, packetId);
			proto_util.writeUInt(msdata, money);
			proto_util.writeUInt(msdata, packetNum);
			proto_util.writeUInt(msdata, recvNum);
			proto_util.writeUInt(msdata, time);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSendRedPacket> p )
		{
			// A non-positive count produces no records; each parsed record is appended after any
			// entries p already holds.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSendRedPacket _v = new PSendRedPacket();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSendRedPacket> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSendRedPacket _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
