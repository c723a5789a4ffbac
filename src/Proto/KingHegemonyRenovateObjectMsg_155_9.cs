/*
 * Decodes a refresh reply. read takes the result code, a four-byte cd value, then the
 * challengeObject list of PRoleChallenge entries.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyRenovateObjectMsg_155_9
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// cd
		/// </summary>
		public uint cd;
		/// <summary>
		/// 目标物信息[P#1698]
		/// </summary>
		public List<PCustomDataType.PRoleChallenge> challengeObject = new List<PCustomDataType.PRoleChallenge> ();
		
		
		public KingHegemonyRenovateObjectMsg_155_9()
		{
		}
		
		public static int getCode()
		{
			return 39689;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.cd = proto_util.readUInt(msdata);
			// Uses the same PRoleChallenge list format as KingHegemonyContentionMsg_155_8 and is
			// read after the two scalar fields.
			PCustomDataType.PRoleChallenge.readLoop(msdata, this.challengeObject);
		}
	}
}
