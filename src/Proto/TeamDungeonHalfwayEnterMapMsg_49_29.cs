/*
 * Reads a single ushort into code and consumes nothing else, so code is the only field this
 * message carries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonHalfwayEnterMapMsg_49_29 : BaseProto
	{
		public ushort code;
		
		public TeamDungeonHalfwayEnterMapMsg_49_29()
		{
		}
		
		/// <summary>
		/// 49*256 + 29 = 12573.
		/// </summary>
		public static int getCode()
		{
			return 12573;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
