namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38914
	/// 所在文件 MarryUpRoomInfoMsg_152_2.cs
	/// 婚恋升级 推送房间信息
	/// </summary>
	public class MarryUpRoomInfoMsg_152_2 : BaseProto
	{
		/// <summary>
		///  [P#6]
		/// </summary>
		public List<PCustomDataType.PMarryRoom> list = new List<PCustomDataType.PMarryRoom> ();
		
		
		public MarryUpRoomInfoMsg_152_2()
		{
		}
		
		/// <summary>
		/// 152*256 + 2 = 38914.
		/// </summary>
		public static int getCode()
		{
			return 38914;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The payload is only the room list.
			PCustomDataType.PMarryRoom.readLoop(msdata, this.list);
		}
	}
}
