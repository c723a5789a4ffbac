/*
 * Four public fields; damage and reward are uint arrays and are null by default.
 */
namespace com.game.data
{
	public class SysChallengeLordRewardFightVo
	{
		public uint unikey;

		public uint id;

		public uint[] damage;

		public uint[] reward;
	}
}
