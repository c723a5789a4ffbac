/*
 * Decodes reply 17410: code as a ushort, isDouble as a uint, exp as a signed int, then
 * breakThrough as a uint. exp is read through readInt, so it may be negative.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountAdvanceMsg_68_2 : BaseProto
	{
		public ushort code;
		public uint isDouble;
		public int exp;
		public uint breakThrough;
		
		public MountAdvanceMsg_68_2()
		{
		}
		
		/// <summary>
		/// 68*256 + 2 = 17410.
		/// </summary>
		public static int getCode()
		{
			return 17410;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isDouble = proto_util.readUInt(msdata);
			this.exp = proto_util.readInt(msdata);
			this.breakThrough = proto_util.readUInt(msdata);
		}
	}
}
