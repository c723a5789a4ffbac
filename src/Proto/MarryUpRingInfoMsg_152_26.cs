namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38938
	/// 所在文件 MarryUpRingInfoMsg_152_26.cs
	/// 婚恋升级 戒指信息
	/// </summary>
	public class MarryUpRingInfoMsg_152_26 : BaseProto
	{
		/// <summary>
		///  婚戒信息[P#35]
		/// </summary>
		public List<PCustomDataType.PWeddingRing> ring = new List<PCustomDataType.PWeddingRing> ();
		
		
		public MarryUpRingInfoMsg_152_26()
		{
		}
		
		/// <summary>
		/// 152*256 + 26 = 38938.
		/// </summary>
		public static int getCode()
		{
			return 38938;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// It uses the same ring list type as the second list in MarryUpInfoMsg_152_1.
			PCustomDataType.PWeddingRing.readLoop(msdata, this.ring);
		}
	}
}
