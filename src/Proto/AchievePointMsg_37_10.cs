/*
 * Decodes message 9482, whose payload is a single uint stored in point.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AchievePointMsg_37_10 : BaseProto
	{
		public uint point;
		
		public AchievePointMsg_37_10()
		{
		}
		
		/// <summary>
		/// 37*256 + 10 = 9482.
		/// </summary>
		public static int getCode()
		{
			return 9482;
		}

		public void read(MemoryStream msdata)
		{
			this.point = proto_util.readUInt(msdata);
		}
	}
}
