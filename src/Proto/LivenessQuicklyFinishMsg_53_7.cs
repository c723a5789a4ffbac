/*
 * Decodes message 53/7, whose payload is one ushort read into code; nothing else is consumed from
 * the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LivenessQuicklyFinishMsg_53_7 : BaseProto
	{
		public ushort code;
		
		public LivenessQuicklyFinishMsg_53_7()
		{
		}
		
		/// <summary>
		/// 53*256 + 7 = 13575.
		/// </summary>
		public static int getCode()
		{
			return 13575;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
