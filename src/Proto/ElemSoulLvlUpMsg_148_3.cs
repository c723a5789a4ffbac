/*
 * Decodes a ushort code followed by a uint lvl. code must be read first because it comes before
 * lvl in the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ElemSoulLvlUpMsg_148_3 : BaseProto
	{
		public ushort code;
		public uint lvl;
		
		public ElemSoulLvlUpMsg_148_3()
		{
		}
		
		/// <summary>
		/// 148*256 + 3 = 37891.
		/// </summary>
		public static int getCode()
		{
			return 37891;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.lvl = proto_util.readUInt(msdata);
		}
	}
}
