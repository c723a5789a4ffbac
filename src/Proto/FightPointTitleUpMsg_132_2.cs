/*
 * Decodes a ushort code followed by a uint fightPointTitle. That second field has the same name
 * and type as the first field of the message with code 33793.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FightPointTitleUpMsg_132_2 : BaseProto
	{
		public ushort code;
		public uint fightPointTitle;
		
		public FightPointTitleUpMsg_132_2()
		{
		}
		
		/// <summary>
		/// 132*256 + 2 = 33794.
		/// </summary>
		public static int getCode()
		{
			return 33794;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.fightPointTitle = proto_util.readUInt(msdata);
		}
	}
}
