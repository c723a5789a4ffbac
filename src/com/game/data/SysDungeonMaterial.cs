/*
 * Plain record in which power is an int and the other numbers are uint.
 */
namespace com.game.data
{
	public class SysDungeonMaterial
	{
		public uint unikey;

		public uint map;

		public uint type;

		public uint lvl;

		public int power;

		public uint show_reward;
	}
}
