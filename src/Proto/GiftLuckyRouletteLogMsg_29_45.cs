/*
 * Decodes a message made of an unsigned 32-bit id followed by a list of PLuckyRouletteLog entries.
 * id is read first, then PLuckyRouletteLog.readLoop fills log from the bytes that follow.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLuckyRouletteLogMsg_29_45 : BaseProto
	{
		public uint id;
		public List<PCustomDataType.PLuckyRouletteLog> log = new List<PCustomDataType.PLuckyRouletteLog>();
		
		public GiftLuckyRouletteLogMsg_29_45()
		{
		}
		
		/// <summary>
		/// 29*256 + 45 = 7469.
		/// </summary>
		public static int getCode()
		{
			return 7469;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			PCustomDataType.PLuckyRouletteLog.readLoop(msdata, this.log);
		}
	}
}
