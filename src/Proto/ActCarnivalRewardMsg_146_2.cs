/*
 * Decodes message 37378 as a ushort followed by two uints, star and then id. The three reads must
 * keep this order to match the wire layout.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ActCarnivalRewardMsg_146_2 : BaseProto
	{
		public ushort code;
		public uint star;
		public uint id;
		
		public ActCarnivalRewardMsg_146_2()
		{
		}
		
		/// <summary>
		/// 146*256 + 2 = 37378.
		/// </summary>
		public static int getCode()
		{
			return 37378;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.star = proto_util.readUInt(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
