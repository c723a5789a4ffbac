/*
 * Reads one uint into value; the stream holds nothing further that read consumes for this message.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamExpAddRateMsg_50_17 : BaseProto
	{
		public uint value;
		
		public TeamExpAddRateMsg_50_17()
		{
		}
		
		/// <summary>
		/// 50*256 + 17 = 12817.
		/// </summary>
		public static int getCode()
		{
			return 12817;
		}

		public void read(MemoryStream msdata)
		{
			this.value = proto_util.readUInt(msdata);
		}
	}
}
