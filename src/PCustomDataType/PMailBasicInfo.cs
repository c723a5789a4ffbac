/*
 * Holds a mail's list-view data: two single-byte fields, sort and status, among the send time,
 * title, id and type. read and write share one order, which begins with the sort byte and has the
 * title string in the middle.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMailBasicInfo : BaseProto
	{
		public byte sort;
		/// <summary>
		/// sendTime is an unsigned 32-bit value that passes through unchanged. This type does not
		/// convert it to a date.
		/// </summary>
		public uint sendTime;
		public string title = string.Empty;
		public uint id;
		public byte status;
		public uint type;
		
		public PMailBasicInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			sort = proto_util.readUByte(msdata);
			sendTime = proto_util.readUInt(msdata);
			title = proto_util.readString(msdata);
			id = proto_util.readUInt(msdata);
			status = proto_util.readUByte(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, sort);
			proto_util.writeUInt(msdata, sendTime);
			proto_util.writeString(msdata, title);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, status);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMailBasicInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMailBasicInfo _v = new PMailBasicInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMailBasicInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMailBasicInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
