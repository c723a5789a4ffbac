/*
 * Decodes message 152/13, whose only payload is a uint read into gold; read touches no other
 * field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MarryUpAddGoldMsg_152_13 : BaseProto
	{
		public uint gold;
		
		public MarryUpAddGoldMsg_152_13()
		{
		}
		
		/// <summary>
		/// 152*256 + 13 = 38925.
		/// </summary>
		public static int getCode()
		{
			return 38925;
		}

		public void read(MemoryStream msdata)
		{
			this.gold = proto_util.readUInt(msdata);
		}
	}
}
