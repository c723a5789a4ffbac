namespace Proto
{
	/// <summary>
	/// Command codes of the guild boss module (161). Each code is module * 256 + message.
	/// </summary>
	public enum ServerCMD : uint
	{
		GUILD_BOSS_INFO_1 = 161 * 256 + 1,
		GUILD_BOSS_RANK_2 = 161 * 256 + 2,
		GUILD_BOSS_CHEER_INFO_3 = 161 * 256 + 3,
		GUILD_BOSS_CHEER_4 = 161 * 256 + 4,
		GUILD_BOSS_RESULT_5 = 161 * 256 + 5,
	}
}
