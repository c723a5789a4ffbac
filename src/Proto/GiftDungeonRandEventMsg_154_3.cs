namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:39427
	/// 所在文件 GiftDungeonRandEventMsg_154_3.cs
	/// 大礼包副本随机事件
	/// </summary>
	public class GiftDungeonRandEventMsg_154_3 : BaseProto
	{
		/// <summary>
		/// 事件ID列表
		/// </summary>
		public List<ushort> list = new List<ushort> ();
		
		
		public GiftDungeonRandEventMsg_154_3()
		{
		}
		
		/// <summary>
		/// 154*256 + 3 = 39427.
		/// </summary>
		public static int getCode()
		{
			return 39427;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// Event ids are ushort, the same type as the id in GiftDungeonSelectEventMsg_154_4.
			proto_util.readLoopUShort(msdata, this.list);
		}
	}
}
