namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38928
	/// 所在文件 MarryUpFireworksInfoMsg_152_16.cs
	/// 婚恋升级 烟花信息
	/// </summary>
	public class MarryUpFireworksInfoMsg_152_16 : BaseProto
	{
		/// <summary>
		///  [P#3]
		/// </summary>
		public List<PCustomDataType.PFireworksInfo> list = new List<PCustomDataType.PFireworksInfo> ();
		
		
		public MarryUpFireworksInfoMsg_152_16()
		{
		}
		
		/// <summary>
		/// 152*256 + 16 = 38928.
		/// </summary>
		public static int getCode()
		{
			return 38928;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The payload is only this fireworks list.
			PCustomDataType.PFireworksInfo.readLoop(msdata, this.list);
		}
	}
}
