namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38945
	/// 所在文件 MarryUpUpgradeMsg_152_33.cs
	/// 婚恋升级 红娘布包升级
	/// </summary>
	public class MarryUpUpgradeMsg_152_33 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 当前经验
		/// </summary>
		public uint exp;
		/// <summary>
		/// 等级
		/// </summary>
		public ushort level;
		
		
		public MarryUpUpgradeMsg_152_33()
		{
		}
		
		/// <summary>
		/// 152*256 + 33 = 38945.
		/// </summary>
		public static int getCode()
		{
			return 38945;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// exp precedes level here, the reverse of the order in MarryUpBreakThroughMsg_152_28.
			this.exp = proto_util.readUInt(msdata);
			this.level = proto_util.readUShort(msdata);
		}
	}
}
