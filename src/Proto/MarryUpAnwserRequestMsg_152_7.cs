/*
 * Decodes message 152/7, whose payload is a single ushort read into code, with no other fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MarryUpAnwserRequestMsg_152_7 : BaseProto
	{
		public ushort code;
		
		public MarryUpAnwserRequestMsg_152_7()
		{
		}
		
		/// <summary>
		/// 152*256 + 7 = 38919.
		/// </summary>
		public static int getCode()
		{
			return 38919;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
