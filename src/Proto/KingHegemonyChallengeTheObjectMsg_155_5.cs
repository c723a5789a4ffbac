/*
 * Decodes a challenge reply. read takes the result code, then a one-byte challenge type, then a
 * list of PRobot entries, in that fixed order from the stream.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyChallengeTheObjectMsg_155_5
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 1 目标物挑战   2 战斗挑战
		/// </summary>
		public byte type;
		/// <summary>
		///  [P#1473]
		/// </summary>
		public List<PCustomDataType.PRobot> vsInfo = new List<PCustomDataType.PRobot> ();
		
		
		public KingHegemonyChallengeTheObjectMsg_155_5()
		{
		}
		
		public static int getCode()
		{
			return 39685;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
			// The list is read last, after the fixed-size fields.
			PCustomDataType.PRobot.readLoop(msdata, this.vsInfo);
		}
	}
}
