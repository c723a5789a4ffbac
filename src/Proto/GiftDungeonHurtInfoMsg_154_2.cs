namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:39426
	/// 所在文件 GiftDungeonHurtInfoMsg_154_2.cs
	/// 大礼包副本伤血信息
	/// </summary>
	public class GiftDungeonHurtInfoMsg_154_2 : BaseProto
	{
		/// <summary>
		/// 伤害值
		/// </summary>
		public ulong hurt;
		
		
		public GiftDungeonHurtInfoMsg_154_2()
		{
		}
		
		/// <summary>
		/// 154*256 + 2 = 39426.
		/// </summary>
		public static int getCode()
		{
			return 39426;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The damage is read as an unsigned 8-byte value.
			this.hurt = proto_util.readULong(msdata);
		}
	}
}
