/*
 * Decodes message 51_9, whose whole body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingChangeFigureMsg_51_9 : BaseProto
	{
		public ushort code;
		
		public WingChangeFigureMsg_51_9()
		{
		}
		
		/// <summary>
		/// 51*256 + 9 = 13065.
		/// </summary>
		public static int getCode()
		{
			return 13065;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
