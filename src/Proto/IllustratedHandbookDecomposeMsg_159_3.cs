/*
 * Decodes message 40707: read takes a ushort code followed by a uint essence, each read continuing
 * from where the previous one stopped.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class IllustratedHandbookDecomposeMsg_159_3 : BaseProto
	{
		public ushort code;
		public uint essence;
		
		public IllustratedHandbookDecomposeMsg_159_3()
		{
		}
		
		/// <summary>
		/// 159*256 + 3 = 40707.
		/// </summary>
		public static int getCode()
		{
			return 40707;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.essence = proto_util.readUInt(msdata);
		}
	}
}
