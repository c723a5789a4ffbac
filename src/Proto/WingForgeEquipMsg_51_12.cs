/*
 * Decodes message 51_12, whose whole body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingForgeEquipMsg_51_12 : BaseProto
	{
		public ushort code;
		
		public WingForgeEquipMsg_51_12()
		{
		}
		
		/// <summary>
		/// 51*256 + 12 = 13068.
		/// </summary>
		public static int getCode()
		{
			return 13068;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
