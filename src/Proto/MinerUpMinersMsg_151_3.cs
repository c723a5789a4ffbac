/*
 * Decodes message 151/3 as five fields in fixed order: byte code, byte minerQuality, uint
 * minerWish, uint isSucc and byte minerNum. minerQuality and minerNum are read as single bytes,
 * matching their types in 151/1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerUpMinersMsg_151_3 : BaseProto
	{
		public byte code;
		public byte minerQuality;
		public uint minerWish;
		public uint isSucc;
		public byte minerNum;
		
		public MinerUpMinersMsg_151_3()
		{
		}
		
		/// <summary>
		/// 151*256 + 3 = 38659.
		/// </summary>
		public static int getCode()
		{
			return 38659;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			this.minerQuality = proto_util.readUByte(msdata);
			this.minerWish = proto_util.readUInt(msdata);
			this.isSucc = proto_util.readUInt(msdata);
			this.minerNum = proto_util.readUByte(msdata);
		}
	}
}
