/*
 * Decodes message 21-23, whose body is a single unsigned 64-bit value stored in id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetReviveMsg_21_23 : BaseProto
	{
		public ulong id;
		
		public PetReviveMsg_21_23()
		{
		}
		
		/// <summary>
		/// 21*256 + 23 = 5399.
		/// </summary>
		public static int getCode()
		{
			return 5399;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readULong(msdata);
		}
	}
}
