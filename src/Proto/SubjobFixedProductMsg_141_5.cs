/*
 * Decodes a ushort code followed by a uint skillExp, in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SubjobFixedProductMsg_141_5 : BaseProto
	{
		public ushort code;
		public uint skillExp;
		
		public SubjobFixedProductMsg_141_5()
		{
		}
		
		/// <summary>
		/// 141*256 + 5 = 36101.
		/// </summary>
		public static int getCode()
		{
			return 36101;
		}

		public void read(MemoryStream msdata)
		{
			// Here code comes before skillExp, which is the reverse of
			// SubjobRandomProductMsg_141_4.
			this.code = proto_util.readUShort(msdata);
			this.skillExp = proto_util.readUInt(msdata);
		}
	}
}
