/*
 * Suit record of lvl, grade, name and jagged attribute rows.
 */
namespace com.game.data
{
	public class SysEnhanceSuit
	{
		public uint unikey;

		public uint lvl;

		public uint grade;

		public string name;

		public uint[][] attribute;
	}
}
