/*
 * Decodes a challenge lord snatch reply: a ushort result code, then the unsigned long roleId, read
 * in that order.
 */
namespace Proto
{
	using System.IO;

	public class ChallengeLordSnatchMsg_127_3 : BaseProto
	{
		public ushort code;
		public ulong roleId;
		
		public ChallengeLordSnatchMsg_127_3()
		{
		}
		
		/// <summary>
		/// 127*256 + 3 = 32515.
		/// </summary>
		public static int getCode()
		{
			return 32515;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
		}
	}
}
