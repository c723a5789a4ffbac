/*
 * Decodes a message whose whole body is one uint, which read stores in myScore.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarCraftScoreUpdateMsg_131_3 : BaseProto
	{
		public uint myScore;
		
		public StarCraftScoreUpdateMsg_131_3()
		{
		}
		
		/// <summary>
		/// 131*256 + 3 = 33539.
		/// </summary>
		public static int getCode()
		{
			return 33539;
		}

		public void read(MemoryStream msdata)
		{
			this.myScore = proto_util.readUInt(msdata);
		}
	}
}
