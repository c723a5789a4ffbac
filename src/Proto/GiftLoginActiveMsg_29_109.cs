/*
 * Decodes a message that starts with a list of PLoginActive entries and ends with a one-byte
 * isOpen and an unsigned 32-bit endTime. The list must be consumed first so that the two scalars
 * are read from the right offset.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLoginActiveMsg_29_109 : BaseProto
	{
		public List<PCustomDataType.PLoginActive> info = new List<PCustomDataType.PLoginActive>();
		public byte isOpen;
		public uint endTime;
		
		public GiftLoginActiveMsg_29_109()
		{
		}
		
		/// <summary>
		/// 29*256 + 109 = 7533.
		/// </summary>
		public static int getCode()
		{
			return 7533;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PLoginActive.readLoop(msdata, this.info);
			this.isOpen = proto_util.readUByte(msdata);
			this.endTime = proto_util.readUInt(msdata);
		}
	}
}
