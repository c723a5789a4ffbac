/*
 * Reads a ushort code and then a string name. name starts empty and is replaced by whatever
 * readString returns.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamUrgeMsg_50_21 : BaseProto
	{
		public ushort code;
		public string name = string.Empty;
		
		public TeamUrgeMsg_50_21()
		{
		}
		
		/// <summary>
		/// 50*256 + 21 = 12821.
		/// </summary>
		public static int getCode()
		{
			return 12821;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.name = proto_util.readString(msdata);
		}
	}
}
