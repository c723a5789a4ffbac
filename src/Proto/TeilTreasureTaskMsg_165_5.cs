namespace Proto
{
	using System.IO;

	/// <summary>
	/// 请求直接领取宝箱: the answer to claiming a treasure task's score (165_5): the task and the week's new
	/// total score. No message class for it came with the game: the layout was chosen from what
	/// TeilTreasureModel changes on it.
	/// </summary>
	public class TeilTreasureTaskMsg_165_5 : BaseProto
	{
		public ushort code;
		public uint eventId;
		public uint score;

		/// <summary>
		/// 165*256 + 5 = 42245.
		/// </summary>
		public static int getCode()
		{
			return 42245;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.eventId = proto_util.readUInt(msdata);
			this.score = proto_util.readUInt(msdata);
		}
	}
}
