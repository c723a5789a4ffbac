/*
 * A data row for each id and level, with gold, star and attribute rows.
 */
namespace com.game.data
{
	public class SysPetLevelValue
	{
		public uint unikey;

		public uint id;

		public uint level;

		public uint gold;

		public uint star;

		public uint[][] attribute;
	}
}
