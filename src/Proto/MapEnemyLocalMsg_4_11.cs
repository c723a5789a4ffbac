namespace Proto
{
	using System.IO;

	/// <summary>
	/// Answer to write_4_11 (where is the enemy): exist 0 when there is none, otherwise its
	/// place in map pixels.
	/// </summary>
	public class MapEnemyLocalMsg_4_11 : BaseProto
	{
		public bool exist;
		public int x;
		public int y;
		
		public MapEnemyLocalMsg_4_11()
		{
		}
		
		/// <summary>
		/// 4*256 + 11 = 1035.
		/// </summary>
		public static int getCode()
		{
			return 1035;
		}

		public void read(MemoryStream msdata)
		{
			this.exist = proto_util.readBool(msdata);
			this.x = proto_util.readInt(msdata);
			this.y = proto_util.readInt(msdata);
		}
	}
}
