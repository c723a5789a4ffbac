/*
 * Decodes message 9485 as a ushort code followed by a list of PKeyValue entries. The scalar is
 * read first because the list reader starts where it stops.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AchieveHistoryMsg_37_13 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> historyList = new List<PCustomDataType.PKeyValue>();
		
		public AchieveHistoryMsg_37_13()
		{
		}
		
		/// <summary>
		/// 37*256 + 13 = 9485.
		/// </summary>
		public static int getCode()
		{
			return 9485;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.historyList);
		}
	}
}
