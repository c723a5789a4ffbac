/*
 * Decodes message 19203, a body of one ushort code. Message 19204 has an identical layout under
 * its own number.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoddnessLightStartBlessMsg_75_3 : BaseProto
	{
		public ushort code;
		
		public GoddnessLightStartBlessMsg_75_3()
		{
		}
		
		/// <summary>
		/// 75*256 + 3 = 19203.
		/// </summary>
		public static int getCode()
		{
			return 19203;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
