namespace Proto
{
	/// <summary>
	/// Command codes of the boss module (136). Each code is module * 256 + message.
	/// </summary>
	public class BossModule
	{
		public const uint CMD_136_4 = 136 * 256 + 4;
	}
}
