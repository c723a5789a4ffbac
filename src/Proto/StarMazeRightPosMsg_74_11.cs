/*
 * Decodes a message whose whole body is one uint, which read stores in pos.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeRightPosMsg_74_11 : BaseProto
	{
		public uint pos;
		
		public StarMazeRightPosMsg_74_11()
		{
		}
		
		/// <summary>
		/// 74*256 + 11 = 18955.
		/// </summary>
		public static int getCode()
		{
			return 18955;
		}

		public void read(MemoryStream msdata)
		{
			this.pos = proto_util.readUInt(msdata);
		}
	}
}
