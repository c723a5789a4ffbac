/*
 * Decodes a single ushort result code from the stream; read takes no other field, and code is 0
 * until read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ElemSoulDestroyMsg_148_7 : BaseProto
	{
		public ushort code;
		
		public ElemSoulDestroyMsg_148_7()
		{
		}
		
		/// <summary>
		/// 148*256 + 7 = 37895.
		/// </summary>
		public static int getCode()
		{
			return 37895;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
