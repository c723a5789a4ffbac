/*
 * Serializes a record of two strings, two unsigned values, a state byte and moneyType, in one
 * order shared by read and write. readLoop and writeLoop move lists of these records with a short
 * count in front.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRedPacketSimple : BaseProto
	{
		public string senderName = string.Empty;
		public string content = string.Empty;
		public uint money;
		public uint id;
		public byte state;
		public uint moneyType;
		
		public PRedPacketSimple()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			senderName = proto_util.readString(msdata);
			content = proto_util.readString(msdata);
			money = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			// state is a single byte between id and moneyType, so changing its width shifts where
			// moneyType is read from.
			state = proto_util.readUByte(msdata);
			moneyType = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, senderName);
			proto_util.writeString(msdata, content);
			proto_util.writeUInt(msdata, money);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, moneyType);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRedPacketSimple> p )
		{
			// Each element gets a fresh instance, so its strings start as string.Empty until read
			// overwrites them.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRedPacketSimple _v = new PRedPacketSimple();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRedPacketSimple> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRedPacketSimple _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
