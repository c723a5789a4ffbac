/*
 * Carries one match player entry of name, job and roleId through a MemoryStream, with lists of
 * entries framed by a 16-bit element count that readLoop and writeLoop share.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMdMatchPlayer : BaseProto
	{
		public string name = string.Empty;
		public byte job;
		public uint roleId;
		
		public PMdMatchPlayer()
		{
		}
		
		/// <summary>
		/// The string comes first, so job and roleId sit after however many bytes readString
		/// consumes; write must keep this same order.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			roleId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, roleId);
		}
		
		/// <summary>
		/// New entries are appended to p, so anything already in the list stays ahead of them.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PMdMatchPlayer> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMdMatchPlayer _v = new PMdMatchPlayer();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMdMatchPlayer> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMdMatchPlayer _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
