namespace Proto
{
	using System.IO;

	/// <summary>
	/// 请求充值回调: the answer to joining the opened treasure event (165_3). No message class for it came
	/// with the game: the layout was chosen from what TeilTreasureModel changes on it.
	/// </summary>
	public class TeilTreasureJoinMsg_165_3 : BaseProto
	{
		public ushort code;

		/// <summary>
		/// 165*256 + 3 = 42243.
		/// </summary>
		public static int getCode()
		{
			return 42243;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
