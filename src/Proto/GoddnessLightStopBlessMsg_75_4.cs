/*
 * Decodes message 19204, a body of one ushort code laid out exactly like message 19203.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoddnessLightStopBlessMsg_75_4 : BaseProto
	{
		public ushort code;
		
		public GoddnessLightStopBlessMsg_75_4()
		{
		}
		
		/// <summary>
		/// 75*256 + 4 = 19204.
		/// </summary>
		public static int getCode()
		{
			return 19204;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
