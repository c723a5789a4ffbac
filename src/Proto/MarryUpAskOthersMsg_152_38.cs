/*
 * Decodes message 152/38 exactly like 152/7: one ushort read into code and nothing further from
 * the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MarryUpAskOthersMsg_152_38 : BaseProto
	{
		public ushort code;
		
		public MarryUpAskOthersMsg_152_38()
		{
		}
		
		/// <summary>
		/// 152*256 + 38 = 38950.
		/// </summary>
		public static int getCode()
		{
			return 38950;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
