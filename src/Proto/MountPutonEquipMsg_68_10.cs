/*
 * Decodes reply 17418, whose payload is a single ushort read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountPutonEquipMsg_68_10 : BaseProto
	{
		public ushort code;
		
		public MountPutonEquipMsg_68_10()
		{
		}
		
		/// <summary>
		/// 68*256 + 10 = 17418.
		/// </summary>
		public static int getCode()
		{
			return 17418;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
