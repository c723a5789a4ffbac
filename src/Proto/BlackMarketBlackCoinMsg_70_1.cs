/*
 * Decodes message 17921, whose payload is one uint stored in coin.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BlackMarketBlackCoinMsg_70_1 : BaseProto
	{
		public uint coin;
		
		public BlackMarketBlackCoinMsg_70_1()
		{
		}
		
		/// <summary>
		/// 70*256 + 1 = 17921.
		/// </summary>
		public static int getCode()
		{
			return 17921;
		}

		public void read(MemoryStream msdata)
		{
			this.coin = proto_util.readUInt(msdata);
		}
	}
}
