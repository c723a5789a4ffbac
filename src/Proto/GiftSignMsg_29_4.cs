/*
 * Decodes message 7428, whose entire body is one ushort code read into the code field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftSignMsg_29_4 : BaseProto
	{
		public ushort code;
		
		public GiftSignMsg_29_4()
		{
		}
		
		/// <summary>
		/// 29*256 + 4 = 7428.
		/// </summary>
		public static int getCode()
		{
			return 7428;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
