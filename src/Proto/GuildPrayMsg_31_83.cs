namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to a prayer, the activity page's donation (GuildMode.Pray): a code and the prayer's
	/// type, whose use GuildMode.UpdateQifu counts; no message class came with the first commit, the
	/// layout is chosen.
	/// </summary>
	public class GuildPrayMsg_31_83 : BaseProto
	{
		public ushort code;
		public byte type;
		
		public GuildPrayMsg_31_83()
		{
		}
		
		/// <summary>
		/// 31*256 + 83 = 8019.
		/// </summary>
		public static int getCode()
		{
			return 8019;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
