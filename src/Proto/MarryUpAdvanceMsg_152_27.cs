/*
 * Decodes message 152/27 as a ushort code followed by two uints, exp and then breakThrough, each
 * read in turn from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MarryUpAdvanceMsg_152_27 : BaseProto
	{
		public ushort code;
		public uint exp;
		public uint breakThrough;
		
		public MarryUpAdvanceMsg_152_27()
		{
		}
		
		/// <summary>
		/// 152*256 + 27 = 38939.
		/// </summary>
		public static int getCode()
		{
			return 38939;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.breakThrough = proto_util.readUInt(msdata);
		}
	}
}
