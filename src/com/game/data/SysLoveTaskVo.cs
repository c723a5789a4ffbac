/*
 * A data row that mixes signed goods_reward rows with unsigned add_reward rows, plus an int reward
 * and desc text.
 */
namespace com.game.data
{
	public class SysLoveTaskVo
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint parameter;

		public int reward;

		public int[][] goods_reward;

		public string desc;

		public uint[][] add_reward;
	}
}
