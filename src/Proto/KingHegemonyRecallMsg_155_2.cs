namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyRecallMsg_155_2
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 同时召唤坐骑和翅膀 ：0 召唤成功 2 召唤位置不正确  45 法宝召唤次数已用完 意味召唤次数已用完
		/// </summary>
		public byte isRecall;
		/// <summary>
		///  [P#54]
		/// </summary>
		public List<PCustomDataType.PRoleSurfaceInfo> recallInfo = new List<PCustomDataType.PRoleSurfaceInfo> ();
		
		
		public KingHegemonyRecallMsg_155_2()
		{
		}
		
		/// <summary>
		/// 155*256 + 2 = 39682.
		/// </summary>
		public static int getCode()
		{
			return 39682;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// The wire order is code, isRecall, then the list, as the fields are declared.
			this.isRecall = proto_util.readUByte(msdata);
			PCustomDataType.PRoleSurfaceInfo.readLoop(msdata, this.recallInfo);
		}
	}
}
