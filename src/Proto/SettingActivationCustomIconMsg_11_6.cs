/*
 * Decodes message 11-6 into a 16-bit code and a 16-bit customIconId, so customIconId can only
 * range from 0 to 65535.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SettingActivationCustomIconMsg_11_6 : BaseProto
	{
		public ushort code;
		public ushort customIconId;
		
		public SettingActivationCustomIconMsg_11_6()
		{
		}
		
		/// <summary>
		/// 11*256 + 6 = 2822.
		/// </summary>
		public static int getCode()
		{
			return 2822;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.customIconId = proto_util.readUShort(msdata);
		}
	}
}
