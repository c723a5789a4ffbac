/*
 * Decodes a message whose whole body is a list of unsigned 32-bit values, which
 * proto_util.readLoopUInt reads into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftFightpointGiftMsg_29_41 : BaseProto
	{
		public List<uint> list = new List<uint>();
		
		public GiftFightpointGiftMsg_29_41()
		{
		}
		
		/// <summary>
		/// 29*256 + 41 = 7465.
		/// </summary>
		public static int getCode()
		{
			return 7465;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.list);
		}
	}
}
