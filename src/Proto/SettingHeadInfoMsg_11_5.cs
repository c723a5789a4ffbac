/*
 * Decodes message 11-5 into a 16-bit code followed by a list of PHeadActivation entries read into
 * activation.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SettingHeadInfoMsg_11_5 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PHeadActivation> activation = new List<PCustomDataType.PHeadActivation>();
		
		public SettingHeadInfoMsg_11_5()
		{
		}
		
		/// <summary>
		/// 11*256 + 5 = 2821.
		/// </summary>
		public static int getCode()
		{
			return 2821;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PHeadActivation.readLoop(msdata, this.activation);
		}
	}
}
