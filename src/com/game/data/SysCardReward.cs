/*
 * Eight public fields and no logic; all of them are uint and default to zero.
 */
namespace com.game.data
{
	public class SysCardReward
	{
		public uint unikey;

		public uint treasureID;

		public uint lvstart;

		public uint lvend;

		public uint jackPot1;

		public uint jackPot2;

		public uint jackPot3;

		public uint jackPot4;
	}
}
