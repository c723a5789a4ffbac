/*
 * Decodes message 35586 as two ushorts, code and then bubbleId, followed by a ulong catchRole. The
 * three reads must stay in this order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BubbleBossBubbleCatchMsg_139_2 : BaseProto
	{
		public ushort code;
		public ushort bubbleId;
		public ulong catchRole;
		
		public BubbleBossBubbleCatchMsg_139_2()
		{
		}
		
		/// <summary>
		/// 139*256 + 2 = 35586.
		/// </summary>
		public static int getCode()
		{
			return 35586;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.bubbleId = proto_util.readUShort(msdata);
			this.catchRole = proto_util.readULong(msdata);
		}
	}
}
