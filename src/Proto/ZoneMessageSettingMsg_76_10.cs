/*
 * Decodes message 76_10, whose whole body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMessageSettingMsg_76_10 : BaseProto
	{
		public ushort code;
		
		public ZoneMessageSettingMsg_76_10()
		{
		}
		
		/// <summary>
		/// 76*256 + 10 = 19466.
		/// </summary>
		public static int getCode()
		{
			return 19466;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
