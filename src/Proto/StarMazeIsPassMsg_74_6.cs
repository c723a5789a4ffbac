/*
 * Decodes a single uint into info, and read consumes nothing else.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeIsPassMsg_74_6 : BaseProto
	{
		public uint info;
		
		public StarMazeIsPassMsg_74_6()
		{
		}
		
		/// <summary>
		/// 74*256 + 6 = 18950.
		/// </summary>
		public static int getCode()
		{
			return 18950;
		}

		public void read(MemoryStream msdata)
		{
			this.info = proto_util.readUInt(msdata);
		}
	}
}
