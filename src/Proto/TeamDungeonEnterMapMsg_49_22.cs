/*
 * Reads one ushort into code; nothing more is consumed, so later bytes stay unread in the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonEnterMapMsg_49_22 : BaseProto
	{
		public ushort code;
		
		public TeamDungeonEnterMapMsg_49_22()
		{
		}
		
		/// <summary>
		/// 49*256 + 22 = 12566.
		/// </summary>
		public static int getCode()
		{
			return 12566;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
