/*
 * Decodes message 35843: read takes two uints, cd first and id second, so swapping the calls would
 * exchange the two values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InvasionNpcCdMsg_140_3 : BaseProto
	{
		public uint cd;
		public uint id;
		
		public InvasionNpcCdMsg_140_3()
		{
		}
		
		/// <summary>
		/// 140*256 + 3 = 35843.
		/// </summary>
		public static int getCode()
		{
			return 35843;
		}

		public void read(MemoryStream msdata)
		{
			this.cd = proto_util.readUInt(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
