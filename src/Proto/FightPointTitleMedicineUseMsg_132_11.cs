/*
 * Decodes one ushort result code from the stream; read consumes no other field, leaving code at 0
 * until it runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FightPointTitleMedicineUseMsg_132_11 : BaseProto
	{
		public ushort code;
		
		public FightPointTitleMedicineUseMsg_132_11()
		{
		}
		
		/// <summary>
		/// 132*256 + 11 = 33803.
		/// </summary>
		public static int getCode()
		{
			return 33803;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
