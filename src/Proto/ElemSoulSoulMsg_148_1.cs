/*
 * Decodes a single uint, soul, from the stream; read consumes no other field, and soul is 0 until
 * read is called.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ElemSoulSoulMsg_148_1 : BaseProto
	{
		public uint soul;
		
		public ElemSoulSoulMsg_148_1()
		{
		}
		
		/// <summary>
		/// 148*256 + 1 = 37889.
		/// </summary>
		public static int getCode()
		{
			return 37889;
		}

		public void read(MemoryStream msdata)
		{
			this.soul = proto_util.readUInt(msdata);
		}
	}
}
