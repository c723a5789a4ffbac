/*
 * Decodes reply 21-17, whose whole body is one unsigned 16-bit value stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetStartHatchMsg_21_17 : BaseProto
	{
		public ushort code;
		
		public PetStartHatchMsg_21_17()
		{
		}
		
		/// <summary>
		/// 21*256 + 17 = 5393.
		/// </summary>
		public static int getCode()
		{
			return 5393;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
