/*
 * Decodes reply 21-16, whose body is a single unsigned 16-bit value stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetGetHatchMsg_21_16 : BaseProto
	{
		public ushort code;
		
		public PetGetHatchMsg_21_16()
		{
		}
		
		/// <summary>
		/// 21*256 + 16 = 5392.
		/// </summary>
		public static int getCode()
		{
			return 5392;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
