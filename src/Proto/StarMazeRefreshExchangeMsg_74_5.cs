/*
 * Decodes a ushort code followed by a block of PKeyValue entries, which PKeyValue.readLoop reads
 * into info.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeRefreshExchangeMsg_74_5 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> info = new List<PCustomDataType.PKeyValue>();
		
		public StarMazeRefreshExchangeMsg_74_5()
		{
		}
		
		/// <summary>
		/// 74*256 + 5 = 18949.
		/// </summary>
		public static int getCode()
		{
			return 18949;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// Has to come after code, because the key-value entries follow the ushort in the
			// stream.
			PCustomDataType.PKeyValue.readLoop(msdata, this.info);
		}
	}
}
