/*
 * Fills code with one ushort read from the stream; no other field is declared or consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamCreateMsg_50_1 : BaseProto
	{
		public ushort code;
		
		public TeamCreateMsg_50_1()
		{
		}
		
		/// <summary>
		/// 50*256 + 1 = 12801.
		/// </summary>
		public static int getCode()
		{
			return 12801;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
