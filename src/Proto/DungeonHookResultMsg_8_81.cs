/*
 * Decodes a uint time followed by a run of PKeyValue pairs into list. time must be read first
 * because the list's bytes follow it in the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonHookResultMsg_8_81 : BaseProto
	{
		public uint time;
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		
		public DungeonHookResultMsg_8_81()
		{
		}
		
		/// <summary>
		/// 8*256 + 81 = 2129.
		/// </summary>
		public static int getCode()
		{
			return 2129;
		}

		public void read(MemoryStream msdata)
		{
			this.time = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
		}
	}
}
