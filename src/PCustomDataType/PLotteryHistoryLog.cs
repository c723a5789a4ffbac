/*
 * Encodes three unsigned 32-bit values (id, luckyNum and name), so every element has the same
 * width. A list is its 16-bit count followed by the elements back to back.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLotteryHistoryLog : BaseProto
	{
		public uint id;
		public uint luckyNum;
		/// <summary>
		/// name is a number here, not a string, and it is read and written with the 32-bit unsigned
		/// helpers.
		/// </summary>
		public uint name;
		
		public PLotteryHistoryLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			luckyNum = proto_util.readUInt(msdata);
			name = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, luckyNum);
			proto_util.writeUInt(msdata, name);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLotteryHistoryLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLotteryHistoryLog _v = new PLotteryHistoryLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLotteryHistoryLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLotteryHistoryLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
