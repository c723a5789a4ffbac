/*
 * Decodes message 21-19 into a 16-bit code followed by pos, a single unsigned byte that can only
 * hold values from 0 to 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetUnlockPosMsg_21_19 : BaseProto
	{
		public ushort code;
		public byte pos;
		
		public PetUnlockPosMsg_21_19()
		{
		}
		
		/// <summary>
		/// 21*256 + 19 = 5395.
		/// </summary>
		public static int getCode()
		{
			return 5395;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.pos = proto_util.readUByte(msdata);
		}
	}
}
