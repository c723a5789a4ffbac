/*
 * Decodes a single uint into state, and read takes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeTodayPassMsg_74_9 : BaseProto
	{
		public uint state;
		
		public StarMazeTodayPassMsg_74_9()
		{
		}
		
		/// <summary>
		/// 74*256 + 9 = 18953.
		/// </summary>
		public static int getCode()
		{
			return 18953;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUInt(msdata);
		}
	}
}
