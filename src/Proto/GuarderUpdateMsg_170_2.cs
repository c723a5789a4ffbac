/*
 * Decodes message 43522 with the same layout as message 43521: read only lets PGuarder.readLoop
 * fill list, with no code field before it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuarderUpdateMsg_170_2 : BaseProto
	{
		public List<PCustomDataType.PGuarder> list = new List<PCustomDataType.PGuarder>();
		
		public GuarderUpdateMsg_170_2()
		{
		}
		
		/// <summary>
		/// 170*256 + 2 = 43522.
		/// </summary>
		public static int getCode()
		{
			return 43522;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuarder.readLoop(msdata, this.list);
		}
	}
}
