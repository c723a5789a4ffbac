/*
 * Decodes message 7550 as two uint values, lvl then exp, the same pair that message 7544 carries
 * in its second and third positions.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftPassportLvlUpdateMsg_29_126 : BaseProto
	{
		public uint lvl;
		public uint exp;
		
		public GiftPassportLvlUpdateMsg_29_126()
		{
		}
		
		/// <summary>
		/// 29*256 + 126 = 7550.
		/// </summary>
		public static int getCode()
		{
			return 7550;
		}

		public void read(MemoryStream msdata)
		{
			this.lvl = proto_util.readUInt(msdata);
			this.exp = proto_util.readUInt(msdata);
		}
	}
}
