/*
 * Decodes message 24065 as three consecutive uints, assigned to state, round and countdown in that
 * order. The fields are positional.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BallStateMsg_94_1 : BaseProto
	{
		public uint state;
		public uint round;
		public uint countdown;
		
		public BallStateMsg_94_1()
		{
		}
		
		/// <summary>
		/// 94*256 + 1 = 24065.
		/// </summary>
		public static int getCode()
		{
			return 24065;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUInt(msdata);
			this.round = proto_util.readUInt(msdata);
			this.countdown = proto_util.readUInt(msdata);
		}
	}
}
