namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38930
	/// 所在文件 MarryUpBubbleMsg_152_18.cs
	/// 婚恋升级 气泡信息推送（地图上所有的泡泡不需要自己战别人战）
	/// </summary>
	public class MarryUpBubbleMsg_152_18 : BaseProto
	{
		/// <summary>
		///  [P#18]
		/// </summary>
		public List<PCustomDataType.PBubble> list = new List<PCustomDataType.PBubble> ();
		
		
		public MarryUpBubbleMsg_152_18()
		{
		}
		
		/// <summary>
		/// 152*256 + 18 = 38930.
		/// </summary>
		public static int getCode()
		{
			return 38930;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// This push carries every bubble on the map, and the payload is only this list.
			PCustomDataType.PBubble.readLoop(msdata, this.list);
		}
	}
}
