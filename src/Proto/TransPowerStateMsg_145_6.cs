/*
 * Reads one unsigned byte into state; that single value is the whole body read consumes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TransPowerStateMsg_145_6 : BaseProto
	{
		public byte state;
		
		public TransPowerStateMsg_145_6()
		{
		}
		
		/// <summary>
		/// 145*256 + 6 = 37126.
		/// </summary>
		public static int getCode()
		{
			return 37126;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
		}
	}
}
