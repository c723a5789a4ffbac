/*
 * Decodes reply 17419, whose payload is a single ushort read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountPutoffEquipMsg_68_11 : BaseProto
	{
		public ushort code;
		
		public MountPutoffEquipMsg_68_11()
		{
		}
		
		/// <summary>
		/// 68*256 + 11 = 17419.
		/// </summary>
		public static int getCode()
		{
			return 17419;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
