/*
 * Reads one unsigned byte into state, so state ranges from 0 to 255; no other bytes are consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonActivityStateMsg_49_13 : BaseProto
	{
		public byte state;
		
		public TeamDungeonActivityStateMsg_49_13()
		{
		}
		
		/// <summary>
		/// 49*256 + 13 = 12557.
		/// </summary>
		public static int getCode()
		{
			return 12557;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
		}
	}
}
