/*
 * Reads a uint level, a string name and a uint id in that order. name has no initializer and is
 * null until read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TransPowerRecvInviteMsg_145_3 : BaseProto
	{
		public uint level;
		public string name;
		public uint id;
		
		public TransPowerRecvInviteMsg_145_3()
		{
		}
		
		/// <summary>
		/// 145*256 + 3 = 37123.
		/// </summary>
		public static int getCode()
		{
			return 37123;
		}

		public void read(MemoryStream msdata)
		{
			this.level = proto_util.readUInt(msdata);
			this.name = proto_util.readString(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
