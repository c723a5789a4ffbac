/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeMopUpMsg_74_10 : BaseProto
	{
		public ushort code;
		
		public StarMazeMopUpMsg_74_10()
		{
		}
		
		/// <summary>
		/// 74*256 + 10 = 18954.
		/// </summary>
		public static int getCode()
		{
			return 18954;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
