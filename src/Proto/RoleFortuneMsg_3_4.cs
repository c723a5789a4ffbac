namespace Proto
{
	using System.IO;

	/// <summary>
	/// 财富: the hero's money, pushed by the server on entering the world and after each change.
	/// No message class for it came with the game: the command (3_4, unused by anything else in
	/// module 3) and the field layout were chosen from its users, MeVo's money fields that the
	/// views listening for RoleMode's UPDATE_FORTUNE read.
	/// </summary>
	public class RoleFortuneMsg_3_4 : BaseProto
	{
		public uint gold;
		public uint diamond;
		public uint bindingDiamond;
		public uint valuableGold;
		public uint magicCrystal;
		public uint arenaCoin;
		public uint justice;
		public uint medal;
		public uint expedition;
		
		public RoleFortuneMsg_3_4()
		{
		}
		
		/// <summary>
		/// 3*256 + 4 = 772.
		/// </summary>
		public static int getCode()
		{
			return 772;
		}

		public void read(MemoryStream msdata)
		{
			this.gold = proto_util.readUInt(msdata);
			this.diamond = proto_util.readUInt(msdata);
			this.bindingDiamond = proto_util.readUInt(msdata);
			this.valuableGold = proto_util.readUInt(msdata);
			this.magicCrystal = proto_util.readUInt(msdata);
			this.arenaCoin = proto_util.readUInt(msdata);
			this.justice = proto_util.readUInt(msdata);
			this.medal = proto_util.readUInt(msdata);
			this.expedition = proto_util.readUInt(msdata);
		}
	}
}
