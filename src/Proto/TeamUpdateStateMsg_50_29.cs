/*
 * Reads one unsigned byte into state, giving 0 to 255; read consumes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamUpdateStateMsg_50_29 : BaseProto
	{
		public byte state;
		
		public TeamUpdateStateMsg_50_29()
		{
		}
		
		/// <summary>
		/// 50*256 + 29 = 12829.
		/// </summary>
		public static int getCode()
		{
			return 12829;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
		}
	}
}
