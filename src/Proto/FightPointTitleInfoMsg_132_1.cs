/*
 * Decodes two uints, fightPointTitle then mysteriousPlaceLayer. Both share one type, so only the
 * order of the read calls assigns each value to the right field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FightPointTitleInfoMsg_132_1 : BaseProto
	{
		public uint fightPointTitle;
		public uint mysteriousPlaceLayer;
		
		public FightPointTitleInfoMsg_132_1()
		{
		}
		
		/// <summary>
		/// 132*256 + 1 = 33793.
		/// </summary>
		public static int getCode()
		{
			return 33793;
		}

		public void read(MemoryStream msdata)
		{
			this.fightPointTitle = proto_util.readUInt(msdata);
			this.mysteriousPlaceLayer = proto_util.readUInt(msdata);
		}
	}
}
