/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltStrenUpgradeMsg_14_6 : BaseProto
	{
		public ushort code;
		
		public SmeltStrenUpgradeMsg_14_6()
		{
		}
		
		/// <summary>
		/// 14*256 + 6 = 3590.
		/// </summary>
		public static int getCode()
		{
			return 3590;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
