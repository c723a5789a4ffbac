/*
 * Decodes message 7540: a ushort code, a list of PGiftTeilTribute entries, and a uint endTime.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftTeilTributeMsg_29_116 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGiftTeilTribute> list = new List<PCustomDataType.PGiftTeilTribute>();
		public uint endTime;
		
		public GiftTeilTributeMsg_29_116()
		{
		}
		
		/// <summary>
		/// 29*256 + 116 = 7540.
		/// </summary>
		public static int getCode()
		{
			return 7540;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGiftTeilTribute.readLoop(msdata, this.list);
			// endTime follows the list, so it is reached only after all tribute entries. Message
			// 7541 starts the same way but has no such tail.
			this.endTime = proto_util.readUInt(msdata);
		}
	}
}
