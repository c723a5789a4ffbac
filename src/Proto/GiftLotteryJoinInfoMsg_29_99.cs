/*
 * Decodes a paged reply: a 16-bit code, then unsigned 32-bit page and maxPage, then a list of
 * PLotteryDrawLog entries. The three scalars come first, so the list is read from the bytes that
 * follow them.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLotteryJoinInfoMsg_29_99 : BaseProto
	{
		public ushort code;
		public uint page;
		public uint maxPage;
		public List<PCustomDataType.PLotteryDrawLog> drawLog = new List<PCustomDataType.PLotteryDrawLog>();
		
		public GiftLotteryJoinInfoMsg_29_99()
		{
		}
		
		/// <summary>
		/// 29*256 + 99 = 7523.
		/// </summary>
		public static int getCode()
		{
			return 7523;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.page = proto_util.readUInt(msdata);
			this.maxPage = proto_util.readUInt(msdata);
			PCustomDataType.PLotteryDrawLog.readLoop(msdata, this.drawLog);
		}
	}
}
