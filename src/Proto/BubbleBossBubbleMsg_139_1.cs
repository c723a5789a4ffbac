/*
 * Decodes message 35585 as a list of PBubble entries followed by two uints, nextTime and then
 * remainWave. The scalars can be read only after the list has been consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BubbleBossBubbleMsg_139_1 : BaseProto
	{
		public List<PCustomDataType.PBubble> list = new List<PCustomDataType.PBubble>();
		public uint nextTime;
		public uint remainWave;
		
		public BubbleBossBubbleMsg_139_1()
		{
		}
		
		/// <summary>
		/// 139*256 + 1 = 35585.
		/// </summary>
		public static int getCode()
		{
			return 35585;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBubble.readLoop(msdata, this.list);
			this.nextTime = proto_util.readUInt(msdata);
			this.remainWave = proto_util.readUInt(msdata);
		}
	}
}
