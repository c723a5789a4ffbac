/*
 * Decodes message 40706 with the layout of message 40705 plus a leading ushort code. Read takes
 * code, then essence, and then PHandbook.readLoop fills list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class IllustratedHandbookUpgradeMsg_159_2 : BaseProto
	{
		public ushort code;
		public uint essence;
		public List<PCustomDataType.PHandbook> list = new List<PCustomDataType.PHandbook>();
		
		public IllustratedHandbookUpgradeMsg_159_2()
		{
		}
		
		/// <summary>
		/// 159*256 + 2 = 40706.
		/// </summary>
		public static int getCode()
		{
			return 40706;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.essence = proto_util.readUInt(msdata);
			PCustomDataType.PHandbook.readLoop(msdata, this.list);
		}
	}
}
