/*
 * Decodes message 35077, whose payload is one uint stored in id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodSoulUseMsg_137_5 : BaseProto
	{
		public uint id;
		
		public BloodSoulUseMsg_137_5()
		{
		}
		
		/// <summary>
		/// 137*256 + 5 = 35077.
		/// </summary>
		public static int getCode()
		{
			return 35077;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
		}
	}
}
