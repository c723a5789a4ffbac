/*
 * A data row with level_down, level_up, type, weight, a goods list, speed_down, speed_up, post and
 * times.
 */
namespace com.game.data
{
	public class SysRobberTreasure
	{
		public uint unikey;

		public uint id;

		public uint level_down;

		public uint level_up;

		public uint type;

		public uint weight;

		public uint[] goods;

		public uint speed_down;

		public uint speed_up;

		public uint post;

		public uint times;
	}
}
