namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to asking the player's line (write_4_32). The first commit has no reply for
	/// 4_32, so its layout is chosen from what SystemSettingMode stores: the player's line
	/// (My_instance), then the map's lines (MyMap_instance), which ChangeLineView reads by position
	/// (line = index + 1, the value its count of players).
	/// </summary>
	public class MapMyInstanceMsg_4_32 : BaseProto
	{
		public uint instance;
		public List<uint> list = new List<uint>();
		
		public MapMyInstanceMsg_4_32()
		{
		}
		
		/// <summary>
		/// 4*256 + 32 = 1056.
		/// </summary>
		public static int getCode()
		{
			return 1056;
		}

		public void read(MemoryStream msdata)
		{
			this.instance = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, this.list);
		}
	}
}
