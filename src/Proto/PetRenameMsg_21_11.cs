/*
 * Decodes message 21-11 into a 16-bit code, a 64-bit id and a string newName; newName starts
 * empty, so it is never null before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetRenameMsg_21_11 : BaseProto
	{
		public ushort code;
		public ulong id;
		public string newName = string.Empty;
		
		public PetRenameMsg_21_11()
		{
		}
		
		/// <summary>
		/// 21*256 + 11 = 5387.
		/// </summary>
		public static int getCode()
		{
			return 5387;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
			this.newName = proto_util.readString(msdata);
		}
	}
}
