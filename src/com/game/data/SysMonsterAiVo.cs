/*
 * A data row of signed values such as walk_time, stand_time, attack_interval, move_speed_add and
 * attack_speed_reduce.
 */
namespace com.game.data
{
	public class SysMonsterAiVo
	{
		public uint unikey;

		public int id;

		public int walk_time;

		public int stand_time;

		public int attack_interval;

		public int fight_capacity_influence;

		public int move_speed_add;

		public int attack_speed_reduce;
	}
}
