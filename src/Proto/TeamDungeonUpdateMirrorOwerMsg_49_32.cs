/*
 * Reads one uint into owerId; that single value is everything read takes from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonUpdateMirrorOwerMsg_49_32 : BaseProto
	{
		public uint owerId;
		
		public TeamDungeonUpdateMirrorOwerMsg_49_32()
		{
		}
		
		/// <summary>
		/// 49*256 + 32 = 12576.
		/// </summary>
		public static int getCode()
		{
			return 12576;
		}

		public void read(MemoryStream msdata)
		{
			this.owerId = proto_util.readUInt(msdata);
		}
	}
}
