/*
 * Encodes one guild summary record to a MemoryStream and decodes it back, and frames lists of such
 * records. read and write walk the same twelve fields in the same order and with the same helper
 * for each, with nothing between them to mark a field, so the two methods must always change
 * together. readLoop and writeLoop put a short count before the records, and each record is
 * handled by read or write.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildBase : BaseProto
	{
		public uint lvl;
		public string notice = string.Empty;
		public uint id;
		public uint icon;
		public string name = string.Empty;
		public string ownerName = string.Empty;
		public uint fpGrade;
		public uint memberNum;
		public bool isApply;
		public uint maxMemberNum;
		public ulong ownerId;
		public uint createTime;
		
		public PGuildBase()
		{
		}
		
		/// <summary>
		/// Fields are found only by position, so reading any one of them out of order shifts every
		/// value after it.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			lvl = proto_util.readUInt(msdata);
			notice = proto_util.readString(msdata);
			id = proto_util.readUInt(msdata);
			icon = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			ownerName = proto_util.readString(msdata);
			fpGrade = proto_util.readUInt(msdata);
			memberNum = proto_util.readUInt(msdata);
			isApply = proto_util.readBool(msdata);
			maxMemberNum = proto_util.readUInt(msdata);
			ownerId = proto_util.readULong(msdata);
			createTime = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeString(msdata, notice);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, icon);
			proto_util.writeString(msdata, name);
			proto_util.writeString(msdata, ownerName);
			proto_util.writeUInt(msdata, fpGrade);
			proto_util.writeUInt(msdata, memberNum);
			proto_util.writeBool(msdata, isApply);
			proto_util.writeUInt(msdata, maxMemberNum);
			proto_util.writeULong(msdata, ownerId);
			proto_util.writeUInt(msdata, createTime);
		}
		
		/// <summary>
		/// Appends to p without clearing it; a zero or negative count adds nothing.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PGuildBase> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildBase _v = new PGuildBase();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildBase> p )
		{
			// The short cast keeps the count exact only for lists of up to 32767 records.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildBase _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
