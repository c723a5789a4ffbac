/*
 * Decodes a collect start reply: the ushort result code first, then the uint id, in that fixed
 * order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CollectStartMsg_62_1 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public CollectStartMsg_62_1()
		{
		}
		
		/// <summary>
		/// 62*256 + 1 = 15873.
		/// </summary>
		public static int getCode()
		{
			return 15873;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
