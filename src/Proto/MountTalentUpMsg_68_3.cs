/*
 * Decodes reply 17411. The payload is one uint, read into talent, and nothing else is consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountTalentUpMsg_68_3 : BaseProto
	{
		public uint talent;
		
		public MountTalentUpMsg_68_3()
		{
		}
		
		/// <summary>
		/// 68*256 + 3 = 17411.
		/// </summary>
		public static int getCode()
		{
			return 17411;
		}

		public void read(MemoryStream msdata)
		{
			this.talent = proto_util.readUInt(msdata);
		}
	}
}
