/*
 * Reads one unsigned byte into flag, giving a value from 0 to 255; no other field is read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonQuitFlagMsg_49_30 : BaseProto
	{
		public byte flag;
		
		public TeamDungeonQuitFlagMsg_49_30()
		{
		}
		
		/// <summary>
		/// 49*256 + 30 = 12574.
		/// </summary>
		public static int getCode()
		{
			return 12574;
		}

		public void read(MemoryStream msdata)
		{
			this.flag = proto_util.readUByte(msdata);
		}
	}
}
