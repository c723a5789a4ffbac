/*
 * Decodes a ushort code followed by two uints, groupId then pos. The two uints share a type, so
 * only the call order assigns each value to its field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ElemSoulRemoveMsg_148_6 : BaseProto
	{
		public ushort code;
		public uint groupId;
		public uint pos;
		
		public ElemSoulRemoveMsg_148_6()
		{
		}
		
		/// <summary>
		/// 148*256 + 6 = 37894.
		/// </summary>
		public static int getCode()
		{
			return 37894;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.groupId = proto_util.readUInt(msdata);
			this.pos = proto_util.readUInt(msdata);
		}
	}
}
