/*
 * Decodes a module 160 reply made of a ushort status code followed by three uints: miner level,
 * wish value and success flag, read strictly in declaration order from one stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarUpMinerMsg_160_2 : BaseProto
	{
		public ushort code;
		public uint minerLevel;
		public uint minerWish;
		public uint isSucc;
		
		public MiningWarUpMinerMsg_160_2()
		{
		}
		
		/// <summary>
		/// 160*256 + 2 = 40962.
		/// </summary>
		public static int getCode()
		{
			return 40962;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.minerLevel = proto_util.readUInt(msdata);
			this.minerWish = proto_util.readUInt(msdata);
			this.isSucc = proto_util.readUInt(msdata);
		}
	}
}
