/*
 * Reads a ushort code and then one unsigned byte into type, which ranges from 0 to 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TransPowerStartMsg_145_5 : BaseProto
	{
		public ushort code;
		public byte type;
		
		public TransPowerStartMsg_145_5()
		{
		}
		
		/// <summary>
		/// 145*256 + 5 = 37125.
		/// </summary>
		public static int getCode()
		{
			return 37125;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
