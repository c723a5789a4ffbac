/*
 * Decodes message 7987 from two sequences and a trailing value. PGoods.readLoop fills goodsInfo,
 * then PGuildStorageLog.readLoop fills storageLog, and read ends with the uint score. Each step
 * starts where the one before it ended.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildStorageInfoMsg_31_51 : BaseProto
	{
		public List<PCustomDataType.PGoods> goodsInfo = new List<PCustomDataType.PGoods>();
		public List<PCustomDataType.PGuildStorageLog> storageLog = new List<PCustomDataType.PGuildStorageLog>();
		public uint score;
		
		public GuildStorageInfoMsg_31_51()
		{
		}
		
		/// <summary>
		/// 31*256 + 51 = 7987.
		/// </summary>
		public static int getCode()
		{
			return 7987;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGoods.readLoop(msdata, this.goodsInfo);
			PCustomDataType.PGuildStorageLog.readLoop(msdata, this.storageLog);
			this.score = proto_util.readUInt(msdata);
		}
	}
}
