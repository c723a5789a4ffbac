/*
 * Decodes a personal history reply. read takes the result code, then fills history with
 * PKingHeroesHistory entries through their readLoop.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyHistoryPeronalMsg_155_11
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		///  历史记录信息[P#1699]
		/// </summary>
		public List<PCustomDataType.PKingHeroesHistory> history = new List<PCustomDataType.PKingHeroesHistory> ();
		
		
		public KingHegemonyHistoryPeronalMsg_155_11()
		{
		}
		
		public static int getCode()
		{
			return 39691;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// The list follows the code directly, with no other fields between them.
			PCustomDataType.PKingHeroesHistory.readLoop(msdata, this.history);
		}
	}
}
