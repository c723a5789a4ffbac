/*
 * Decodes a message with code 17414 whose payload is only idList, filled by readLoopUInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountDestroyMsg_68_6 : BaseProto
	{
		public List<uint> idList = new List<uint>();
		
		public MountDestroyMsg_68_6()
		{
		}
		
		/// <summary>
		/// 68*256 + 6 = 17414.
		/// </summary>
		public static int getCode()
		{
			return 17414;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.idList);
		}
	}
}
