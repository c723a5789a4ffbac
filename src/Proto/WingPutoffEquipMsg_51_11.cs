/*
 * Decodes message 51_11: an unsigned short result code and then an unsigned id, read in that
 * order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingPutoffEquipMsg_51_11 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public WingPutoffEquipMsg_51_11()
		{
		}
		
		/// <summary>
		/// 51*256 + 11 = 13067.
		/// </summary>
		public static int getCode()
		{
			return 13067;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
