/*
 * Decodes message 166/2: a ushort code, a PKeyValue sequence filled into list by
 * PKeyValue.readLoop, then freeTime as a signed int and remainTimes and score as uints. freeTime
 * alone is signed, so unlike its neighbours it can hold negative values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LottoDoMsg_166_2 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public int freeTime;
		public uint remainTimes;
		public uint score;
		
		public LottoDoMsg_166_2()
		{
		}
		
		/// <summary>
		/// 166*256 + 2 = 42498.
		/// </summary>
		public static int getCode()
		{
			return 42498;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
			this.freeTime = proto_util.readInt(msdata);
			this.remainTimes = proto_util.readUInt(msdata);
			this.score = proto_util.readUInt(msdata);
		}
	}
}
