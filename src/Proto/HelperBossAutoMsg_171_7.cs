/*
 * Decodes message 43783: read takes a uint id, an int time, a uint timerId and a one-byte type, in
 * that order. Only time is read as signed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class HelperBossAutoMsg_171_7 : BaseProto
	{
		public uint id;
		public int time;
		public uint timerId;
		public byte type;
		
		public HelperBossAutoMsg_171_7()
		{
		}
		
		/// <summary>
		/// 171*256 + 7 = 43783.
		/// </summary>
		public static int getCode()
		{
			return 43783;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.time = proto_util.readInt(msdata);
			this.timerId = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
