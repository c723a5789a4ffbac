/*
 * Decodes message 166/3 as a ushort code followed by a uint score, read in that order from the
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LottoExchangeMsg_166_3 : BaseProto
	{
		public ushort code;
		public uint score;
		
		public LottoExchangeMsg_166_3()
		{
		}
		
		/// <summary>
		/// 166*256 + 3 = 42499.
		/// </summary>
		public static int getCode()
		{
			return 42499;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.score = proto_util.readUInt(msdata);
		}
	}
}
