/*
 * Decodes message 37377 from five sequential reads: two uints, a list of uints, another uint, then
 * a list of PActCarnival entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ActCarnivalInfoMsg_146_1 : BaseProto
	{
		public uint star;
		public uint openDays;
		public List<uint> starRewarded = new List<uint>();
		public uint endTime;
		public List<PCustomDataType.PActCarnival> list = new List<PCustomDataType.PActCarnival>();
		
		public ActCarnivalInfoMsg_146_1()
		{
		}
		
		/// <summary>
		/// 146*256 + 1 = 37377.
		/// </summary>
		public static int getCode()
		{
			return 37377;
		}

		public void read(MemoryStream msdata)
		{
			this.star = proto_util.readUInt(msdata);
			this.openDays = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, this.starRewarded);
			// endTime lies between the two lists, so it is read correctly only after starRewarded
			// has consumed its elements.
			this.endTime = proto_util.readUInt(msdata);
			PCustomDataType.PActCarnival.readLoop(msdata, this.list);
		}
	}
}
