namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38951
	/// 所在文件 MarryUpReceiveRewardMsg_152_39.cs
	/// 婚恋升级 幸福优惠活动领取奖励
	/// </summary>
	public class MarryUpReceiveRewardMsg_152_39 : BaseProto
	{
		/// <summary>
		/// 操作 见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 2:结婚奖励 3:紫色水晶箱奖励
		/// </summary>
		public byte type;
		
		
		public MarryUpReceiveRewardMsg_152_39()
		{
		}
		
		/// <summary>
		/// 152*256 + 39 = 38951.
		/// </summary>
		public static int getCode()
		{
			return 38951;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The reply is the code, then the reward type, in that order.
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
