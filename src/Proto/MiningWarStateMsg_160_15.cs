/*
 * Decodes a module 160 message whose whole body is one unsigned integer, finishTime, taken by a
 * single read call.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarStateMsg_160_15 : BaseProto
	{
		public uint finishTime;
		
		public MiningWarStateMsg_160_15()
		{
		}
		
		/// <summary>
		/// 160*256 + 15 = 40975.
		/// </summary>
		public static int getCode()
		{
			return 40975;
		}

		public void read(MemoryStream msdata)
		{
			this.finishTime = proto_util.readUInt(msdata);
		}
	}
}
