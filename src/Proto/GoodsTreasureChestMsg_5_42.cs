/*
 * Decodes message 1322: read consumes a single ushort code from the stream and reads nothing after
 * it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsTreasureChestMsg_5_42 : BaseProto
	{
		public ushort code;
		
		public GoodsTreasureChestMsg_5_42()
		{
		}
		
		/// <summary>
		/// 5*256 + 42 = 1322.
		/// </summary>
		public static int getCode()
		{
			return 1322;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
