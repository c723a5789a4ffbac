/*
 * Decodes message 51_2: exp, grade, star and isDouble as unsigned ints, with the short result code
 * last.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingAdvanceMsg_51_2 : BaseProto
	{
		public uint exp;
		public uint grade;
		public uint star;
		public uint isDouble;
		public ushort code;
		
		public WingAdvanceMsg_51_2()
		{
		}
		
		/// <summary>
		/// 51*256 + 2 = 13058.
		/// </summary>
		public static int getCode()
		{
			return 13058;
		}

		public void read(MemoryStream msdata)
		{
			this.exp = proto_util.readUInt(msdata);
			this.grade = proto_util.readUInt(msdata);
			this.star = proto_util.readUInt(msdata);
			this.isDouble = proto_util.readUInt(msdata);
			// Unlike the one-key reply, code comes after the four ints here, so each class has to
			// follow its own layout.
			this.code = proto_util.readUShort(msdata);
		}
	}
}
