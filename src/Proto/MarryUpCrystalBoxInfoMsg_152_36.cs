namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38948
	/// 所在文件 MarryUpCrystalBoxInfoMsg_152_36.cs
	/// 婚恋升级 水晶箱信息
	/// </summary>
	public class MarryUpCrystalBoxInfoMsg_152_36 : BaseProto
	{
		/// <summary>
		///  水晶箱信息[P#53]
		/// </summary>
		public List<PCustomDataType.PCrystalBox> crystalBox = new List<PCustomDataType.PCrystalBox> ();
		
		
		public MarryUpCrystalBoxInfoMsg_152_36()
		{
		}
		
		/// <summary>
		/// 152*256 + 36 = 38948.
		/// </summary>
		public static int getCode()
		{
			return 38948;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// It uses the same crystal-box list type as the third list in MarryUpInfoMsg_152_1.
			PCustomDataType.PCrystalBox.readLoop(msdata, this.crystalBox);
		}
	}
}
