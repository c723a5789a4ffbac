/*
 * Decodes message 35075, whose payload is one uint stored in value.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodExpMsg_137_3 : BaseProto
	{
		public uint value;
		
		public BloodExpMsg_137_3()
		{
		}
		
		/// <summary>
		/// 137*256 + 3 = 35075.
		/// </summary>
		public static int getCode()
		{
			return 35075;
		}

		public void read(MemoryStream msdata)
		{
			this.value = proto_util.readUInt(msdata);
		}
	}
}
