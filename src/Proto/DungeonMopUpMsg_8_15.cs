/*
 * Has no fields: read consumes no bytes and leaves the stream position unchanged, so only
 * getCode's value 2063 is defined.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonMopUpMsg_8_15 : BaseProto
	{
		
		public DungeonMopUpMsg_8_15()
		{
		}
		
		/// <summary>
		/// 8*256 + 15 = 2063.
		/// </summary>
		public static int getCode()
		{
			return 2063;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
