namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:39428
	/// 所在文件 GiftDungeonSelectEventMsg_154_4.cs
	/// 大礼包副本选择事件
	/// </summary>
	public class GiftDungeonSelectEventMsg_154_4 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 事件ID
		/// </summary>
		public ushort id;
		
		
		public GiftDungeonSelectEventMsg_154_4()
		{
		}
		
		/// <summary>
		/// 154*256 + 4 = 39428.
		/// </summary>
		public static int getCode()
		{
			return 39428;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The reply is the code, then the event id.
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
		}
	}
}
