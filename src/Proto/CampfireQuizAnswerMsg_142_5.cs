/*
 * Decodes message 36357 as a ushort code, a uint quizNo and a byte answer, read in that order from
 * one stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireQuizAnswerMsg_142_5 : BaseProto
	{
		public ushort code;
		public uint quizNo;
		public byte answer;
		
		public CampfireQuizAnswerMsg_142_5()
		{
		}
		
		/// <summary>
		/// 142*256 + 5 = 36357.
		/// </summary>
		public static int getCode()
		{
			return 36357;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.quizNo = proto_util.readUInt(msdata);
			this.answer = proto_util.readUByte(msdata);
		}
	}
}
