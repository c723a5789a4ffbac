/*
 * Decodes a defend guild enter reply: a ushort result code, then a looped list of PRobot entries
 * filled into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonDefendGuildEnterMsg_8_35 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PRobot> list = new List<PCustomDataType.PRobot>();
		
		public DungeonDefendGuildEnterMsg_8_35()
		{
		}
		
		/// <summary>
		/// 8*256 + 35 = 2083.
		/// </summary>
		public static int getCode()
		{
			return 2083;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PRobot.readLoop(msdata, this.list);
		}
	}
}
