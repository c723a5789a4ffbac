/*
 * Plain record of trap, angle, team and sub_lvl.
 */
namespace com.game.data
{
	public class SysFishRod
	{
		public uint unikey;

		public uint trap;

		public uint angle;

		public uint team;

		public uint sub_lvl;
	}
}
