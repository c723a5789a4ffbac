/*
 * Decodes a single ushort into code; read takes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltUpgradeRefineMsg_14_46 : BaseProto
	{
		public ushort code;
		
		public SmeltUpgradeRefineMsg_14_46()
		{
		}
		
		/// <summary>
		/// 14*256 + 46 = 3630.
		/// </summary>
		public static int getCode()
		{
			return 3630;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
