/*
 * A data row for each id and level, with consume, coin, star and a skill list.
 */
namespace com.game.data
{
	public class SysPetStar
	{
		public uint unikey;

		public uint id;

		public uint level;

		public uint consume;

		public uint coin;

		public uint star;

		public uint[] skill;
	}
}
