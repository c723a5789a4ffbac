namespace Proto
{
	using System.IO;

	/// <summary>
	/// The server puts the player on a map: code 0, the map, the tile to stand on (0, 0 for the
	/// map's born point) and the line. It answers a scene change (write_4_1) and, unasked, comes
	/// after choosing a role (LoginSelectRoleMsg_1_3) with the map the role is on.
	/// </summary>
	public class MapChangeSceneMsg_4_1 : BaseProto
	{
		public ushort code;
		public uint mapId;
		public uint x;
		public uint y;
		public ushort line;
		
		public MapChangeSceneMsg_4_1()
		{
		}
		
		/// <summary>
		/// 4*256 + 1 = 1025.
		/// </summary>
		public static int getCode()
		{
			return 1025;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.mapId = proto_util.readUInt(msdata);
			this.x = proto_util.readUInt(msdata);
			this.y = proto_util.readUInt(msdata);
			this.line = proto_util.readUShort(msdata);
		}
	}
}
