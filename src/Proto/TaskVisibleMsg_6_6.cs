/*
 * Decodes a message whose whole body is a uint list, read into visible through readLoopUInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskVisibleMsg_6_6 : BaseProto
	{
		public List<uint> visible = new List<uint>();
		
		public TaskVisibleMsg_6_6()
		{
		}
		
		/// <summary>
		/// 6*256 + 6 = 1542.
		/// </summary>
		public static int getCode()
		{
			return 1542;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.visible);
		}
	}
}
