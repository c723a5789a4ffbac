/*
 * Reads one unsigned byte into actor and then a uint into state; the byte must come first to keep
 * the layout aligned.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamFollowStateMsg_50_23 : BaseProto
	{
		public byte actor;
		public uint state;
		
		public TeamFollowStateMsg_50_23()
		{
		}
		
		/// <summary>
		/// 50*256 + 23 = 12823.
		/// </summary>
		public static int getCode()
		{
			return 12823;
		}

		public void read(MemoryStream msdata)
		{
			this.actor = proto_util.readUByte(msdata);
			this.state = proto_util.readUInt(msdata);
		}
	}
}
