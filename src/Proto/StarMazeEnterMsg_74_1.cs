/*
 * Decodes a single ushort into code, and read takes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeEnterMsg_74_1 : BaseProto
	{
		public ushort code;
		
		public StarMazeEnterMsg_74_1()
		{
		}
		
		/// <summary>
		/// 74*256 + 1 = 18945.
		/// </summary>
		public static int getCode()
		{
			return 18945;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
