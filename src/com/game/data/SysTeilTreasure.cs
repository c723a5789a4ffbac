/*
 * Plain data holder with public uint and string fields.
 */
namespace com.game.data
{
	public class SysTeilTreasure
	{
		public uint unikey;

		public uint id;

		public string desc;

		public uint sort;

		public uint turning;

		public uint score;
	}
}
