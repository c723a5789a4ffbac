/*
 * Decodes a message whose whole body is one uint, which read stores in info.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeIsInActivityMsg_74_7 : BaseProto
	{
		public uint info;
		
		public StarMazeIsInActivityMsg_74_7()
		{
		}
		
		/// <summary>
		/// 74*256 + 7 = 18951.
		/// </summary>
		public static int getCode()
		{
			return 18951;
		}

		public void read(MemoryStream msdata)
		{
			this.info = proto_util.readUInt(msdata);
		}
	}
}
