/*
 * Decodes a dragon ball snatch update that carries a single ushort ballIndex rather than a looped
 * list of them.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DragonBallSnatchDragonBallUpdateMsg_138_3 : BaseProto
	{
		public ushort ballIndex;
		
		public DragonBallSnatchDragonBallUpdateMsg_138_3()
		{
		}
		
		/// <summary>
		/// 138*256 + 3 = 35331.
		/// </summary>
		public static int getCode()
		{
			return 35331;
		}

		public void read(MemoryStream msdata)
		{
			this.ballIndex = proto_util.readUShort(msdata);
		}
	}
}
