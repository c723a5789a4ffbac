namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:39425
	/// 所在文件 GiftDungeonInfoMsg_154_1.cs
	/// 大礼包副本信息下发
	/// </summary>
	public class GiftDungeonInfoMsg_154_1 : BaseProto
	{
		/// <summary>
		///  信息[P#429]
		/// </summary>
		public List<PCustomDataType.PGiftDungeonInfo> info = new List<PCustomDataType.PGiftDungeonInfo> ();
		
		
		public GiftDungeonInfoMsg_154_1()
		{
		}
		
		/// <summary>
		/// 154*256 + 1 = 39425.
		/// </summary>
		public static int getCode()
		{
			return 39425;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The payload is only this info list.
			PCustomDataType.PGiftDungeonInfo.readLoop(msdata, this.info);
		}
	}
}
