/*
 * Decodes message 21-13 into a 16-bit code, a 64-bit id and a 32-bit state, read in that fixed
 * order with no optional parts.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetGotoFightMsg_21_13 : BaseProto
	{
		public ushort code;
		public ulong id;
		public uint state;
		
		public PetGotoFightMsg_21_13()
		{
		}
		
		/// <summary>
		/// 21*256 + 13 = 5389.
		/// </summary>
		public static int getCode()
		{
			return 5389;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
			this.state = proto_util.readUInt(msdata);
		}
	}
}
