/*
 * Decodes message 40705: read takes the uint essence, then passes the stream to
 * PHandbook.readLoop, which fills list with the handbook entries after it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class IllustratedHandbookInfoMsg_159_1 : BaseProto
	{
		public uint essence;
		public List<PCustomDataType.PHandbook> list = new List<PCustomDataType.PHandbook>();
		
		public IllustratedHandbookInfoMsg_159_1()
		{
		}
		
		/// <summary>
		/// 159*256 + 1 = 40705.
		/// </summary>
		public static int getCode()
		{
			return 40705;
		}

		public void read(MemoryStream msdata)
		{
			this.essence = proto_util.readUInt(msdata);
			PCustomDataType.PHandbook.readLoop(msdata, this.list);
		}
	}
}
