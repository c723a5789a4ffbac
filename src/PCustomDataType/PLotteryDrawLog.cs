/*
 * Records one lottery draw entry as two strings among four numeric fields, in one order shared by
 * read and write. The strings sit between fixed-width values, so where each later field starts
 * depends on the strings before it. The list helpers frame entries behind a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLotteryDrawLog : BaseProto
	{
		/// <summary>
		/// Both string fields start empty rather than null, so an instance built with the
		/// constructor can be written straight away.
		/// </summary>
		public string name = string.Empty;
		public uint num;
		public uint servId;
		public string customIcon = string.Empty;
		public uint id;
		public byte job;
		
		public PLotteryDrawLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			num = proto_util.readUInt(msdata);
			servId = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
			id = proto_util.readUInt(msdata);
			job = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, num);
			proto_util.writeUInt(msdata, servId);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, job);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLotteryDrawLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLotteryDrawLog _v = new PLotteryDrawLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLotteryDrawLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLotteryDrawLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
