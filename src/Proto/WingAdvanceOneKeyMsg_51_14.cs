/*
 * Decodes message 51_14, which has the same five fields as the 51_2 advance reply but puts the
 * result code first and isDouble before exp, grade and star.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingAdvanceOneKeyMsg_51_14 : BaseProto
	{
		public ushort code;
		public uint isDouble;
		public uint exp;
		public uint grade;
		public uint star;
		
		public WingAdvanceOneKeyMsg_51_14()
		{
		}
		
		/// <summary>
		/// 51*256 + 14 = 13070.
		/// </summary>
		public static int getCode()
		{
			return 13070;
		}

		public void read(MemoryStream msdata)
		{
			// This order differs from WingAdvanceMsg_51_2, so the two read methods cannot stand in
			// for each other.
			this.code = proto_util.readUShort(msdata);
			this.isDouble = proto_util.readUInt(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.grade = proto_util.readUInt(msdata);
			this.star = proto_util.readUInt(msdata);
		}
	}
}
