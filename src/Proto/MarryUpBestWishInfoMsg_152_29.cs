namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38941
	/// 所在文件 MarryUpBestWishInfoMsg_152_29.cs
	/// 婚恋升级 幸福誓词属性信息
	/// </summary>
	public class MarryUpBestWishInfoMsg_152_29 : BaseProto
	{
		/// <summary>
		///  婚恋幸福誓词[P#17]
		/// </summary>
		public List<PCustomDataType.PBestWish> bestWish = new List<PCustomDataType.PBestWish> ();
		
		
		public MarryUpBestWishInfoMsg_152_29()
		{
		}
		
		/// <summary>
		/// 152*256 + 29 = 38941.
		/// </summary>
		public static int getCode()
		{
			return 38941;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The payload holds only this best-wish list.
			PCustomDataType.PBestWish.readLoop(msdata, this.bestWish);
		}
	}
}
