/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeEnterPortalMsg_74_2 : BaseProto
	{
		public ushort code;
		
		public StarMazeEnterPortalMsg_74_2()
		{
		}
		
		/// <summary>
		/// 74*256 + 2 = 18946.
		/// </summary>
		public static int getCode()
		{
			return 18946;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
