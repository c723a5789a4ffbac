/*
 * Decodes a campfire quiz update. read takes each field in strict wire order, so every line relies
 * on the one before it stopping at the right stream position.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireQuizMsg_142_4 : BaseProto
	{
		public uint quizNo;
		public uint quizNum;
		public uint quizSum;
		public int time;
		public uint rightNum;
		public List<PCustomDataType.PKeyValue> answerList = new List<PCustomDataType.PKeyValue>();
		public uint answerNum;
		
		public CampfireQuizMsg_142_4()
		{
		}
		
		/// <summary>
		/// 142*256 + 4 = 36356.
		/// </summary>
		public static int getCode()
		{
			return 36356;
		}

		public void read(MemoryStream msdata)
		{
			this.quizNo = proto_util.readUInt(msdata);
			this.quizNum = proto_util.readUInt(msdata);
			this.quizSum = proto_util.readUInt(msdata);
			this.time = proto_util.readInt(msdata);
			this.rightNum = proto_util.readUInt(msdata);
			// answerNum is read only after readLoop has taken every answer entry from the stream.
			PCustomDataType.PKeyValue.readLoop(msdata, this.answerList);
			this.answerNum = proto_util.readUInt(msdata);
		}
	}
}
