/*
 * Plain record of team, far and a drop array.
 */
namespace com.game.data
{
	public class SysFishDrag
	{
		public uint unikey;

		public uint team;

		public uint far;

		public uint[] drop;
	}
}
