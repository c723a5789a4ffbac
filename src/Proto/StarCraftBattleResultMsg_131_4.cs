/*
 * Decodes two uints from the stream, rank first and then score.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarCraftBattleResultMsg_131_4 : BaseProto
	{
		public uint rank;
		public uint score;
		
		public StarCraftBattleResultMsg_131_4()
		{
		}
		
		/// <summary>
		/// 131*256 + 4 = 33540.
		/// </summary>
		public static int getCode()
		{
			return 33540;
		}

		public void read(MemoryStream msdata)
		{
			this.rank = proto_util.readUInt(msdata);
			this.score = proto_util.readUInt(msdata);
		}
	}
}
