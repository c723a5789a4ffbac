/*
 * Decodes message 43521, whose body is only a sequence of PGuarder entries that read passes to
 * PGuarder.readLoop to fill list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuarderInfoMsg_170_1 : BaseProto
	{
		public List<PCustomDataType.PGuarder> list = new List<PCustomDataType.PGuarder>();
		
		public GuarderInfoMsg_170_1()
		{
		}
		
		/// <summary>
		/// 170*256 + 1 = 43521.
		/// </summary>
		public static int getCode()
		{
			return 43521;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuarder.readLoop(msdata, this.list);
		}
	}
}
