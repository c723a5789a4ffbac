/*
 * Decodes a uint skillExp followed by a ushort code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SubjobRandomProductMsg_141_4 : BaseProto
	{
		public uint skillExp;
		public ushort code;
		
		public SubjobRandomProductMsg_141_4()
		{
		}
		
		/// <summary>
		/// 141*256 + 4 = 36100.
		/// </summary>
		public static int getCode()
		{
			return 36100;
		}

		public void read(MemoryStream msdata)
		{
			// skillExp is read before code, the opposite order to SubjobFixedProductMsg_141_5, so
			// the two layouts cannot be swapped.
			this.skillExp = proto_util.readUInt(msdata);
			this.code = proto_util.readUShort(msdata);
		}
	}
}
