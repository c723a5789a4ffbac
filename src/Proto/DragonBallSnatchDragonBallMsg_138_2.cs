/*
 * Decodes the dragon ball snatch reply as one looped list of ushort ball indexes that
 * readLoopUShort fills into ballIndex.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DragonBallSnatchDragonBallMsg_138_2 : BaseProto
	{
		public List<ushort> ballIndex = new List<ushort>();
		
		public DragonBallSnatchDragonBallMsg_138_2()
		{
		}
		
		/// <summary>
		/// 138*256 + 2 = 35330.
		/// </summary>
		public static int getCode()
		{
			return 35330;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUShort(msdata, this.ballIndex);
		}
	}
}
