/*
 * Decodes message 11-4 into a 16-bit code followed by a string customIcon, which stays empty, not
 * null, until read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SettingCustomIconMsg_11_4 : BaseProto
	{
		public ushort code;
		public string customIcon = string.Empty;
		
		public SettingCustomIconMsg_11_4()
		{
		}
		
		/// <summary>
		/// 11*256 + 4 = 2820.
		/// </summary>
		public static int getCode()
		{
			return 2820;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.customIcon = proto_util.readString(msdata);
		}
	}
}
