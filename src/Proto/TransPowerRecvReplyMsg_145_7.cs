/*
 * Reads answer through readBool, then a uint id and a string name. name is null until read assigns
 * it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TransPowerRecvReplyMsg_145_7 : BaseProto
	{
		public bool answer;
		public uint id;
		public string name;
		
		public TransPowerRecvReplyMsg_145_7()
		{
		}
		
		/// <summary>
		/// 145*256 + 7 = 37127.
		/// </summary>
		public static int getCode()
		{
			return 37127;
		}

		public void read(MemoryStream msdata)
		{
			this.answer = proto_util.readBool(msdata);
			this.id = proto_util.readUInt(msdata);
			this.name = proto_util.readString(msdata);
		}
	}
}
