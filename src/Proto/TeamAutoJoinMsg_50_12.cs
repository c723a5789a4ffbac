/*
 * Decodes a ushort code followed by a bool autoJoin, which is read with readBool.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamAutoJoinMsg_50_12 : BaseProto
	{
		public ushort code;
		public bool autoJoin;
		
		public TeamAutoJoinMsg_50_12()
		{
		}
		
		/// <summary>
		/// 50*256 + 12 = 12812.
		/// </summary>
		public static int getCode()
		{
			return 12812;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.autoJoin = proto_util.readBool(msdata);
		}
	}
}
