namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38927
	/// 所在文件 MarryUpFireworksEffectMsg_152_15.cs
	/// 婚恋升级 烟花特效
	/// </summary>
	public class MarryUpFireworksEffectMsg_152_15 : BaseProto
	{
		/// <summary>
		/// 烟花类型
		/// </summary>
		public byte type;
		/// <summary>
		/// 地图x坐标
		/// </summary>
		public ushort x;
		/// <summary>
		/// 地图y坐标
		/// </summary>
		public ushort y;
		
		
		public MarryUpFireworksEffectMsg_152_15()
		{
		}
		
		/// <summary>
		/// 152*256 + 15 = 38927.
		/// </summary>
		public static int getCode()
		{
			return 38927;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.type = proto_util.readUByte(msdata);
			// Map coordinates are ushort, so each lies in 0..65535.
			this.x = proto_util.readUShort(msdata);
			this.y = proto_util.readUShort(msdata);
		}
	}
}
