/*
 * Decodes message 32771, whose payload is one uint stored in result.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BabelTowerTransferResultMsg_128_3 : BaseProto
	{
		public uint result;
		
		public BabelTowerTransferResultMsg_128_3()
		{
		}
		
		/// <summary>
		/// 128*256 + 3 = 32771.
		/// </summary>
		public static int getCode()
		{
			return 32771;
		}

		public void read(MemoryStream msdata)
		{
			this.result = proto_util.readUInt(msdata);
		}
	}
}
