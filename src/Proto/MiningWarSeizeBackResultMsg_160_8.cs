/*
 * Decodes a module 160 reply that carries a win flag, a PKeyValue reward list, a first-win flag
 * and a status code. The read method takes them from the stream in exactly this order, so the
 * field layout is set by the sequence of reads.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarSeizeBackResultMsg_160_8 : BaseProto
	{
		public uint isWin;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public uint isFirstWin;
		public ushort code;
		
		public MiningWarSeizeBackResultMsg_160_8()
		{
		}
		
		/// <summary>
		/// 160*256 + 8 = 40968.
		/// </summary>
		public static int getCode()
		{
			return 40968;
		}

		public void read(MemoryStream msdata)
		{
			this.isWin = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
			this.isFirstWin = proto_util.readUInt(msdata);
			this.code = proto_util.readUShort(msdata);
		}
	}
}
