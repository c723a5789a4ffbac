/*
 * Decodes a ushort code followed by a uint id, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SubjobSelectMsg_141_2 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public SubjobSelectMsg_141_2()
		{
		}
		
		/// <summary>
		/// 141*256 + 2 = 36098.
		/// </summary>
		public static int getCode()
		{
			return 36098;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
