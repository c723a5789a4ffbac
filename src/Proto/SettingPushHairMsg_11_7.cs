/*
 * Decodes message 11-7 with the same layout as message 11-6: a 16-bit code then a 16-bit
 * customIconId.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SettingPushHairMsg_11_7 : BaseProto
	{
		public ushort code;
		public ushort customIconId;
		
		public SettingPushHairMsg_11_7()
		{
		}
		
		/// <summary>
		/// 11*256 + 7 = 2823.
		/// </summary>
		public static int getCode()
		{
			return 2823;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.customIconId = proto_util.readUShort(msdata);
		}
	}
}
