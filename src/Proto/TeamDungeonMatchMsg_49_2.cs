/*
 * Reads one ushort result code from the stream; read consumes no other bytes and declares no other
 * field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonMatchMsg_49_2 : BaseProto
	{
		public ushort code;
		
		public TeamDungeonMatchMsg_49_2()
		{
		}
		
		/// <summary>
		/// 49*256 + 2 = 12546.
		/// </summary>
		public static int getCode()
		{
			return 12546;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
