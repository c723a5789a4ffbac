/*
 * Decodes message 40708 from one nested PHandbook: read leaves the parsing to handbook.read. The
 * handbook is created with the object, so it is never null.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class IllustratedHandbookActivationMsg_159_4 : BaseProto
	{
		public PCustomDataType.PHandbook handbook = new PCustomDataType.PHandbook();
		
		public IllustratedHandbookActivationMsg_159_4()
		{
		}
		
		/// <summary>
		/// 159*256 + 4 = 40708.
		/// </summary>
		public static int getCode()
		{
			return 40708;
		}

		public void read(MemoryStream msdata)
		{
			this.handbook.read(msdata);
		}
	}
}
