/*
 * Decodes message 51_10, whose whole body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingPutonEquipMsg_51_10 : BaseProto
	{
		public ushort code;
		
		public WingPutonEquipMsg_51_10()
		{
		}
		
		/// <summary>
		/// 51*256 + 10 = 13066.
		/// </summary>
		public static int getCode()
		{
			return 13066;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
