/*
 * Decodes reply 21-10 into a 16-bit code followed by a 64-bit id, in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetReleaseMsg_21_10 : BaseProto
	{
		public ushort code;
		public ulong id;
		
		public PetReleaseMsg_21_10()
		{
		}
		
		/// <summary>
		/// 21*256 + 10 = 5386.
		/// </summary>
		public static int getCode()
		{
			return 5386;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
		}
	}
}
