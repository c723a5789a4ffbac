/*
 * Describes one miner for the stream: two 32-bit numbers, two strings and three single-byte
 * fields, read and written in one shared order. readLoop and writeLoop carry a list of them behind
 * a 16-bit count, calling read or write once per element.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMinerInfo : BaseProto
	{
		public uint roleId;
		public uint remainTime;
		public string name = string.Empty;
		/// <summary>
		/// Defaults to the empty string, as name does, so an unread instance holds no null strings.
		/// </summary>
		public string customIcon = string.Empty;
		public byte job;
		public byte sex;
		public byte turnLvl;
		
		public PMinerInfo()
		{
		}
		
		/// <summary>
		/// The two strings sit between the fixed-width fields, so where job starts depends on both
		/// string lengths.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			roleId = proto_util.readUInt(msdata);
			remainTime = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			turnLvl = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeUInt(msdata, remainTime);
			proto_util.writeString(msdata, name);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, turnLvl);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMinerInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMinerInfo _v = new PMinerInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// The count written here is what readLoop will take as the number of miners to decode.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PMinerInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMinerInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
