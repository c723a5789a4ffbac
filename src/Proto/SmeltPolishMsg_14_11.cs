/*
 * Decodes a ushort code, then a uint id, then a block of PPolish entries that PPolish.readLoop
 * reads into polishing.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltPolishMsg_14_11 : BaseProto
	{
		public ushort code;
		public uint id;
		public List<PCustomDataType.PPolish> polishing = new List<PCustomDataType.PPolish>();
		
		public SmeltPolishMsg_14_11()
		{
		}
		
		/// <summary>
		/// 14*256 + 11 = 3595.
		/// </summary>
		public static int getCode()
		{
			return 3595;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			// The list block is last, so both code and id must be read first to put the stream at
			// its start.
			PCustomDataType.PPolish.readLoop(msdata, this.polishing);
		}
	}
}
