/*
 * Decodes a push whose whole payload is a list of PRoleChallenge entries, filled by
 * PRoleChallenge.readLoop from the stream.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyContentionMsg_155_8
	{
		/// <summary>
		///  角色目标物信息[P#1698]
		/// </summary>
		public List<PCustomDataType.PRoleChallenge> contention = new List<PCustomDataType.PRoleChallenge> ();
		
		
		public KingHegemonyContentionMsg_155_8()
		{
		}
		
		public static int getCode()
		{
			return 39688;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// No scalar fields come before the list, so decoding starts at its data.
			PCustomDataType.PRoleChallenge.readLoop(msdata, this.contention);
		}
	}
}
