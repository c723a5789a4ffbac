/*
 * Decodes a single ushort into code, and read takes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamApplyMsg_50_6 : BaseProto
	{
		public ushort code;
		
		public TeamApplyMsg_50_6()
		{
		}
		
		/// <summary>
		/// 50*256 + 6 = 12806.
		/// </summary>
		public static int getCode()
		{
			return 12806;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
