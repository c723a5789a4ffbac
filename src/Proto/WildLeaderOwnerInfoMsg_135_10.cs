/*
 * Decodes message 135_10, an owner's profile: icon string, job byte, name string, 64-bit role id,
 * sex byte and turn level byte, read in exactly that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderOwnerInfoMsg_135_10 : BaseProto
	{
		public string customIcon = string.Empty;
		public byte job;
		public string name = string.Empty;
		public ulong roleId;
		public byte sex;
		public byte turnLvl;
		
		public WildLeaderOwnerInfoMsg_135_10()
		{
		}
		
		/// <summary>
		/// 135*256 + 10 = 34570.
		/// </summary>
		public static int getCode()
		{
			return 34570;
		}

		public void read(MemoryStream msdata)
		{
			// Each read moves the stream forward, so reordering these lines would shift every
			// later field.
			this.customIcon = proto_util.readString(msdata);
			this.job = proto_util.readUByte(msdata);
			this.name = proto_util.readString(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.sex = proto_util.readUByte(msdata);
			this.turnLvl = proto_util.readUByte(msdata);
		}
	}
}
