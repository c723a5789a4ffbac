/*
 * Decodes message 41731, whose entire payload is a single uint stored in roleId.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AbyssBossOwnerInfoMsg_163_3 : BaseProto
	{
		public uint roleId;
		
		public AbyssBossOwnerInfoMsg_163_3()
		{
		}
		
		/// <summary>
		/// 163*256 + 3 = 41731.
		/// </summary>
		public static int getCode()
		{
			return 41731;
		}

		public void read(MemoryStream msdata)
		{
			this.roleId = proto_util.readUInt(msdata);
		}
	}
}
