/*
 * Reads one unsigned byte into reason, so reason ranges from 0 to 255; nothing else is read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamQuitMsg_50_3 : BaseProto
	{
		public byte reason;
		
		public TeamQuitMsg_50_3()
		{
		}
		
		/// <summary>
		/// 50*256 + 3 = 12803.
		/// </summary>
		public static int getCode()
		{
			return 12803;
		}

		public void read(MemoryStream msdata)
		{
			this.reason = proto_util.readUByte(msdata);
		}
	}
}
