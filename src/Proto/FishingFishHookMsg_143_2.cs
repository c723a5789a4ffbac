/*
 * Has no fields: read consumes no bytes and leaves the stream position unchanged, so only
 * getCode's value 36610 is defined.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FishingFishHookMsg_143_2 : BaseProto
	{
		
		public FishingFishHookMsg_143_2()
		{
		}
		
		/// <summary>
		/// 143*256 + 2 = 36610.
		/// </summary>
		public static int getCode()
		{
			return 36610;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
