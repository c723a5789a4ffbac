/*
 * A data row of unsigned values for one level and its name, with award_drop_1 and award_drop_2
 * next to award_drop_sum and award_correct.
 */
namespace com.game.data
{
	public class SysMiningWar
	{
		public uint unikey;

		public uint level;

		public string name;

		public uint time;

		public uint rob_able;

		public uint value_levelup;

		public uint award_drop_sum;

		public uint award_drop_1;

		public uint award_drop_2;

		public uint award_correct;
	}
}
